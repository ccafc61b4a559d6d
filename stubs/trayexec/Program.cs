// Stand-in for the Switch System Tray, the separate program that keeps the user's session with
// the Obrabex Switch server. It serves the tray's IPC service to the creator; the accounts come
// from accounts.txt beside it ("userid password" a line), the web reply address from the
// environment setting SWITCH_WEB_REPLY_URL.
using Obrabex.Common.Crypto;
using Obrabex.Sdx.Client.Tray;
using Obrabex.Sdx.ClientServer.CSLib;
using Obrabex.Sdx.ClientServer.CSLib.cp.v1;
using Obrabex.Sdx.Common.Crypto;
using Obrabex.Sdx.Common.SessionService;
using System;
using System.IO;
using System.Linq;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting.Channels.Ipc;
using System.Security.Authentication;
using System.Security.Cryptography;
using System.Text;
using System.Threading;

namespace Obrabex.Sdx.TrayExec
{
    /// <summary>
    /// The tray's service object: the session and the server connection
    /// </summary>
    public class TrayService : MarshalByRefObject, ITrayService, ISessionService, IServiceConnection
    {
        readonly string _accounts;
        UserAccountInfo _user;

        public TrayService(string accounts)
        {
            _accounts = accounts;
        }

        public ISessionService Session
        {
            get { return this; }
        }

        public UserAccountInfo UserAccountInfo
        {
            get { return GetUserAccountInfo(); }
        }

        public IServiceConnection ServiceConnection
        {
            get { return this; }
        }

        public bool IsUserSignedIn()
        {
            return _user != null;
        }

        public UserAccountInfo GetUserAccountInfo()
        {
            return _user;
        }

        public void SignIn(string userId, byte[] protectedPassword)
        {
            var entropy = Encoding.UTF8.GetBytes(SecretProtection.SdxDataProtectionScratch.ToString());
            var password = Encoding.UTF8.GetString(ProtectedData.Unprotect(protectedPassword, entropy, CryptoFactory.DataProtectionScope));
            if (!File.ReadLines(_accounts).Contains(userId + " " + password))
            {
                throw new AuthenticationException("Unknown user id or wrong password");
            }
            _user = new UserAccountInfo { UserId = userId };
        }

        public string GetWebReplyUrl()
        {
            var url = Environment.GetEnvironmentVariable("SWITCH_WEB_REPLY_URL");
            if (string.IsNullOrEmpty(url))
            {
                throw new InvalidOperationException("The web reply address is not set (SWITCH_WEB_REPLY_URL)");
            }
            return url;
        }

        public override object InitializeLifetimeService()
        {
            return null;
        }
    }

    static class Program
    {
        static void Main()
        {
            CryptoFactory.InitializeFromRegistry();
            ChannelServices.RegisterChannel(new IpcServerChannel(TrayServiceFactory.PortName), false);
            RemotingServices.Marshal(new TrayService(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "accounts.txt")), TrayServiceFactory.ObjectUri);
            Thread.Sleep(Timeout.Infinite);
        }
    }
}
