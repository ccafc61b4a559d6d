using Obrabex.Sdx.ClientServer.CSLib.cp.v1;

namespace Obrabex.Sdx.Common.SessionService
{
    /// <summary>
    /// The user's session with the Obrabex Switch server, kept by the tray
    /// </summary>
    public interface ISessionService
    {
        bool IsUserSignedIn();
        UserAccountInfo GetUserAccountInfo();
        void SignIn(string userId, byte[] protectedPassword);
    }
}
