/*
 * Opens a package file as a zip archive on a BackgroundWorker thread while a marquee progress
 * window stays on screen, then closes the window and raises Completed. On success the worker's
 * Result is a ContainerOpener. Otherwise the exception thrown by Open, already mapped to one of
 * the package exception types, arrives in the event arguments' Error.
 */
using Obrabex.Sdx.ClientServer.CommonData;
using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.IO.Compression;
using System.Windows.Forms;

namespace Obrabex.Sdx.Container
{
    /// <summary>
    /// Opens a package in the background behind a small progress window
    /// </summary>
    public class OpenContainerProgressWorker
    {
        public event RunWorkerCompletedEventHandler Completed;

        public void OpenContainer(OpenContainerContext context, IWin32Window owner)
        {
            var progress = new Form
            {
                Text = "Opening " + context.Request.Name,
                ClientSize = new Size(300, 30),
                FormBorderStyle = FormBorderStyle.FixedDialog,
                ControlBox = false,
                StartPosition = FormStartPosition.CenterScreen
            };
            progress.Controls.Add(new ProgressBar { Style = ProgressBarStyle.Marquee, Dock = DockStyle.Fill });

            var worker = new BackgroundWorker();
            worker.DoWork += (o, e) => e.Result = Open(context);
            worker.RunWorkerCompleted += (o, e) =>
            {
                progress.Close();
                // This runs after progress.Close, so the progress window is gone by the time
                // handlers see the Result or the Error.
                Completed(this, e);
            };
            progress.Show(owner);
            worker.RunWorkerAsync();
        }

        static ContainerOpener Open(OpenContainerContext context)
        {
            var name = context.Request.Name;
            try
            {
                // The archive is left open inside the ContainerOpener for the caller to read
                // entries from.
                return new ContainerOpener(ZipFile.OpenRead(context.Path), new FileInfo(context.Path));
            }
            catch (UnauthorizedAccessException ex)
            {
                throw new AccessDeniedException("Access to the package " + name + " is denied", ex);
            }
            catch (InvalidDataException ex)
            {
                throw new ContainerCorruptedException("The package " + name + " is corrupted", ex);
            }
            catch (IOException ex)
            {
                // This clause comes after the other two, so a missing or locked file, such as one
                // raising FileNotFoundException, ends up here as ContainerOpenException.
                throw new ContainerOpenException("The package " + name + " could not be opened", ex);
            }
        }
    }
}
