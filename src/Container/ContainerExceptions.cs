using System;

namespace Obrabex.Sdx.Container
{
    /// <summary>
    /// A package could not be opened
    /// </summary>
    public class ContainerOpenException : Exception
    {
        public ContainerOpenException(string message, Exception inner)
            : base(message, inner)
        {
        }
    }

    /// <summary>
    /// A package is not a readable archive
    /// </summary>
    public class ContainerCorruptedException : Exception
    {
        public ContainerCorruptedException(string message, Exception inner)
            : base(message, inner)
        {
        }
    }
}
