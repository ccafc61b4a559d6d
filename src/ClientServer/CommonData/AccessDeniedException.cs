using System;

namespace Obrabex.Sdx.ClientServer.CommonData
{
    /// <summary>
    /// Access to a package is denied
    /// </summary>
    public class AccessDeniedException : Exception
    {
        public AccessDeniedException(string message, Exception inner)
            : base(message, inner)
        {
        }
    }
}
