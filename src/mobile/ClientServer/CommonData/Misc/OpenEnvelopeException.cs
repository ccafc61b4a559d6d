using System;

namespace Obrabex.Sdx.mobile.ClientServer.CommonData.Misc
{
    /// <summary>
    /// A package's envelope failed to open
    /// </summary>
    public class OpenEnvelopeException : Exception
    {
        public OpenEnvelopeException(string message, Exception inner)
            : base(message, inner)
        {
        }
    }
}
