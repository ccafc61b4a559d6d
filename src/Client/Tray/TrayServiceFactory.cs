using Obrabex.Sdx.ClientServer.CSLib;
using Obrabex.Sdx.ClientServer.CSLib.cp.v1;
using Obrabex.Sdx.Common.SessionService;
using System;
using System.Runtime.Remoting;

namespace Obrabex.Sdx.Client.Tray
{
    /// <summary>
    /// The services of the Switch System Tray
    /// </summary>
    public interface ITrayService
    {
        ISessionService Session { get; }
        UserAccountInfo UserAccountInfo { get; }
        IServiceConnection ServiceConnection { get; }
    }

    /// <summary>
    /// Reaches the service of the Switch System Tray over IPC
    /// </summary>
    public static class TrayServiceFactory
    {
        public const string PortName = "ObrabexSwitchTray";
        public const string ObjectUri = "TrayService";

        public static ITrayService CreateService()
        {
            return (ITrayService)Activator.GetObject(typeof(ITrayService), "ipc://" + PortName + "/" + ObjectUri);
        }
    }

    /// <summary>
    /// Tells whether the Switch System Tray runs
    /// </summary>
    public static class SystemTrayMonitor
    {
        public static bool TrayRunning
        {
            get
            {
                try
                {
                    TrayServiceFactory.CreateService().Session.IsUserSignedIn();
                    return true;
                }
                catch (RemotingException)
                {
                    return false;
                }
            }
        }
    }
}
