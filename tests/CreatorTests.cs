/*
 * Drives the creator's start-up paths inside the test process, with a TrayService published over
 * IPC where the creator looks for the tray. The static constructor prepares a temporary folder
 * with sample files and an account, and registers the IPC channel once. Each test instance
 * publishes its own TrayService and withdraws it in Dispose, so no sign-in carries from one test
 * to the next. Run and Dialogs drive a Windows Forms timer that inspects, fills and closes the
 * windows while the creator's message loop runs. Tests run one at a time because they share the
 * current directory, channel, service address and saved settings.
 */
using Obrabex.Common.Crypto;
using Obrabex.Sdx.Burn;
using Obrabex.Sdx.Client.Tray;
using Obrabex.Sdx.Common.Crypto;
using Obrabex.Sdx.Controls.SharedUI;
using Obrabex.Sdx.Creator;
using Obrabex.Sdx.TrayExec;
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Reflection;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting.Channels.Ipc;
using System.Security;
using System.Threading;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Obrabex.Sdx.Tests
{
    /// <summary>
    /// The creator's jobs, run in this process against the tray stand-in's service over IPC
    /// </summary>
    public class CreatorTests : IDisposable
    {
        /// <summary>
        /// Reused across runs; its files are rewritten by the static constructor each time.
        /// </summary>
        static readonly string Dir = Path.Combine(Path.GetTempPath(), "sdx-tests");
        readonly TrayService _tray = new TrayService(Path.Combine(Dir, "accounts.txt"));

        static CreatorTests()
        {
            // Loads the crypto settings before anything protects or unprotects a password.
            CryptoFactory.InitializeFromRegistry();
            BurnClientServices.Create();
            // The channel listens on the tray's own port, so the creator under test connects to
            // this process. It is registered here, once, because registering a channel with the
            // same name twice throws.
            ChannelServices.RegisterChannel(new IpcServerChannel("tray", TrayServiceFactory.PortName), false);
            // CreateDirectory also creates files and files/d on the way to files/d/e.
            Directory.CreateDirectory(Path.Combine(Dir, "files/d/e"));
            Directory.CreateDirectory(Path.Combine(Dir, "other"));
            // A path starting with / is a switch, so the tests name their files relative to Dir.
            Environment.CurrentDirectory = Dir;
            // One account in the "userid password" form that TrayService.SignIn looks up.
            File.WriteAllText("accounts.txt", "alice s3cret\n");
            foreach (var file in new[] { "files/one.txt", "files/d/two.txt", "files/d/e/three.txt", "other/one.txt" })
            {
                // Each file holds its own relative path as its text.
                File.WriteAllText(file, file);
            }
        }

        public CreatorTests()
        {
            // xUnit builds a new instance for each test, so each test gets a fresh TrayService at
            // the same address.
            RemotingServices.Marshal(_tray, TrayServiceFactory.ObjectUri);
        }

        public void Dispose()
        {
            // Frees the address so the next test's instance can be published there.
            RemotingServices.Disconnect(_tray);
        }

        void SignIn()
        {
            var password = new SecureString();
            foreach (char c in "s3cret")
            {
                password.AppendChar(c);
            }
            // Protects with the same scratch value that TrayService.SignIn turns into entropy when
            // unprotecting, and calls the local object directly rather than over IPC.
            _tray.SignIn("alice", password.Protect(SecretProtection.SdxDataProtectionScratch).DataToArray());
        }

        static SdxCreatorApplicationContext Context(params string[] args)
        {
            // The context's constructor performs start-up, so errors surface here as
            // ApplicationStartupException.
            var cmds = new CommandLineParser();
            cmds.Parse(args);
            return new SdxCreatorApplicationContext(cmds);
        }

        static void Main(params string[] args)
        {
            // The creator's real entry point, found by reflection, so its own error handling runs.
            var main = typeof(SdxCreatorApplicationContext).Assembly.EntryPoint;
            // The array is wrapped so that it arrives as the single string[] argument.
            main.Invoke(null, new object[] { args });
            // Each start adds this handler again; one is enough for the tests that follow.
            Application.ThreadException -= (ThreadExceptionEventHandler)Delegate.CreateDelegate(typeof(ThreadExceptionEventHandler),
                main.DeclaringType.GetMethod("Application_ThreadException", BindingFlags.NonPublic | BindingFlags.Static));
        }

        static IEnumerable<Control> All(Control control)
        {
            // Depth first, each control followed by all of its descendants.
            return control.Controls.Cast<Control>().SelectMany(c => new[] { c }.Concat(All(c)));
        }

        static string Texts(Form form)
        {
            // For example, a login form after a wrong password yields
            // "...\nalice\nPassword\n\nUnknown user id or wrong password".
            return string.Join("\n", new[] { form.Text }.Concat(All(form).Select(c => c.Text)));
        }

        /// <summary>
        /// Runs the action while every visible form is handed to onForm each tenth of a second;
        /// false when the action had not returned after 20 seconds and was ended
        /// </summary>
        static bool Run(Action action, Action<Form> onForm)
        {
            // The timer only ticks while the action pumps messages. An action that shows no window
            // returns with ticks at 0, and Run reports true.
            int ticks = 0;
            using (var timer = new System.Windows.Forms.Timer { Interval = 100 })
            {
                timer.Tick += (o, e) =>
                {
                    // The list is copied first because onForm may close forms and so change
                    // OpenForms.
                    foreach (var form in Application.OpenForms.Cast<Form>().Where(f => f.Visible).ToList())
                    {
                        onForm(form);
                    }
                    // 200 ticks of 100 ms make the 20-second limit; ExitThread ends the running
                    // message loop so action can return.
                    if (++ticks == 200)
                    {
                        Application.ExitThread();
                    }
                };
                timer.Start();
                action();
            }
            return ticks < 200;
        }

        static List<string> Dialogs(Action action)
        {
            var seen = new List<string>();
            Assert.True(Run(action, f =>
            {
                // A modal dialog is recorded and then closed so that its ShowDialog returns and
                // start-up can go on.
                if (f.Modal)
                {
                    seen.Add(Texts(f));
                    f.Close();
                }
            }));
            return seen;
        }

        [Fact]
        public void CommandLine_KeepsFileList_SwitchesInAnyCase_LastPathWins()
        {
            var cmds = new CommandLineParser();
            // "/DELETE" and "-TempCache" show that either prefix and any case are accepted. The
            // words after "/filelist" become Files, and of the two plain paths the later one
            // becomes Default.
            cmds.Parse(new[] { "first.sdx", "second.sdx", "/DELETE", "-TempCache", "/Compose", "/filelist", "a", "b" });
            Assert.Equal(new[] { "a", "b" }, cmds.Files);
            Assert.True(cmds.FileList && cmds.DeleteFile && cmds.UseTempCache && cmds.Compose);
            Assert.Equal("second.sdx", cmds.Default);
        }

        [Fact]
        public void Main_LoneSlash_ShowsStartupFailure()
        {
            var seen = Dialogs(() => Main("/"));
            Assert.Contains(seen, t => t.StartsWith("Failed to start Switch Creator") && t.Contains("Invalid commmand line parameters"));
        }

        [Fact]
        public void Main_UnexpectedError_ShowsApplicationError_AndLogsIt()
        {
            // Signed in beforehand, so Main opens the creator window and not the login form.
            SignIn();
            var seen = new List<string>();
            PaintEventHandler broken = null;
            broken = (o, e) =>
            {
                ((Form)o).Paint -= broken;
                // The handler removes itself first, so the failure happens only once.
                throw new InvalidOperationException("Broken on purpose");
            };
            Assert.True(Run(() => Main(), f =>
            {
                if (f.Modal)
                {
                    seen.Add(Texts(f));
                    f.Close();
                }
                else if (seen.Count == 0)
                {
                    // The empty entry marks the first non-modal window as handled, so only that
                    // one gets the broken handler. Invalidate forces the repaint that throws, and
                    // the resulting "Application Error" dialog is caught by the modal branch.
                    seen.Add("");
                    f.Paint += broken;
                    f.Invalidate();
                }
            }));
            Assert.Contains(seen, t => t.StartsWith("Application Error") && t.Contains("Broken on purpose"));
            var log = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "Obrabex/Switch/PackageCreator.log");
            // Carriage returns are dropped so the match holds whichever line endings the log uses.
            Assert.Contains("Unhandled Thread Exception:\nSystem.InvalidOperationException: Broken on purpose", File.ReadAllText(log).Replace("\r", ""));
        }

        [Fact]
        public void Start_WithoutTray_Fails()
        {
            // With the service withdrawn, the context finds no tray during start-up.
            RemotingServices.Disconnect(_tray);
            var ex = Assert.Throws<ApplicationStartupException>(() => Context());
            Assert.Equal("The Switch system tray is not running", ex.Message);
        }

        [Fact]
        public void SignIn_WrongPasswordStaysOpen_RightOneOpensCreator()
        {
            var seen = new List<string>();
            var passwords = new Queue<string>(new[] { "wrong", "s3cret" });
            Assert.True(Run(() => Application.Run(Context()), f =>
            {
                var boxes = All(f).OfType<TextBox>().ToList();
                // Acts only while the user id box is enabled.
                if (f is LoginForm && boxes[0].Enabled)
                {
                    seen.Add(Texts(f));
                    boxes[0].Text = "alice";
                    boxes[1].Text = passwords.Dequeue();
                    All(f).OfType<Button>().Single().PerformClick();
                }
                else if (f is SDXCreator)
                {
                    seen.Add(Texts(f));
                    f.Close();
                }
            }));
            Assert.Contains("To continue you need to sign in to Obrabex Switch", seen[0]);
            // The second look at the login form, after "wrong", shows the typed id, the label and
            // the tray's message.
            Assert.Contains("alice\nPassword\n\nUnknown user id or wrong password", seen[1]);
            Assert.StartsWith("[New Project] - Switch Package Creator", seen[2]);
            Assert.True(_tray.IsUserSignedIn());
        }

        [Fact]
        public void SignIn_ClosedWithoutSigningIn_Ends()
        {
            // With no one signed in, /compose shows the login form; closing it must end the loop
            // rather than open the compose window.
            Assert.True(Run(() => Application.Run(Context("/compose")), f => f.Close()));
        }

        [Fact]
        public void FileList_AddsFilesAndFolders_SkipsMissing_KeepsFirstOfSameName()
        {
            SignIn();
            // "missing" is skipped and other/one.txt is dropped because files/one.txt already has
            // that name. files/d brings in two.txt, e and three.txt.
            using (var context = Context("/filelist", "files/one.txt", "files/d", "missing", "other/one.txt"))
            {
                var tree = All(context.MainForm).OfType<TreeView>().Single();
                Assert.Equal(new[] { "one.txt", "d", "two.txt", "e", "three.txt" }, Flatten(tree.Nodes).Select(n => n.Text));
                // The top node's key is the full path, as SDXCreator.AddNodes sets it from the
                // file node's Path.
                Assert.Equal(Path.GetFullPath("files/one.txt"), tree.Nodes[0].Name);
                Assert.Equal("Owner: alice", All(context.MainForm).OfType<StatusStrip>().Single().Items[0].Text);
            }
        }

        static IEnumerable<TreeNode> Flatten(TreeNodeCollection nodes)
        {
            return nodes.Cast<TreeNode>().SelectMany(n => new[] { n }.Concat(Flatten(n.Nodes)));
        }

        [Fact]
        public void ProjectFile_OpensItsFiles_OrFailsOnAMissingPath()
        {
            // Relative paths, one a line. The title shows the file name without its extension.
            File.WriteAllLines("good.sdxproj", new[] { "files/one.txt", "files/d" });
            using (var context = Context("good.sdxproj"))
            {
                Assert.Equal("[good] - Switch Package Creator", context.MainForm.Text);
                Assert.Equal(5, Flatten(All(context.MainForm).OfType<TreeView>().Single().Nodes).Count());
            }

            File.WriteAllLines("bad.sdxproj", new[] { "files/one.txt", "missing" });
            // A project naming a missing path and a missing project file give the same message.
            foreach (var project in new[] { "bad.sdxproj", "gone.sdxproj" })
            {
                var ex = Assert.Throws<ApplicationStartupException>(() => Context(project));
                Assert.Equal("Error loading project file " + project, ex.Message);
            }
        }

        [Fact]
        public void Creator_KeepsSizeAndPlace()
        {
            SignIn();
            using (var context = Context())
            {
                // Close raises FormClosing, where KeepPlacement stores the bounds and saves them,
                // so the next context starts at the same rectangle.
                context.MainForm.SetBounds(40, 50, 500, 400);
                context.MainForm.Close();
            }
            using (var context = Context())
            {
                Assert.Equal(new System.Drawing.Rectangle(40, 50, 500, 400), context.MainForm.Bounds);
            }
        }

        static string Package(string name, params string[] entries)
        {
            // ZipArchiveMode.Create needs a file that does not exist yet.
            File.Delete(name);
            using (var zip = ZipFile.Open(name, ZipArchiveMode.Create))
            {
                foreach (var entry in entries)
                {
                    using (var writer = new StreamWriter(zip.CreateEntry(entry).Open()))
                    {
                        // Each entry holds its own name, so its size is the name's length, e.g. 5
                        // bytes for "a.txt" and 10 for "sub/bb.txt".
                        writer.Write(entry);
                    }
                }
            }
            return name;
        }

        [Fact]
        public void Package_ListsItsFiles_AndDeleteRemovesItOnClose()
        {
            foreach (var delete in new[] { true, false })
            {
                // The names become "True.sdx" and "False.sdx".
                var package = Package(delete + ".sdx", "a.txt", "sub/bb.txt");
                var seen = new List<string>();
                Assert.True(Run(() => Application.Run(Context(delete ? new[] { package, "/delete" } : new[] { package })), f =>
                {
                    if (f is SDXViewer)
                    {
                        seen.Add(f.Text);
                        seen.AddRange(All(f).OfType<ListView>().Single().Items.Cast<ListViewItem>().Select(i => i.Text + " " + i.SubItems[1].Text));
                        f.Close();
                    }
                }));
                // The freshly written package is not read-only, so the read-only slot of the title
                // is empty.
                Assert.Equal(new[] { "[" + delete + ".sdx] -  Switch Package Reader", "a.txt 5", "sub/bb.txt 10" }, seen);
                // With /delete the package is gone after the reader closes; without it the package
                // stays.
                Assert.NotEqual(delete, File.Exists(package));
            }
        }

        [Fact]
        public void Package_MissingCorruptOrEmpty_OpensNoReader()
        {
            // A missing package fails during start-up, with the file error kept as the inner
            // exception.
            var ex = Assert.Throws<ApplicationStartupException>(() => Context("gone.sdx"));
            Assert.IsType<FileNotFoundException>(ex.InnerException);

            // Plain text in place of a zip makes the creator report the package as corrupted in a
            // dialog.
            File.WriteAllText("corrupt.sdx", "not a zip");
            var seen = Dialogs(() => Application.Run(Context("corrupt.sdx")));
            Assert.Contains(seen, t => t.StartsWith("Unable to open package") && t.Contains("The package corrupt.sdx is corrupted"));

            // An empty package opens no reader and shows no dialog, and the loop still ends in
            // time.
            Assert.Empty(Dialogs(() => Application.Run(Context(Package("empty.sdx")))));
        }

        [Fact]
        public void UnknownExtension_OpensEmptyCreator()
        {
            SignIn();
            // A path that is neither a project nor a package leaves the creator empty.
            using (var context = Context("files/one.txt"))
            {
                Assert.Equal("[New Project] - Switch Package Creator", context.MainForm.Text);
                Assert.Empty(All(context.MainForm).OfType<TreeView>().Single().Nodes);
            }
        }

        [Fact]
        public void Compose_OpensOnReplyAddress_OrEndsWithTheTraysReason()
        {
            SignIn();
            // Only the window title is checked, so the address itself need not answer.
            Environment.SetEnvironmentVariable("SWITCH_WEB_REPLY_URL", "http://127.0.0.1:9/reply");
            using (var context = Context("/compose"))
            {
                Assert.Equal("Switch Secure Mail Compose", context.MainForm.Text);
            }

            // With the setting removed, the tray's GetWebReplyUrl throws, and its message naming
            // SWITCH_WEB_REPLY_URL appears in the "Compose Failed" dialog.
            Environment.SetEnvironmentVariable("SWITCH_WEB_REPLY_URL", null);
            var seen = Dialogs(() => Application.Run(Context("/compose")));
            Assert.Contains(seen, t => t.StartsWith("Compose Failed") && t.Contains("SWITCH_WEB_REPLY_URL"));
        }
    }
}
