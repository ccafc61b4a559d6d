using System;
using System.Runtime.InteropServices;

namespace Obrabex.Sdx.Controls
{
    /// <summary>
    /// The Windows taskbar of this process, supported on Windows 7 or later
    /// </summary>
    public class TaskbarManager
    {
        static readonly TaskbarManager _instance = new TaskbarManager();

        public static bool IsPlatformSupported
        {
            get
            {
                return Environment.OSVersion.Platform == PlatformID.Win32NT
                    && Environment.OSVersion.Version >= new Version(6, 1);
            }
        }

        public static TaskbarManager Instance
        {
            get { return _instance; }
        }

        /// <summary>
        /// The taskbar group of every window of this process
        /// </summary>
        public string ApplicationId
        {
            set { Marshal.ThrowExceptionForHR(SetCurrentProcessExplicitAppUserModelID(value)); }
        }

        [DllImport("shell32.dll")]
        static extern int SetCurrentProcessExplicitAppUserModelID([MarshalAs(UnmanagedType.LPWStr)] string appId);
    }
}
