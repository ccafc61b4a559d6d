using System;
using System.Text;

namespace Obrabex.Common.Diagnostics
{
    /// <summary>
    /// Writes out an exception and its inner exceptions for the log
    /// </summary>
    public static class ExceptionDumper
    {
        public static string Dump(string title, Exception ex)
        {
            var dump = new StringBuilder(title).AppendLine();
            for (; ex != null; ex = ex.InnerException)
            {
                dump.AppendLine(ex.GetType().FullName + ": " + ex.Message).AppendLine(ex.StackTrace);
            }
            return dump.ToString();
        }
    }
}
