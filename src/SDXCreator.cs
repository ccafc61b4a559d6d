/*
 * Shows a project as a tree of its files and folders, with its owner in the status bar. The
 * constructor builds the toolbar, tree and status strip, and SetProject fills them from an
 * SDXProject, replacing whatever an earlier call showed. The window's size and place are restored
 * and saved under the "Creator" settings.
 */
using Obrabex.Sdx.Creator.Properties;
using Obrabex.Sdx.Project;
using System.Collections.Generic;
using System.Windows.Forms;

namespace Obrabex.Sdx.Creator
{
    /// <summary>
    /// The creator window: the project's files and folders, and its owner
    /// </summary>
    class SDXCreator : Form
    {
        readonly TreeView _tree = new TreeView { Dock = DockStyle.Fill };
        readonly ToolStripStatusLabel _owner = new ToolStripStatusLabel();

        public SDXCreator()
        {
            var tools = new ToolStrip();
            tools.Items.Add("New", null, (o, e) => SdxCreatorApplicationContext.NewCreatorProcess());
            var status = new StatusStrip();
            status.Items.Add(_owner);
            // The Fill tree is added before the two strips, so it is docked last and takes only
            // the space they leave.
            Controls.Add(_tree);
            Controls.Add(tools);
            Controls.Add(status);
            Settings.Default.KeepPlacement(this, "Creator");
        }

        public void SetProject(SDXProject project)
        {
            Text = string.Format(Settings.Default.CreatorWindowPrefix, project.Name);
            // A project with no Owner shows "nobody signed in" instead of a user id.
            _owner.Text = "Owner: " + (project.Owner == null ? "nobody signed in" : project.Owner.UserId);
            _tree.Nodes.Clear();
            AddNodes(_tree.Nodes, project.Nodes);
            _tree.ExpandAll();
        }

        static void AddNodes(TreeNodeCollection treeNodes, IEnumerable<IFileNode> nodes)
        {
            foreach (var node in nodes)
            {
                // The node's Path becomes the tree node's key and its Name the shown text, so a
                // lookup by key finds the file's path. The recursion follows each child list down
                // to its end.
                AddNodes(treeNodes.Add(node.Path, node.Name).Nodes, node.Nodes);
            }
        }
    }
}
