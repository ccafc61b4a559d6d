/*
 * Collects a user id and password, and on Sign in (or Enter, through the accept button) raises
 * DoLogin with the password copied into a SecureString. The caller then drives the form:
 * ShowProgress locks the inputs while the sign-in runs, and ShowDetails shows the outcome and
 * unlocks them.
 */
using System;
using System.Drawing;
using System.Security;
using System.Windows.Forms;

namespace Obrabex.Sdx.Controls.SharedUI
{
    /// <summary>
    /// The user id and password a user signs in with
    /// </summary>
    public class LoginEventArgs : EventArgs
    {
        public string UserId { get; set; }
        /// <summary>
        /// The receiver owns this SecureString; SecretProtectionExtensions.Protect disposes it when
        /// it is passed there.
        /// </summary>
        public SecureString Password { get; set; }
    }

    /// <summary>
    /// Asks for the user id and password to sign in to Obrabex Switch
    /// </summary>
    public class LoginForm : Form
    {
        readonly TextBox _userId = new TextBox { Width = 200 };
        readonly TextBox _password = new TextBox { Width = 200, UseSystemPasswordChar = true };
        readonly Button _signIn = new Button { Text = "Sign in" };
        /// <summary>
        /// A maximum width of 300 with height 0 wraps long messages onto more lines, with no limit
        /// on height.
        /// </summary>
        readonly Label _details = new Label { AutoSize = true, MaximumSize = new Size(300, 0) };

        public event EventHandler<LoginEventArgs> DoLogin;

        public LoginForm()
        {
            Text = "Sign in to Obrabex Switch";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = MinimizeBox = false;
            AutoSize = true;
            AutoSizeMode = AutoSizeMode.GrowAndShrink;
            AcceptButton = _signIn;

            // The two columns fill row by row: the labels and boxes take rows 0 and 1, the details
            // label takes row 2 across both columns, and the button sits in column 1 of row 3.
            var layout = new TableLayoutPanel { ColumnCount = 2, AutoSize = true, Padding = new Padding(10) };
            layout.Controls.Add(new Label { Text = "User id", AutoSize = true });
            layout.Controls.Add(_userId);
            layout.Controls.Add(new Label { Text = "Password", AutoSize = true });
            layout.Controls.Add(_password);
            layout.Controls.Add(_details);
            layout.SetColumnSpan(_details, 2);
            layout.Controls.Add(_signIn, 1, 3);
            Controls.Add(layout);

            _signIn.Click += (o, e) =>
            {
                var password = new SecureString();
                foreach (char c in _password.Text)
                {
                    password.AppendChar(c);
                }
                DoLogin(this, new LoginEventArgs { UserId = _userId.Text, Password = password });
            };
        }

        /// <summary>
        /// Shows that the sign-in is under way and takes no input until it ends
        /// </summary>
        public void ShowProgress()
        {
            _details.Text = "Signing in...";
            _userId.Enabled = _password.Enabled = _signIn.Enabled = false;
        }

        public void ShowDetails(string message, bool clearPassword)
        {
            _details.Text = message;
            // Re-enables what ShowProgress disabled; passing clearPassword as false keeps the
            // typed password for another try.
            _userId.Enabled = _password.Enabled = _signIn.Enabled = true;
            if (clearPassword)
            {
                _password.Clear();
            }
        }
    }
}
