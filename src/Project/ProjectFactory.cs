using Obrabex.Sdx.ClientServer.CSLib.cp.v1;
using Obrabex.Sdx.Container;
using Obrabex.Sdx.Creator;
using System.IO;

namespace Obrabex.Sdx.Project
{
    /// <summary>
    /// Makes projects, new or from a project file, and requests to open packages
    /// </summary>
    public static class ProjectFactory
    {
        public static SDXProject GetNewProject(UserAccountInfo owner)
        {
            return new SDXProject("New Project", owner);
        }

        /// <summary>
        /// Reads a project file: one file or folder path a line, relative to the project file's folder
        /// </summary>
        public static SDXProject GetProjectFromDisk(string path)
        {
            var project = new SDXProject(Path.GetFileNameWithoutExtension(path), null);
            var folder = Path.GetDirectoryName(Path.GetFullPath(path));
            var resolver = new FileConflictResolver();
            foreach (var line in File.ReadAllLines(path))
            {
                var item = Path.Combine(folder, line);
                if (File.Exists(item))
                {
                    project.AddFile(null, item, resolver);
                }
                else if (Directory.Exists(item))
                {
                    project.AddFolders(null, new string[] { item }, true, true, null, resolver);
                }
                else
                {
                    throw new FileNotFoundException("Project item not found: " + item, item);
                }
            }
            return project;
        }

        public static MountRequest GetMountRequest(string path)
        {
            if (!File.Exists(path))
            {
                throw new FileNotFoundException("Package file not found: " + path, path);
            }
            return new MountRequest(Path.GetFullPath(path), Path.GetFileName(path));
        }
    }
}
