using System;

namespace Obrabex.Sdx.ClientServer.CSLib.cp.v1
{
    /// <summary>
    /// The account of the signed-in user
    /// </summary>
    [Serializable]
    public class UserAccountInfo
    {
        public string UserId { get; set; }
    }
}
