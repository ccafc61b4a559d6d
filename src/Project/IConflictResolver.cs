using System;
using System.Collections.Generic;

namespace Obrabex.Sdx.Project
{
    /// <summary>
    /// A file or folder of a project
    /// </summary>
    public interface IFileNode
    {
        string Name { get; }
        string Path { get; }
        IList<IFileNode> Nodes { get; }
    }

    /// <summary>
    /// How a conflict between project files is resolved
    /// </summary>
    public enum FileConflictResult
    {
        /// <summary>Keep the file already in the project</summary>
        Cache = 0
    }

    /// <summary>
    /// Decides what a project does when files conflict or cannot be added
    /// </summary>
    public interface IConflictResolver
    {
        FileConflictResult LastOperationResult { get; }
        FileConflictResult FileModified(IFileNode file);
        FileConflictResult FileMissing(IFileNode file);
        FileConflictResult FileExists(string fileName, string file1Modified, string file1Size, string file2Modified, string file2Size);
        FileConflictResult FolderExists(string folderName);
        FileConflictResult FileAddError(string path, Exception error);
        void AccessDenied(string message);
    }
}
