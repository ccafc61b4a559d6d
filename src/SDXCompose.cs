using Obrabex.Sdx.Creator.Properties;
using System.Diagnostics;
using System.Windows.Forms;

namespace Obrabex.Sdx.Creator
{
    /// <summary>
    /// What the compose window is for
    /// </summary>
    enum ComposeFormMode
    {
        Compose
    }

    /// <summary>
    /// Switch Secure Mail: the web reply page of the Obrabex Switch server in a browser
    /// </summary>
    class SDXCompose : Form
    {
        ComposeFormMode _mode;

        public SDXCompose(string replyUrl)
        {
            var browser = new WebBrowser { Dock = DockStyle.Fill };
            Controls.Add(browser);
            Trace.WriteLine("Compose opens " + replyUrl);
            browser.Navigate(replyUrl);
            Settings.Default.KeepPlacement(this, "Compose");
        }

        public ComposeFormMode Mode
        {
            get { return _mode; }
            set
            {
                _mode = value;
                Text = string.Format(Settings.Default.ComposeFormPrefix, value);
            }
        }
    }
}
