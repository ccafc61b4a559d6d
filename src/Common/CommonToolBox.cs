using System;
using System.Diagnostics;

namespace Obrabex.Sdx.Common
{
    /// <summary>
    /// Helpers shared by the Switch applications
    /// </summary>
    public static class CommonToolBox
    {
        /// <summary>
        /// Starts a process; a failure is traced, not thrown
        /// </summary>
        public static void StartProcess(string path, string args)
        {
            try
            {
                Process.Start(path, args);
            }
            catch (Exception ex)
            {
                Trace.WriteLine("Failed to start " + path + ": " + ex.Message);
            }
        }
    }
}
