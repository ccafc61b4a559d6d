/*
 * Lists the files of an already opened zip package with their sizes. SetContainer takes the
 * archive and fills the list, and the form disposes that archive when it closes. Size and place
 * are kept under the "Viewer" settings.
 */
using Obrabex.Sdx.Creator.Properties;
using System.IO;
using System.IO.Compression;
using System.Windows.Forms;

namespace Obrabex.Sdx.Creator
{
    /// <summary>
    /// The reader window: the files of an open package
    /// </summary>
    class SDXViewer : Form
    {
        readonly ListView _files = new ListView { Dock = DockStyle.Fill, View = View.Details, FullRowSelect = true };
        ZipArchive _reader;

        public SDXViewer()
        {
            _files.Columns.Add("Name", 200);
            _files.Columns.Add("Size", 80, HorizontalAlignment.Right);
            Controls.Add(_files);
            Settings.Default.KeepPlacement(this, "Viewer");
        }

        /// <summary>
        /// Lists the package's files; false when it has none
        /// </summary>
        public bool SetContainer(ZipArchive reader, FileInfo mediaAccessInfo)
        {
            _reader = reader;
            // The second slot reads "Read-only" only for a read-only file and is empty otherwise.
            Text = string.Format(Settings.Default.ViewerWindowPrefix, mediaAccessInfo.Name, mediaAccessInfo.IsReadOnly ? "Read-only" : string.Empty);
            foreach (var entry in reader.Entries)
            {
                // Folder entries, whose full name ends in a slash, have an empty Name and are left
                // out.
                if (entry.Name.Length > 0)
                {
                    // N0 groups the digits by the current culture, e.g. 12345 bytes becomes
                    // "12,345" under en-US.
                    _files.Items.Add(new ListViewItem(new string[] { entry.FullName, entry.Length.ToString("N0") }));
                }
            }
            // A package holding only folder entries, or nothing, gives false.
            return _files.Items.Count > 0;
        }

        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            // The viewer owns the archive it was given, so SetContainer must have run before the
            // form closes.
            _reader.Dispose();
            base.OnFormClosed(e);
        }
    }
}
