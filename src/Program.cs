/*
 * Starts the package creator: it prepares the taskbar id, exception logging, crypto settings and
 * client services, and makes sure the system tray process is running. It then parses the command
 * line and runs an application context that opens exactly one first window: a new project built
 * from a file list, a compose form, a package or project named on the command line, or an empty
 * creator. Windows that need a signed-in session first show a login form, which calls back into
 * the same open method once sign-in succeeds. Startup problems are raised as
 * ApplicationStartupException and shown by Main's catch blocks. Closing the main form can delete
 * the package file that was opened, when the delete command was given.
 */
using Obrabex.Sdx.Burn;
using Obrabex.Sdx.Client.Tray;
using Obrabex.Sdx.Common;
using Obrabex.Sdx.Container;
using Obrabex.Sdx.ControlsLibrary.TaskDialog;
using Obrabex.Sdx.Controls.SharedUI;
using Obrabex.Sdx.Creator.Properties;
using Obrabex.Sdx.Project;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting.Channels.Ipc;
using System.Windows.Forms;
using Obrabex.Common.Diagnostics;
using Obrabex.Common.Crypto;
using Obrabex.Sdx.ClientServer.CSLib;
using Obrabex.Sdx.ClientServer.CSLib.cp.v1;
using Obrabex.Sdx.Common.SessionService;
using Obrabex.Sdx.Controls;
using System.Security;
using Obrabex.Sdx.mobile.ClientServer.CommonData.Misc;
using System.Threading;
using Obrabex.Sdx.ClientServer.CommonData;
using Obrabex.Sdx.Common.Crypto;

namespace Obrabex.Sdx.Creator
{
    static class Program
    {
        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            // Set app id for creator form
            if (TaskbarManager.IsPlatformSupported)
            {
                // Skipped on platforms where TaskbarManager reports no support, so older systems
                // start without it.
                TaskbarManager.Instance.ApplicationId = "sdxSwitchTaskBarApplicationId";
            }
                
            // Hook into exception handlers
            var logger = new SwitchApplicationLogger("PackageCreator");
            // Exceptions on any thread go to the logger. Exceptions that escape UI event handlers
            // after the message loop starts go to Application_ThreadException instead.
            AppDomain.CurrentDomain.UnhandledException += logger.CurrentDomain_UnhandledException;
            Application.ThreadException += Application_ThreadException;
            CryptoFactory.InitializeFromRegistry();

            // Start Burn
            BurnClientServices.Create();

            // Make sure tray is running
            if (!SystemTrayMonitor.TrayRunning)
            {
                // The tray executable is expected in the same folder as this program.
                CommonToolBox.StartProcess(AppDomain.CurrentDomain.BaseDirectory + "\\trayexec.exe", null);
                // The fixed 1.5 second pause gives the tray time to start before the application
                // context constructor checks TrayRunning again. If the tray is still not up then,
                // startup fails with ApplicationStartupException and the failure dialog below.
                Thread.Sleep(1500);
            }

            // Both calls must come before any window is created; SetCompatibleTextRenderingDefault
            // throws once a window exists.
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);

            // Parsing and context construction both sit inside this try, so bad arguments, a
            // missing tray or an unreadable project all reach the dialogs below instead of
            // crashing.
            try
            {
                CommandLineParser cmds = new CommandLineParser();
                cmds.Parse(args);
                // Run blocks until ExitThread is called or the context's main form closes. The
                // constructor has already chosen and shown the first window, or shown the login
                // form.
                Application.Run(new SdxCreatorApplicationContext(cmds));
            }
            // Handle Specific SDX 2.0 exceptions
            catch (ApplicationStartupException appEx)
            {
                // The startup exception's own message is the dialog text. After the dialog closes,
                // Main returns and the process ends.
                var taskDialog = new SdxTaskDialog(TaskDialogIcon.UserNotification, "Failed to start Switch Creator", appEx.Message);
                taskDialog.FormStartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
                taskDialog.ShowDialog();
            }
            catch (System.Security.Authentication.InvalidCredentialException ice)
            {
                // The exception message becomes the detail text under a fixed heading, with only a
                // Close button.
                ObrabexTasks.ShowTaskMessage(TaskDialogIcon.UserNotification, "Failed to connect to server", "There was a problem connecting to the Obrabex Switch server", ice.Message, TaskDialogCommonButtons.Close, null, null, false, false);
            }
            catch (RemotingException)
            {
                // A remoting failure here means the in-process calls to the tray service could not
                // reach it.
                var taskDialog = new SdxTaskDialog(TaskDialogIcon.UserNotification, "Failed to connect to Obrabex Switch System Tray");
                taskDialog.Content = "The Obrabex Switch System Tray may not be running";
                taskDialog.FormStartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
                taskDialog.ShowDialog();
            }
            // Handle All general exceptions
            catch (Exception ex)
            {
                // The full dump, with inner exceptions and stack, goes only to the trace. The user
                // sees just the message, in the expanded section.
                Trace.WriteLine(ExceptionDumper.Dump("Unhandled Exception:", ex));
                var taskDialog = new SdxTaskDialog(TaskDialogIcon.BlueShield, "Application Error", "Sorry! There was an unexpected error in the Obrabex Switch Package Creator");

                taskDialog.FormStartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
                taskDialog.ExpandedInfo = ex.Message;
                taskDialog.ShowDialog();
            }
        }

        /// <summary>
        /// Handles exceptions thrown from UI event handlers once the message loop runs. It logs and
        /// shows them like Main's general catch, then ends the application instead of letting the
        /// loop continue.
        /// </summary>
        static void Application_ThreadException(object sender, ThreadExceptionEventArgs e)
        {
            Trace.WriteLine(ExceptionDumper.Dump("Unhandled Thread Exception:", e.Exception));
            var taskDialog = new SdxTaskDialog(TaskDialogIcon.BlueShield, "Application Error", "Sorry! There was an unexpected error in the Obrabex Switch Package Creator");

            taskDialog.FormStartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            taskDialog.ExpandedInfo = e.Exception.Message;

            taskDialog.ShowDialog();
            // Closes all windows and stops the message loop, so Application.Run in Main returns.
            Application.Exit();
        }
    }

    /// <summary>
    /// Commandline parser
    /// </summary>
    class CommandLineParser : Common.CommandLineParser
    {
        public bool DeleteFile { get; private set; }
        public bool FileList { get; private set; }
        /// <summary>
        /// Holds the arguments that followed the filelist command; it is read only when FileList is
        /// true.
        /// </summary>
        public string[] Files { get; private set; }
        /// <summary>
        /// Any unrecognised command name lands here, and a later one overwrites an earlier one. The
        /// context treats it as a path to open.
        /// </summary>
        public string Default { get; private set; }
        public bool UseTempCache { get; private set; }
        public bool Compose = false;

        /// <summary>
        /// Any failure in the base parser is wrapped with the original as inner exception. Main
        /// then reports it through the startup dialog rather than the generic error dialog.
        /// </summary>
        public override void Parse(string[] args)
        {
            try
            {
                base.Parse(args);
            }
            catch (Exception ex)
            {
                throw new ApplicationStartupException("Invalid commmand line parameters", ex);
            }
        }

        /// <summary>
        /// Command names match regardless of letter case. Flags are only ever set, never cleared,
        /// so repeating a command has no further effect, except that a repeated filelist replaces
        /// Files.
        /// </summary>
        protected override bool OnProcessCmd(string cmd, string[] arguments)
        {
            switch (cmd.ToLower())
            {
                case "filelist":
                    FileList = true;
                    Files = arguments;
                    break;

                case "delete":
                    DeleteFile = true;
                    break;

                case "tempcache":
                    UseTempCache = true;
                    break;

                case "compose":
                    Compose = true;
                    break;

                default:
                    Default = cmd;
                    break;
            }

            // The base class's return value is passed through unchanged.
            return base.OnProcessCmd(cmd, arguments);
        }
    }


    /// <summary>
    /// File conflict resolver that always resolves with cache option
    /// </summary>
    class FileConflictResolver : Obrabex.Sdx.Project.IConflictResolver
    {
        /// <summary>
        /// LastOperationResult reports this constant whatever the previous call returned.
        /// </summary>
        private const Project.FileConflictResult _cacheResult = Project.FileConflictResult.Cache;
        public Obrabex.Sdx.Project.FileConflictResult LastOperationResult
        {
            get { return _cacheResult; }
        }

        public Project.FileConflictResult FileModified(IFileNode file)
        {
            throw new NotImplementedException();
        }

        public Project.FileConflictResult FileMissing(IFileNode file)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Only logs the name; the modified dates and sizes of both files are ignored.
        /// </summary>
        public Project.FileConflictResult FileExists(string fileName,
            string file1Modified, string file1Size, string file2Modified, string file2Size)
        {
            Trace.WriteLine("File name already exists: " + fileName);
            return Project.FileConflictResult.Cache;
        }

        public Project.FileConflictResult FolderExists(string folderName)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Shows one modal dialog per failing file, naming only the file part of the path, then
        /// returns Cache like FileExists.
        /// </summary>
        public Project.FileConflictResult FileAddError(string path, Exception error)
        {
            var taskDialog = new SdxTaskDialog();
            taskDialog.Icon = TaskDialogIcon.Shield;
            taskDialog.Title = "Unable to add file";
            taskDialog.Content = string.Format("There was an error adding the file \"{0}\"", Path.GetFileName(path));
            taskDialog.ExpandedInfo = error.Message;
            taskDialog.FormStartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            taskDialog.ShowDialog();

            return Project.FileConflictResult.Cache;
        }

        public void AccessDenied(string message)
        {
            throw new NotImplementedException();
        }
    }

    /// <summary>
    /// Application context implementation for the SDX Creator
    /// </summary>
    class SdxCreatorApplicationContext : ApplicationContext
    {
        /// <summary>
        /// Set only by OpenContainer, and replaced on each retry. OnMainFormClosed reads it for the
        /// delete step, and the retry paths reuse its Path and Request.
        /// </summary>
        OpenContainerContext _openCtx;
        /// <summary>
        /// Copied from the delete command once, then applied to every OpenContainerContext,
        /// including those created by retries.
        /// </summary>
        readonly bool _deleteFile;

        public static void NewCreatorProcess()
        {
            NewCreatorProcess(string.Empty);
        }

        /// <summary>
        /// Starts a separate instance of this executable. The file name is wrapped in quotes so a
        /// path with spaces arrives as one argument.
        /// </summary>
        public static void NewCreatorProcess(string filename)
        {
            CommonToolBox.StartProcess(Application.ExecutablePath, string.Format("\"{0}\"", filename));
        }

        /// <summary>
        /// Exactly one branch runs, in this priority: file list, compose, a named file, then an
        /// empty creator. For example, when both filelist and compose are given, only the file list
        /// is opened.
        /// </summary>
        public SdxCreatorApplicationContext(CommandLineParser cmdLine)
        {
            if (cmdLine == null)
                throw new ArgumentNullException("cmdLine");

            // Do we have a system tray?
            CheckTrayIsRunning();
            _deleteFile = cmdLine.DeleteFile;

            if (cmdLine.FileList)
            {
                OpenFromFileList(cmdLine.Files);
                return;
            }
            else if (cmdLine.Compose)
            {
                OpenComposeForm();
                return;
            }
            else if (!string.IsNullOrEmpty(cmdLine.Default))
            {
                OpenFile(cmdLine.Default);
                return;
            }
            else
            {
                OpenCreatorForm();
                return;
            }
        }

        /// <summary>
        /// This second check runs after Main's start attempt and pause. Its exception surfaces
        /// through Main's ApplicationStartupException dialog.
        /// </summary>
        static void CheckTrayIsRunning()
        {
            if (!SystemTrayMonitor.TrayRunning)
            {
                throw new ApplicationStartupException("The Switch system tray is not running");
            }
        }

        /// <summary>
        /// Open an sdx file of known type
        /// </summary>
        /// <param name="fileName"></param>
        private void OpenFile(string fileName)
        {
            // The extension test ignores letter case. A package opens in the viewer, a project
            // file is loaded into the creator, and any other name opens an empty project with the
            // path ignored.
            if (fileName.EndsWith(Resources.PackageFileExtension, StringComparison.OrdinalIgnoreCase))
            {
                OpenContainer(fileName);
            }
            else if (fileName.EndsWith(Resources.ProjectFileExension, StringComparison.OrdinalIgnoreCase))
            {
                OpenCreatorForm(fileName);
            }
            else
            {
                OpenCreatorForm();
            }
        }

        /// <summary>
        /// Override for closing, use this to delete the sdx file if it is to be deleted by the application manager.
        /// </summary>
        protected override void OnMainFormClosed(object sender, EventArgs e)
        {
            // Do we need to delete the sdx file that opened this application?
            if (_openCtx != null && _openCtx.ShouldDelete)
            {
                try
                {
                    // Checking existence first means a file that is already gone needs no delete
                    // and raises nothing.
                    if (File.Exists(_openCtx.Path))
                    {
                        File.Delete(_openCtx.Path);
                    }
                }
                catch (Exception ex)
                {
                    // Only these severe runtime exceptions are rethrown. Any other delete failure,
                    // such as a locked file or missing permission, is traced and closing
                    // continues.
                    if (ex is OutOfMemoryException || ex is StackOverflowException || ex is ThreadAbortException)
                    {
                        throw;
                    }

                    Trace.WriteLine("[SDXApplicationContext::OnMainFormClosed Failed to delete container file");
                    Trace.Write(ex.ToString());
                }
            }

            // Handle the form closing as usual, so it can clean up and such.
            base.OnMainFormClosed(sender, e);
        }

        /// <summary>
        /// Open an sdx container form
        /// </summary>
        /// <param name="containerPath"></param>
        private void OpenContainer(string containerPath)
        {
            MountRequest request;

            try
            {
                // Reading the mount request can fail on IO. Wrapping it lets a failure during
                // construction reach Main's startup dialog with the IO message.
                request = ProjectFactory.GetMountRequest(containerPath);
            }
            catch (IOException ioEx)
            {
                throw new ApplicationStartupException(ioEx.Message, ioEx);
            }
            // A fresh context is built on every call, carrying the delete flag from the command
            // line.
            _openCtx = new OpenContainerContext(containerPath, request) { ShouldDelete = _deleteFile };

            // The outcome comes back through the Completed event, handled by
            // OpenContainerWorkerComplete, and not from this call.
            var worker = new OpenContainerProgressWorker();
            worker.Completed += OpenContainerWorkerComplete;
            worker.OpenContainer(_openCtx, null);
        }

        /// <summary>
        /// Called when the open container background worker has completed
        /// </summary>
        private void OpenContainerWorkerComplete(object sender, RunWorkerCompletedEventArgs e)
        {
            // Ending the thread with no main form set stops the message loop, so the application
            // exits.
            if (e.Cancelled)
            {
                ExitThread();
                return;
            }

            // Errors are matched in this order, and the first matching type decides. Any type not
            // listed falls through to the generic handler and the application ends.
            if (e.Error != null)
            {
                Trace.Write("[PackageOpening] Failed to open container");
                Trace.Write(e.Error.ToString());

                // Access to the file is denied
               
                // File is not accessable
                if (e.Error is AccessDeniedException)
                {
                    // Handle access denial, for DLP triggered denial we will get the response
                    var result = new AccessDeniedExceptionHandler(_openCtx.Request, (e.Error as AccessDeniedException)).Handle();

                    // Try mounting again
                    if (result == ExceptionHandlerResult.Retry)
                    {
                        // A retry re-reads the mount request and starts a new worker. This can
                        // repeat as long as the handler keeps returning Retry.
                        OpenContainer(_openCtx.Path);
                    }
                    else
                    {
                        this.ExitThread();
                    }
                    return;
                }

                // File is not accessible (from client access service)
                if (e.Error is Common.AccessPackageException)
                {
                    // Handle access denial, for DLP triggered denial we will get the response
                    var result = new AccessPackageExceptionHandler(_openCtx.Request, TrayServiceFactory.CreateService().Session, (e.Error as AccessPackageException)).Handle();

                    // Try mounting again
                    if (result == ExceptionHandlerResult.Retry)
                    {
                        OpenContainer(_openCtx.Path);
                    }
                    else
                    {
                        this.ExitThread();
                    }
                    return;
                }

                // Envelope failed to open (provision)
                if (e.Error is OpenEnvelopeException)
                {
                    new OpenEnvelopeExceptionHandler(e.Error as OpenEnvelopeException).Handle();
                    this.ExitThread();
                    return;
                }

                // Container open failed
                else if (e.Error is ContainerOpenException)
                {
                    new ContainerOpenExceptionHandler(e.Error as ContainerOpenException).Handle();
                    this.ExitThread();
                    return;
                }

                // Container could not be open
                else if (e.Error is ContainerCorruptedException)
                {
                    var result = new ContainerCorruptedExceptionHandler(e.Error as ContainerCorruptedException).Handle();

                    // Only a Continue result keeps the message loop running; every other result
                    // ends it.
                    if (result != ExceptionHandlerResult.Continue)
                    {
                        this.ExitThread();
                    }
                    return;
                }

                // User cancelled
                else if (e.Error is OperationCanceledException)
                {
                    this.ExitThread();
                    return;
                }

                // Generic fail
                (new GenericExceptionHandler(e.Error)).Handle();
                this.ExitThread();
            }
            else
            {
                // Show opened container
                if (e.Result != null)
                {
                    // A Form result is adopted as the main form, so closing it ends the message
                    // loop.
                    if (e.Result is Form)
                    {
                        MainForm = e.Result as Form;
                        return;
                    }
                    var opener = e.Result as ContainerOpener;

                    var viewer = new SDXViewer();

                    // The viewer becomes the main form only when the result is a ContainerOpener
                    // and SetContainer accepts its reader and media info. Otherwise the
                    // application ends.
                    if (opener != null && viewer.SetContainer(opener.Reader, opener.MediaAccessInfo))
                    {
                        MainForm = viewer;
                        MainForm.Show();
                    }
                    else
                    {
                        ExitThread();
                    }
                }
                else
                {
                    // A completed run with no result also ends the application.
                    ExitThread();
                }
            }
        }

        private void OpenFromFileList(IEnumerable<string> fileList)
        {
            // The project is built before any sign-in check. When nobody is signed in yet, it is
            // created without user info, and OpenCreatorForm then asks for sign-in before showing
            // it.
            var project = CreateProject(fileList);
            OpenCreatorForm(project);
        }

        private static void SignInUser(Action<object> postAction, string message)
        {
            // The login form is shown modelessly and never becomes MainForm; postAction is what
            // sets the next main form, and closing it without signing in ends the message loop.
            var login = new LoginForm();
            login.StartPosition = FormStartPosition.CenterScreen;
            // This also fires after the successful close in the completion handler. Because the
            // session is signed in by then, the loop keeps running for the form that postAction
            // opens.
            login.FormClosed += (o, a) => { if (!TrayServiceFactory.CreateService().Session.IsUserSignedIn()) Application.ExitThread(); };

            login.DoLogin += (o, a) =>
            {
                login.ShowProgress();
                var work = new BackgroundWorker();
                // The password is copied and converted on the UI thread before the worker starts,
                // so the background work only receives the resulting array.
                var pw = a.Password.Copy().Protect(SecretProtection.SdxDataProtectionScratch).DataToArray();

                work.DoWork += (o1, a1) =>
                {
                    // SignIn runs on the worker thread and creates its own tray service there.
                    TrayServiceFactory.CreateService().Session.SignIn(a.UserId, pw);
                };

                work.RunWorkerCompleted += (o2, a2) =>
                {
                    if (a2.Error == null)
                    {
                        // The login form closes before postAction runs. postAction re-enters
                        // OpenComposeForm or OpenCreatorForm, which now find the user signed in.
                        login.Close(); // all is good
                        postAction(null);
                    }
                    else
                    {
                        // An authentication failure shows the server's message; any other error
                        // shows fixed text. Either way, the login form stays open for another
                        // attempt.
                        if (a2.Error is System.Security.Authentication.AuthenticationException)
                        {
                            login.ShowDetails(a2.Error.Message, true);
                        }
                        else
                        {
                            login.ShowDetails("Internal Error", false);
                        }
                    }
                };

                work.RunWorkerAsync();
            };

            login.Show();

            // The caller's reason for signing in is shown as the initial detail text.
            if (!string.IsNullOrEmpty(message))
            {
                login.ShowDetails(message, false);
            }
        }

        /// <summary>
        /// Create a project from a collection of file paths on disk
        /// </summary>
        /// <param name="files"></param>
        /// <returns></returns>
        private static Project.SDXProject CreateProject(IEnumerable<string> files)
        {
            // User info is attached only for a signed-in session; otherwise GetNewProject receives
            // null.
            UserAccountInfo userInfo = null;
            var tray = TrayServiceFactory.CreateService();

            if (tray.Session.IsUserSignedIn())
            {
                userInfo = tray.Session.GetUserAccountInfo();
            }

            var project = ProjectFactory.GetNewProject(userInfo);
            var conflictResolver = new FileConflictResolver();

            // Paths that are neither an existing file nor an existing directory are skipped
            // without notice. An empty list gives an empty project.
            foreach (var file in files)
            {
                if (File.Exists(file))
                {
                    project.AddFile(null, file, conflictResolver);
                }
                else if (System.IO.Directory.Exists(file))
                {
                    project.AddFolders(null, new string[] { file }, 
                        true, true, null, conflictResolver);
                }
            }

            return project;
        }

        private void OpenCreatorForm()
        {
            // When nobody is signed in, the project is created without user info. The overload
            // that takes a project then asks for sign-in before showing it.
            UserAccountInfo user = null;
            var tray = TrayServiceFactory.CreateService();
            if (tray.Session.IsUserSignedIn())
            {
                user = tray.UserAccountInfo;
            }
            OpenCreatorForm(ProjectFactory.GetNewProject(user));
        }

        void OpenComposeForm()
        {
            var tray = TrayServiceFactory.CreateService();
            if (tray.Session.IsUserSignedIn())
            {
                // Initialize the web reply url
                string replyUrl = null;
                try
                {
                    // A failure here shows a dialog and ends the loop. replyUrl then stays null,
                    // so the check below opens nothing.
                    replyUrl = tray.ServiceConnection.GetWebReplyUrl();
                }
                catch (Exception ex)
                {
                    ObrabexTasks.ShowTaskMessage(TaskDialogIcon.UserNotification, "Compose Failed", ex.Message, null, TaskDialogCommonButtons.Close, null, null, false, true);
                    Application.ExitThread();
                }
                
                // When fetching the reply URL fails, replyUrl stays null, no compose form opens
                // and the application ends.
                if (replyUrl != null)
                {
                    MainForm = new SDXCompose(replyUrl) { Mode = ComposeFormMode.Compose };
                    MainForm.Show();
                }
            }
            else
            {
                // After sign-in, postAction calls this method again, so the sign-in check and the
                // reply URL fetch both run a second time.
                SignInUser(o => OpenComposeForm(), "To continue you need to sign in to Obrabex Switch");
            }
        }

        /// <summary>
        /// Unlike the project overload, this path does not check sign-in. Any failure while loading
        /// or showing is reported with the project path through Main's startup dialog.
        /// </summary>
        private void OpenCreatorForm(string projectFile)
        {
            try
            {
                var project = ProjectFactory.GetProjectFromDisk(projectFile);
                var creator = new SDXCreator();
                MainForm = creator;
                creator.SetProject(project);
                MainForm.Show();
            }
            catch (Exception ex)
            {
                throw new ApplicationStartupException("Error loading project file " + projectFile, ex);
            }
        }

        private void OpenCreatorForm(Project.SDXProject project)
        {
            var tray = TrayServiceFactory.CreateService();
            if (tray.Session.IsUserSignedIn())
            {
                var creator = new SDXCreator();
                creator.SetProject(project);
                MainForm = creator;
                MainForm.Show();
            }
            else
            {
                // The lambda keeps the same project object, so the one built before sign-in is the
                // one shown afterwards.
                SignInUser(o => OpenCreatorForm(project), "To continue you need to sign in to Obrabex Switch");
            }
        }

    }

    /// <summary>
    /// Main catches this type separately and shows its message directly to the user. The
    /// parameterless constructor uses the fixed message "Internal error".
    /// </summary>
    internal class ApplicationStartupException : ApplicationException
    {
        public ApplicationStartupException()
            : this("Internal error", null)
        {
        }

        public ApplicationStartupException(string message)
            : this(message, null)
        {

        }

        public ApplicationStartupException(string message, Exception ex)
            : base(message, ex)
        { }
    }

}
