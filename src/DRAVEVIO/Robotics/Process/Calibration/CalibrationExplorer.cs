using System.Windows.Forms;

namespace DRAVEVIO.Robotics.Process.Calibration
{
    /// <summary>
    /// The single calibration tool window: a tree of the calibration collection, its calibrations,
    /// their points and work objects. A right click shows the node's popup; a calibration is
    /// renamed by editing its label.
    /// </summary>
    public class CalibrationExplorer : UserControl
    {
        private static CalibrationExplorer _instance;
        private TreeView _treeView;

        public static CalibrationExplorer Instance
        {
            get
            {
                if (_instance == null || _instance.IsDisposed)
                {
                    _instance = new CalibrationExplorer();
                }
                return _instance;
            }
        }

        public CCCalibrationCollection CalibrationCollection { get; set; }

        public TreeView TreeView { get { return _treeView; } }

        private CalibrationExplorer()
        {
            _treeView = new TreeView();
            _treeView.Dock = DockStyle.Fill;
            _treeView.HideSelection = false;
            _treeView.MouseUp += _treeView_MouseUp;
            _treeView.AfterLabelEdit += _treeView_AfterLabelEdit;
            this.Controls.Add(_treeView);
        }

        /// <summary>
        /// Lets the next BeginEdit on a node edit its label.
        /// </summary>
        public void LabelEdit()
        {
            _treeView.LabelEdit = true;
        }

        /// <summary>
        /// Rebuilds the tree from the collection and expands it.
        /// </summary>
        public void UpdateTreeView()
        {
            _treeView.BeginUpdate();
            _treeView.Nodes.Clear();
            if (CalibrationCollection != null)
            {
                TreeNodeCalibrationCollection root = new TreeNodeCalibrationCollection(CalibrationCollection);
                foreach (CCCalibration calibration in CalibrationCollection)
                {
                    root.Nodes.Add(TreeNodeCalibration.Create(calibration));
                }
                _treeView.Nodes.Add(root);
                root.ExpandAll();
            }
            _treeView.EndUpdate();
        }

        private void _treeView_MouseUp(object sender, MouseEventArgs e)
        {
            if (e.Button != MouseButtons.Right)
                return;
            TreeNodeCalib node = _treeView.GetNodeAt(e.Location) as TreeNodeCalib;
            if (node != null)
            {
                _treeView.SelectedNode = node;
                node.OnPopup(_treeView.PointToScreen(e.Location));
            }
        }

        /// <summary>
        /// A label left unchanged or refused keeps the old name.
        /// </summary>
        private void _treeView_AfterLabelEdit(object sender, NodeLabelEditEventArgs e)
        {
            TreeNodeCalibration node = e.Node as TreeNodeCalibration;
            if (e.Label != null && (node == null || !node.TryRename(e.Label)))
            {
                e.CancelEdit = true;
            }
            _treeView.LabelEdit = false;
        }
    }
}
