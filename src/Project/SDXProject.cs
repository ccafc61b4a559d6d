/*
 * Keeps a project as a tree of FileNode entries under the project's top-level list, adding single
 * files and whole folder trees from disk. Names within one folder are matched without regard to
 * case. A file whose name is already taken, or which cannot be read, is not added; it is reported
 * to the IConflictResolver passed in instead.
 */
using Obrabex.Sdx.ClientServer.CSLib.cp.v1;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace Obrabex.Sdx.Project
{
    /// <summary>
    /// A file or folder of a project
    /// </summary>
    class FileNode : IFileNode
    {
        public FileNode(string name, string path)
        {
            Name = name;
            Path = path;
            Nodes = new List<IFileNode>();
        }

        public string Name { get; private set; }
        public string Path { get; private set; }
        public IList<IFileNode> Nodes { get; private set; }
    }

    /// <summary>
    /// A package project: a tree of files and folders, and its owner
    /// </summary>
    public class SDXProject
    {
        public SDXProject(string name, UserAccountInfo owner)
        {
            Name = name;
            Owner = owner;
            Nodes = new List<IFileNode>();
        }

        public string Name { get; private set; }
        public UserAccountInfo Owner { get; private set; }
        public IList<IFileNode> Nodes { get; private set; }

        /// <summary>
        /// Adds the file to the parent folder, or to the top level when parent is null
        /// </summary>
        public void AddFile(IFileNode parent, string path, IConflictResolver resolver)
        {
            var nodes = parent == null ? Nodes : parent.Nodes;
            try
            {
                var file = new FileInfo(path);
                // Opening the file and closing it at once checks that it can be read; a missing or
                // locked file throws here and goes to FileAddError instead of into the tree.
                using (file.OpenRead())
                {
                }

                var existing = Find(nodes, file.Name);
                if (existing == null)
                {
                    nodes.Add(new FileNode(file.Name, file.FullName));
                    return;
                }

                // The existing node stays, and the resolver gets both files' write times and
                // sizes, existing file first. If the existing file is gone, Length throws
                // FileNotFoundException and FileAddError is called instead.
                var cached = new FileInfo(existing.Path);
                resolver.FileExists(file.Name, cached.LastWriteTime.ToString(), cached.Length.ToString(),
                    file.LastWriteTime.ToString(), file.Length.ToString());
            }
            catch (Exception ex) when (ex is IOException || ex is UnauthorizedAccessException)
            {
                resolver.FileAddError(path, ex);
            }
        }

        /// <summary>
        /// Adds the folders to the parent folder, or to the top level when parent is null
        /// </summary>
        public void AddFolders(IFileNode parent, string[] folders, bool recursive, bool includeFiles, string searchPattern, IConflictResolver resolver)
        {
            var nodes = parent == null ? Nodes : parent.Nodes;
            foreach (var folder in folders)
            {
                var directory = new DirectoryInfo(folder);
                var node = Find(nodes, directory.Name);
                // An existing folder node with the same name is reused, so adding a folder twice
                // merges its contents into one node.
                if (node == null)
                {
                    node = new FileNode(directory.Name, directory.FullName);
                    nodes.Add(node);
                }

                if (includeFiles)
                {
                    // A null searchPattern takes every file; with includeFiles false the folder
                    // nodes stay empty of files.
                    foreach (var file in Directory.GetFiles(folder, searchPattern ?? "*"))
                    {
                        AddFile(node, file, resolver);
                    }
                }
                if (recursive)
                {
                    // The recursion always passes true, so the whole subtree is walked, each
                    // subfolder becoming a child of node.
                    AddFolders(node, Directory.GetDirectories(folder), true, includeFiles, searchPattern, resolver);
                }
            }
        }

        static IFileNode Find(IEnumerable<IFileNode> nodes, string name)
        {
            // With OrdinalIgnoreCase, Readme.txt and README.TXT count as the same name.
            return nodes.FirstOrDefault(n => string.Equals(n.Name, name, StringComparison.OrdinalIgnoreCase));
        }
    }
}
