/*
 * Shows a tree whose roots are the NVRs, when Server is an ICMS and showDevice is set, and the
 * user's views, when showGroup is set. Each root has its devices as children, and each node's Tag
 * holds the object it stands for. Double-clicks raise the typed event that matches the Tag. A left
 * press on a device or view followed by a move past the system drag size raises OnDragStart with
 * that Tag. Initialize must run before Activate or ReloadTreePanel, since both use the tree it
 * creates. This control only positions and hides DragDropProxy.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Interface;

namespace DeviceTree
{
    /// <summary>A tree of the server's NVRs and cameras and/or the user's views; cameras and views can be dragged.</summary>
    public class DeviceTree : UserControl, IDrag, IDrop
    {
        public event EventHandler<EventArgs<object>> OnDragStart;
        public event EventHandler<EventArgs<INVR>> OnNVRDoubleClick;
        public event EventHandler<EventArgs<IDevice>> OnDeviceDoubleClick;
        public event EventHandler<EventArgs<IDeviceGroup>> OnGroupDoubleClick;

        /// <summary>
        /// Read on every reload, so changing either one takes effect at the next ReloadTreePanel.
        /// </summary>
        public bool showGroup = true;
        public bool showDevice = true;
        public Panel titlePanel;
        private TreeView _treeView;
        private Label _dragLabel;
        /// <summary>
        /// Set only by a left press on a device or view node and cleared when a drag starts or the
        /// button is released, so one press starts at most one drag.
        /// </summary>
        private TreeNode _pressedNode;
        private Point _pressedPoint;

        public IApp App { get; set; }
        public IServer Server { get; set; }
        public Image Icon { get; set; }
        public string SortMode { get; set; }
        public SortOrder SortOrder { get; set; }
        public string TitleName { get; set; }
        public IDeviceGroup View { get; set; }
        public Panel DragDropProxy { get; private set; }

        /// <summary>
        /// TitleName is copied into the label once here, so it must be set before this call; later
        /// changes do not update the title.
        /// </summary>
        public void Initialize()
        {
            _treeView = new TreeView { Dock = DockStyle.Fill };
            _treeView.NodeMouseDoubleClick += TreeViewNodeMouseDoubleClick;
            _treeView.MouseDown += TreeViewMouseDown;
            _treeView.MouseMove += TreeViewMouseMove;
            _treeView.MouseUp += TreeViewMouseUp;
            titlePanel = new Panel { Dock = DockStyle.Top };
            titlePanel.Controls.Add(new Label { Text = TitleName, Dock = DockStyle.Fill });
            // The tree is added first so that the title docks at the top and the tree fills the rest.
            Controls.Add(_treeView);
            Controls.Add(titlePanel);

            _dragLabel = new Label { Dock = DockStyle.Fill };
            // The proxy is not added to this control's Controls; DragMove expects it to sit on the
            // form.
            DragDropProxy = new Panel { Size = new Size(150, 20), Visible = false, BorderStyle = BorderStyle.FixedSingle };
            DragDropProxy.Controls.Add(_dragLabel);
        }

        public void Activate()
        {
            ReloadTreePanel(this, EventArgs.Empty);
        }

        /// <summary>
        /// Has the EventHandler shape so it can be subscribed directly. It clears and rebuilds
        /// everything, NVRs first and then views in ascending Id order; for example, views with Ids
        /// 3 and 1 appear as 1 then 3. With showGroup set, Server and its current user must be
        /// available.
        /// </summary>
        public void ReloadTreePanel(object sender, EventArgs e)
        {
            _treeView.Nodes.Clear();
            // A server that is not an ICMS yields null here, so no NVR roots appear even when
            // showDevice is set.
            var cms = Server as ICMS;
            if (showDevice && cms != null)
            {
                foreach (var nvr in cms.NVRs) AddNode(nvr.Name, nvr, nvr.Devices);
            }
            if (showGroup)
            {
                foreach (var group in Server.User.Current.DeviceGroups.Values.OrderBy(group => group.Id))
                    AddNode(group.Name, group, group.Items);
            }
            _treeView.ExpandAll();
        }

        /// <summary>
        /// Roots carry an NVR or a view in their Tag and children carry a device; the double-click
        /// and drag handlers decide everything from that Tag.
        /// </summary>
        private void AddNode(string text, object tag, List<IDevice> devices)
        {
            var node = _treeView.Nodes.Add(text);
            node.Tag = tag;
            foreach (var device in devices) node.Nodes.Add(new TreeNode(device.Name) { Tag = device });
        }

        /// <summary>
        /// The three checks are independent, not else-if, so a Tag implementing more than one of
        /// these interfaces raises each matching event.
        /// </summary>
        private void TreeViewNodeMouseDoubleClick(object sender, TreeNodeMouseClickEventArgs e)
        {
            var tag = e.Node.Tag;
            if (tag is INVR && OnNVRDoubleClick != null) OnNVRDoubleClick(this, new EventArgs<INVR>((INVR) tag));
            if (tag is IDeviceGroup && OnGroupDoubleClick != null)
                OnGroupDoubleClick(this, new EventArgs<IDeviceGroup>((IDeviceGroup) tag));
            if (tag is IDevice && OnDeviceDoubleClick != null)
                OnDeviceDoubleClick(this, new EventArgs<IDevice>((IDevice) tag));
        }

        private void TreeViewMouseDown(object sender, MouseEventArgs e)
        {
            if (e.Button != MouseButtons.Left) return;
            var node = _treeView.GetNodeAt(e.Location);
            // Pressing an NVR node or empty space stores null, so neither can start a drag.
            _pressedNode = node != null && (node.Tag is IDevice || node.Tag is IDeviceGroup) ? node : null;
            _pressedPoint = e.Location;
        }

        // Mono's TreeView raises no ItemDrag, so the drag starts once the pressed pointer has moved far enough.
        private void TreeViewMouseMove(object sender, MouseEventArgs e)
        {
            if (_pressedNode == null || e.Button != MouseButtons.Left) return;
            var dragSize = SystemInformation.DragSize;
            // The drag waits until the pointer leaves the drag rectangle on either axis. With
            // DragSize 4x4, a move of (3, 4) waits, while (5, 0) starts the drag.
            if (Math.Abs(e.X - _pressedPoint.X) <= dragSize.Width && Math.Abs(e.Y - _pressedPoint.Y) <= dragSize.Height) return;
            var node = _pressedNode;
            // Cleared before the event is raised, so further moves while the button is held do not
            // raise OnDragStart again.
            _pressedNode = null;
            _dragLabel.Text = node.Text;
            if (OnDragStart != null) OnDragStart(this, new EventArgs<object>(node.Tag));
        }

        private void TreeViewMouseUp(object sender, MouseEventArgs e)
        {
            _pressedNode = null;
        }

        /// <summary>Moves the proxy next to the pointer; e is in the client coordinates of the proxy's parent (the form).</summary>
        public void DragMove(MouseEventArgs e)
        {
            // For example, a pointer at (100, 50) puts the proxy's corner at (110, 60).
            DragDropProxy.Location = new Point(e.X + 10, e.Y + 10);
        }

        public void DragStop(Point point, EventArgs<object> e)
        {
            // Whatever was dropped and wherever, this control only hides the proxy.
            DragDropProxy.Visible = false;
        }
    }
}
