using System.Configuration;
using System.Drawing;
using System.Windows.Forms;

namespace Obrabex.Sdx.Creator.Properties
{
    /// <summary>
    /// Keeps the size and place of each window from one start to the next
    /// </summary>
    internal sealed partial class Settings
    {
        /// <summary>
        /// Places the form from the settings named after it and saves them when it closes
        /// </summary>
        public void KeepPlacement(Form form, string name)
        {
            var size = (Size)this[name + "FormSize"];
            if (!size.IsEmpty)
            {
                form.StartPosition = FormStartPosition.Manual;
                form.Size = size;
                form.Location = (Point)this[name + "FormLocation"];
            }

            form.FormClosing += (o, e) =>
            {
                this[name + "FormSize"] = form.Size;
                this[name + "FormLocation"] = form.Location;
                // Mono saves a setting that was never read as empty, so each is read first.
                foreach (SettingsProperty property in Properties)
                {
                    this[property.Name] = this[property.Name];
                }
                Save();
            };
        }
    }
}
