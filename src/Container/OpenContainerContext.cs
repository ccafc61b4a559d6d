namespace Obrabex.Sdx.Container
{
    /// <summary>
    /// A request to open a package
    /// </summary>
    public class MountRequest
    {
        public MountRequest(string path, string name)
        {
            Path = path;
            Name = name;
        }

        public string Path { get; private set; }
        public string Name { get; private set; }
    }

    /// <summary>
    /// The package this process opens, and whether it is deleted when its window closes
    /// </summary>
    public class OpenContainerContext
    {
        public OpenContainerContext(string path, MountRequest request)
        {
            Path = path;
            Request = request;
        }

        public string Path { get; private set; }
        public MountRequest Request { get; private set; }
        public bool ShouldDelete { get; set; }
    }

    /// <summary>
    /// An open package: the archive's reader and the package file
    /// </summary>
    public class ContainerOpener
    {
        public ContainerOpener(System.IO.Compression.ZipArchive reader, System.IO.FileInfo mediaAccessInfo)
        {
            Reader = reader;
            MediaAccessInfo = mediaAccessInfo;
        }

        public System.IO.Compression.ZipArchive Reader { get; private set; }
        public System.IO.FileInfo MediaAccessInfo { get; private set; }
    }
}
