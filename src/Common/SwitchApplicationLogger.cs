/*
 * Sends everything written to Trace in this process to a log file named after the application. Its
 * handler dumps unhandled exceptions into the same trace.
 */
using Obrabex.Common.Diagnostics;
using System;
using System.Diagnostics;
using System.IO;

namespace Obrabex.Sdx.Common
{
    /// <summary>
    /// Writes the application's trace to its log file in the user's local application data
    /// </summary>
    public class SwitchApplicationLogger
    {
        public SwitchApplicationLogger(string appName)
        {
            var folder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "Obrabex", "Switch");
            // CreateDirectory also makes any missing parent folders and does nothing when the
            // folder already exists, so the listener's file always has a folder to go in.
            Directory.CreateDirectory(folder);
            Trace.Listeners.Add(new TextWriterTraceListener(Path.Combine(folder, appName + ".log")));
            Trace.AutoFlush = true;
        }

        public void CurrentDomain_UnhandledException(object sender, UnhandledExceptionEventArgs e)
        {
            // The cast gives null when the thrown object is not an Exception; Dump then writes
            // only the title.
            Trace.WriteLine(ExceptionDumper.Dump("Unhandled Exception:", e.ExceptionObject as Exception));
        }
    }
}
