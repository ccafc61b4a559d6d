/*
 * Shows a task dialog after joining the instruction and content into one message, optionally
 * echoing that message to Trace and so to the application log.
 */
using Obrabex.Sdx.ControlsLibrary.TaskDialog;
using System.Diagnostics;
using System.Windows.Forms;

namespace Obrabex.Sdx.Controls.SharedUI
{
    /// <summary>
    /// Common task messages of the Switch applications
    /// </summary>
    public static class ObrabexTasks
    {
        public static DialogResult ShowTaskMessage(TaskDialogIcon icon, string title, string instruction, string content,
            TaskDialogCommonButtons buttons, string expandedInfo, IWin32Window owner, bool topMost, bool trace)
        {
            // Null content leaves the instruction alone; otherwise a blank line separates the two,
            // and the dialog shows them as a single text.
            var message = content == null ? instruction : instruction + "\n\n" + content;
            if (trace)
            {
                Trace.WriteLine(title + ": " + message);
            }

            var taskDialog = new SdxTaskDialog(icon, title, message);
            taskDialog.CommonButtons = buttons;
            taskDialog.ExpandedInfo = expandedInfo;
            taskDialog.TopMost = topMost;
            taskDialog.FormStartPosition = FormStartPosition.CenterScreen;
            return taskDialog.ShowDialog(owner);
        }
    }
}
