/*
 * Builds a small modal WinForms dialog from the properties set on an SdxTaskDialog: an icon, the
 * content text, an optional collapsible details box, and one button for each flag in
 * CommonButtons. Each ShowDialog call builds and disposes a fresh form, so one instance can be
 * shown again after its properties change.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Obrabex.Sdx.ControlsLibrary.TaskDialog
{
    /// <summary>
    /// The icon of a task dialog
    /// </summary>
    public enum TaskDialogIcon
    {
        UserNotification,
        BlueShield,
        Shield
    }

    /// <summary>
    /// The buttons of a task dialog
    /// </summary>
    [Flags]
    public enum TaskDialogCommonButtons
    {
        Close = 1,
        Retry = 2,
        Cancel = 4
    }

    /// <summary>
    /// A message with an icon, expandable details and common buttons, shown in a small modal form
    /// </summary>
    public class SdxTaskDialog
    {
        public SdxTaskDialog()
        {
            // The other constructors chain here, so Close is the button set until a caller
            // replaces it.
            CommonButtons = TaskDialogCommonButtons.Close;
        }

        public SdxTaskDialog(TaskDialogIcon icon, string title)
            : this(icon, title, null)
        {
        }

        public SdxTaskDialog(TaskDialogIcon icon, string title, string content)
            : this()
        {
            Icon = icon;
            Title = title;
            Content = content;
        }

        public TaskDialogIcon Icon { get; set; }
        public string Title { get; set; }
        public string Content { get; set; }
        public string ExpandedInfo { get; set; }
        /// <summary>
        /// Left unset, this is Manual, the enum's default value, so callers such as ObrabexTasks
        /// set CenterScreen.
        /// </summary>
        public FormStartPosition FormStartPosition { get; set; }
        public TaskDialogCommonButtons CommonButtons { get; set; }
        public bool TopMost { get; set; }

        public DialogResult ShowDialog(IWin32Window owner = null)
        {
            using (var form = new Form())
            {
                form.Text = Title;
                form.StartPosition = FormStartPosition;
                form.TopMost = TopMost;
                form.FormBorderStyle = FormBorderStyle.FixedDialog;
                form.MaximizeBox = form.MinimizeBox = false;
                form.AutoSize = true;
                form.AutoSizeMode = AutoSizeMode.GrowAndShrink;
                // Height 0 sets no minimum height; only the width is held at 320 while the form
                // auto-sizes.
                form.MinimumSize = new Size(320, 0);

                var layout = new FlowLayoutPanel { FlowDirection = FlowDirection.TopDown, AutoSize = true, Padding = new Padding(10) };
                // Only UserNotification gets the information icon; BlueShield and Shield both show
                // the shield.
                var icon = Icon == TaskDialogIcon.UserNotification ? SystemIcons.Information : SystemIcons.Shield;
                layout.Controls.Add(new PictureBox { Image = icon.ToBitmap(), Size = icon.Size });
                // With UseMnemonic false, an ampersand in the text shows as itself instead of
                // underlining the next letter.
                layout.Controls.Add(new Label { Text = Content, AutoSize = true, MaximumSize = new Size(400, 0), UseMnemonic = false });
                if (ExpandedInfo != null)
                {
                    var details = new TextBox { Text = ExpandedInfo, Multiline = true, ReadOnly = true, Size = new Size(400, 80), Visible = false };
                    var toggle = new CheckBox { Text = "Details", Appearance = Appearance.Button, AutoSize = true };
                    // The details box starts hidden and is shown while the button-styled check box
                    // is pressed in.
                    toggle.CheckedChanged += (o, e) => details.Visible = toggle.Checked;
                    layout.Controls.Add(toggle);
                    layout.Controls.Add(details);
                }

                var buttons = new FlowLayoutPanel { AutoSize = true };
                // Enum.GetValues yields the flags in value order, so for Retry | Cancel the Retry
                // button comes before Cancel.
                foreach (TaskDialogCommonButtons button in Enum.GetValues(typeof(TaskDialogCommonButtons)))
                {
                    if (CommonButtons.HasFlag(button))
                    {
                        // Retry returns DialogResult.Retry; Close and Cancel both return Cancel,
                        // as does closing the form from its title bar.
                        var result = button == TaskDialogCommonButtons.Retry ? DialogResult.Retry : DialogResult.Cancel;
                        buttons.Controls.Add(new Button { Text = button.ToString(), DialogResult = result });
                    }
                }
                layout.Controls.Add(buttons);
                form.Controls.Add(layout);
                return form.ShowDialog(owner);
            }
        }
    }
}
