/*
 * Tree nodes for a calibration explorer. A shared base class gives each node its name and its own
 * right-click popup menu, and two subclasses fill that menu and tie the node to a model object. A
 * point node opens a point editor tool window. A calibration node offers Rename and Delete and
 * keeps the calibration collection in step with the tree. TreeNodeCalibration.Create builds a
 * calibration's subtree: five point nodes first, then one node per work object.
 */
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Printing;
using System.Windows.Forms;
using DRAVEVIO.Robotics.Process.UIControls;
using DRAVEVIO.Robotics.RobotStudio.Environment;
using DRAVEVIO.Robotics.RobotStudio.Stations;
using DRAVEVIO.Robotics.Math;
using DRAVEVIO.Robotics.Process.Machining;

namespace DRAVEVIO.Robotics.Process.Calibration
{
    public class TreeNodeCalib : TreeNode
    {
        #region protected members
        /// <summary>
        /// Each node owns its own popup, which the constructor creates, so subclasses can add
        /// buttons to it from their own constructors.
        /// </summary>
        protected CommandBarPopup m_popup;
        #endregion
       
        #region constructor
        /// <summary>
        /// Constructor
        /// </summary>
        public TreeNodeCalib(string name)
        {
            this.Name = name;
            this.Text = name;

            //Creates a new popup menu and sets its properties.
            m_popup = new CommandBarPopup(this.Name, this.Name);
            m_popup.Enabled = CommandBarPopupEnableMode.Enabled;
            m_popup.HelpText = "Help Text";
        }
        #endregion

        #region public methods
        public virtual void OnPopup(System.Drawing.Point pt)
        {
            // A node whose subclass added no buttons opens no menu at all, not an empty one.
            if (m_popup != null && m_popup.Controls.Count > 0)
                m_popup.Show(pt.X, pt.Y);
        }
        #endregion
        #region protected methods
        /// <summary>
        /// One image is used for both the small and large icon, and the command handler is wired
        /// before the button is added. The button is returned so a caller can adjust it further.
        /// </summary>
        protected CommandBarButton AddPopupButton(string buttonId, string buttonCaption, Image buttonImg, ExecuteCommandEventHandler cb)
        {
            CommandBarButton btn = new CommandBarButton(buttonId, buttonCaption);
            btn.Image = buttonImg;
            btn.LargeImage = buttonImg;
            btn.DefaultEnabled = true;
            btn.ExecuteCommand += cb;
            m_popup.Controls.Add(btn);
            return btn;
        }
        #endregion
    }
    #region TreeNodeCalibPoint
    public class TreeNodeCalibPoint : TreeNodeCalib
    {
        #region public properties
        public CCCalibPoint CalibPoint { get; set; }
        #endregion

        #region constructor
        /// <summary>
        /// The base constructor reads point.Name, so point must not be null.
        /// </summary>
        public TreeNodeCalibPoint(CCCalibPoint point) : base(point.Name)
        {
            // Points use image 2 and calibrations use image 1 of the tree's image list, and the
            // selected image is kept the same.
            this.ImageIndex = 2;
            this.SelectedImageIndex = this.ImageIndex;
            CalibPoint = point;
            AddPopupButton("CalibrationEditPoint", "Properties", null, ShowEditor);
        }
        #endregion

        #region private methods
        private void ShowEditor(object sender, ExecuteCommandEventArgs e)
        {

            // An existing editor window is reused and retargeted to this node rather than opening
            // a second one, then made visible and brought to the front.
            ToolWindow tw = ToolWindowManager.SearchToolWindow("CalibrationPointEditor");
            if (tw != null)
            {
                CalibrationPointEditor ctrl = tw.Control as CalibrationPointEditor;
                ctrl.UpdateCtrl(this);
                tw.Visible = true;
                tw.ActiveTab = true;
                return;
            }
            string title = "CalibPoint";
            // When no editor window exists yet, a new one bound to this node is docked on the left
            // under the add-in's id.
            ToolWindowManager.Add(
                "CalibrationPointEditor",
                title,
                new CalibrationPointEditor(this),
                DockStyle.Left,
                CCCalibrationCollection.AddInId);
        }

        #endregion

        #region public methods
        public static TreeNodeCalibPoint Create(CCCalibPoint point)
        {
            return new TreeNodeCalibPoint(point);
        }
        #endregion
    }
    #endregion

    #region TreeNodeCalibration
    public class TreeNodeCalibration : TreeNodeCalib
    {
        #region private members
        /// <summary>
        /// Set once in the constructor and exposed read-only, so the node always refers to the same
        /// calibration.
        /// </summary>
        CCCalibration _calibration;
        #endregion

        #region public properties
        public CCCalibration Calibration
        {
            get
            {
                return _calibration;
            }
        }
        #endregion

        #region constructor
        public TreeNodeCalibration(CCCalibration calibration) : base(calibration.Name)
        {
            this.ImageIndex = 1;
            this.SelectedImageIndex = this.ImageIndex;
            _calibration = calibration;

            AddPopupButton("CalibrationRenameCalibration", "Rename", null, renameButton_ExecuteCommand);
            AddPopupButton("CalibrationDeleteCalibration", "Delete", null, deleteButton_ExecuteCommand);

        }
        #endregion
        #region private methods
        private void renameButton_ExecuteCommand(object sender, ExecuteCommandEventArgs e)
        {
            // A WinForms TreeView throws on BeginEdit while its LabelEdit property is false, and
            // the explorer's LabelEdit call comes first.
            CalibrationExplorer.Instance.LabelEdit();
            this.BeginEdit();
        }
        private void deleteButton_ExecuteCommand(object sender, ExecuteCommandEventArgs e)
        {
            // The parent must be the collection node. The calibration is removed from the model
            // and then the node from the tree, so both stay in step.
            TreeNodeCalibrationCollection calibCollectNode = this.Parent as TreeNodeCalibrationCollection;
            calibCollectNode.CalibrationCollection.Remove(_calibration);
            this.Remove();
        }
        #endregion
        #region public methods
        /// <summary>
        /// The calibration is taken out of the collection for the name check, so its current name
        /// does not count as a conflict, and put back at its place whether or not the name is taken.
        /// </summary>
        public bool TryRename(string name)
        {
            TreeNodeCalibrationCollection calibCollectNode = Parent as TreeNodeCalibrationCollection;

            // The position is captured before Remove so that Insert restores the calibration at
            // the same place, e.g. index 2 stays index 2, keeping the collection order unchanged.
            int index = calibCollectNode.CalibrationCollection.IndexOf(_calibration);
            calibCollectNode.CalibrationCollection.Remove(_calibration);
            bool valid = calibCollectNode.CalibrationCollection.IsValidRapidName(name);
            calibCollectNode.CalibrationCollection.Insert(index, _calibration);
            // On success the node text and the model name change together; on failure neither
            // changes.
            if (valid)
            {
                this.Text = name;
                _calibration.Name = name;
                return true;
            }
            else
                return false;
        }
        /// <summary>
        /// Create a calibration tree node
        /// </summary>
        public static TreeNodeCalibration Create(CCCalibration calibration)
        {
            TreeNodeCalibration calibrationNode = new TreeNodeCalibration(calibration);
            // Exactly five point nodes are added, so CalibPoints must hold at least five entries;
            // the create editor fills indices 0 to 4 from its five position controls.
            for (int i = 0; i < 5; ++i)
            {
                calibrationNode.Nodes.Add(TreeNodeCalibPoint.Create(calibration.CalibPoints[i]));
            }
            // A null WorkObjects list gives a node with only its five point children.
            if(calibration.WorkObjects != null)
            {
                foreach (RsWorkObject wobj in calibration.WorkObjects)
                {
                    TreeNodeCalibWobj node = new TreeNodeCalibWobj(wobj);
                    calibrationNode.Nodes.Add(node);
                }
            }

            return calibrationNode;
        }
        #endregion
    }
    #endregion
}
