namespace Obrabex.Sdx.ClientServer.CSLib
{
    /// <summary>
    /// The tray's connection to the Obrabex Switch server
    /// </summary>
    public interface IServiceConnection
    {
        string GetWebReplyUrl();
    }
}
