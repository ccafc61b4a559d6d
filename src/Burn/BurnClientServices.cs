using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting.Channels.Ipc;

namespace Obrabex.Sdx.Burn
{
    /// <summary>
    /// The client side of this process's services: the IPC channel over which the tray is reached
    /// </summary>
    public static class BurnClientServices
    {
        static bool _created;

        public static void Create()
        {
            if (!_created)
            {
                ChannelServices.RegisterChannel(new IpcClientChannel(), false);
                _created = true;
            }
        }
    }
}
