using System;

namespace Obrabex.Sdx.Common
{
    /// <summary>
    /// The client access service denies access to a package
    /// </summary>
    public class AccessPackageException : Exception
    {
        public AccessPackageException(string message, Exception inner)
            : base(message, inner)
        {
        }
    }
}
