/*
 * Wraps CAM model objects (groups, operations, tools, workobjects) as nodes of the geometry, tool
 * and program tree views, and derives their display columns from the model: ID, target count and
 * solved-target percentage. Status flows from the object's CAMStatus through SetStatus and
 * SetImageIndex into ImageIndex, whose setter loads the matching Icon from CAMTreeView.ImageList.
 * Context menus are built on demand: OnPopup stores and clears the popup, then calls the virtual
 * CreatePopup, where subclasses add items with AddPopupButton and AddPopupSeparator. Copy, paste
 * and delete share the ONT.Instance.CopiedObjs list and the three views; an operation appears as a
 * separate node in each view, so paste and delete touch all three, and both record a change in
 * MainClass.UndoContext.
 */
using Aga.Controls.Tree;

using DRAVEVIO.Robotics.Process;
using DRAVEVIO.Robotics.Process.App;
using DRAVEVIO.Robotics.Process.Machining;

using DRAVEVIO.Robotics.MachiningApplication;


using DRAVEVIO.Robotics.RobotStudio;
using DRAVEVIO.Robotics.RobotStudio.Environment;
using DRAVEVIO.Robotics.RobotStudio.Stations;

using System;
using System.Collections.Generic;
using System.Linq;
using System.Drawing;
using System.Windows.Forms;

namespace DRAVEVIO.Robotics.MachiningPlus
{
    public abstract class NodeCAM : Node
    {
        /// <summary>
        /// Set by OnPopup and used by AddPopupButton, AddPopupSeparator and EnableNode; it stays
        /// null until OnPopup receives a popup, so the add helpers are only usable from CreatePopup
        /// during OnPopup.
        /// </summary>
        protected CommandBarPopup m_popup;
        #region Properties
        /// <summary>
        /// Copied onto every popup button's DefaultEnabled by OnPopup and EnableNode; the
        /// constructor sets it to true only when it is given an object.
        /// </summary>
        public bool Enable { get; set; }
        protected string DisplayName { get { return this._object.Name; } }
        public System.Drawing.Image Icon
        {
            get { return this._icon; }
            set { this._icon = value; }
        }

        /// <summary>
        /// Scales the solved fraction to a percentage with two decimals in the current culture,
        /// e.g. 3 solved of 4 targets gives 0.75 and "75.00%"; with no targets Solvability is 0, so
        /// "0.00%".
        /// </summary>
        public string ReachabilityText { get { return (this.Solvability * 100).ToString("f2") + "%"; } }
        public string TargetNumberText { get { return  this.TargetNumber.ToString(); } }
        /// <summary>
        /// Shows "-" whenever ObjectID is negative, which includes every object that is neither a
        /// program group nor an operation.
        /// </summary>
        public string IDText { get { if (this.ObjectID >= 0) return this.ObjectID.ToString(); else return "-"; } }

        /// <summary>
        /// ProgramID for a program group, OperationID for an operation, and -1 for any other
        /// object; the program group test runs first.
        /// </summary>
        protected int ObjectID
        {
            get
            {
                int id = -1;
                if ((this._object) is CAMProgramGroup)
                {
                    id = ((CAMProgramGroup)this._object).ProgramID;
                }
                else if (this._object is CAMOperation)
                {
                    CAMOperation tmpop = ((CAMOperation)this._object);
                    id = tmpop.OperationID;
                }

                return id;
            }
        }

        /// <summary>
        /// For a group, sums CAMPath.Count over every operation GetAllOperations returns, e.g.
        /// paths of 10 and 5 points give 15; an operation gives its own path count and any other
        /// object 0. This counts path entries, while Solvability counts RobotTargets.
        /// </summary>
        protected int TargetNumber
        {
            get
            {
                int count = 0;
                if (this._object is CAMGroup)
                {
                    CAMOperation[] ops = (this._object as CAMGroup).GetAllOperations();
                    foreach (CAMOperation it in ops)
                    {
                        count += it.CAMPath.Count;
                    }
                }
                else if (this._object is CAMOperation)
                {
                    CAMOperation op = (this._object as CAMOperation);
                    count = op.CAMPath.Count;
                }

                return count;
            }
        }
        /// <summary>
        /// Fraction of RobotTargets whose IsSolved is true across the same operations TargetNumber
        /// uses, so the result lies between 0 and 1.
        /// </summary>
        protected double Solvability
        {
            get
            {
                int count = 0;
                int total = 0;

                List<CAMOperation> ops = new List<CAMOperation>();
                if (this._object is CAMGroup)
                {
                    ops.AddRange((this._object as CAMGroup).GetAllOperations());
                }
                else if (this._object is CAMOperation)
                {
                    ops.Add(this._object as CAMOperation);
                }

                foreach (CAMOperation it in ops)
                {
                    List<RobotTarget> robt = (it.RobotTargets);
                    total += robt.Count;
                    // LINQ Count with a predicate, so only solved targets add to count, while
                    // total grows by every target.
                    count += robt.Count(t => t.IsSolved == true);
                }

                // No operations or no targets would give 0/0, so zero targets report 0 instead of
                // NaN.
                if (total > 0)
                {
                    return (double)count / (double)total;
                }
                else
                {
                    return 0;
                }
            }
        }

        public CAMObject Tag { get { return _object; } }
        /// <summary>
        /// Only its null state and length are read here; a non-null array is what lets SetStatus
        /// refresh the image.
        /// </summary>
        public NodeImageIndex[] StatusIcons { get; set; }
        #endregion
        #region Methods
        #region Status
        /// <summary>
        /// The status is always stored, but the image only changes when StatusIcons is set; a
        /// length other than 4 logs a message and the image is still updated.
        /// </summary>
        public void SetStatus(NodeStatus status)
        {
            _status = status;
            if (StatusIcons != null)
            {
                if (StatusIcons.Length != 4)
                {
                    Logger.AddMessage("NodeCAM # StatusIcons Error!");
                }
                SetImageIndex(this._status);
            }
        }

        /// <summary>
        /// Maps each CAMStatus value to the NodeStatus of the same name; a value outside the four
        /// cases falls back to None.
        /// </summary>
        public void SetStatus(CAMStatus camStatus)
        {
            NodeStatus status = NodeStatus.None;
            switch (camStatus)
            {
                case CAMStatus.None:
                    status = NodeStatus.None;
                    break;
                case CAMStatus.Wrong:
                    status = NodeStatus.Wrong;
                    break;
                case CAMStatus.OutOfTime:
                    status = NodeStatus.OutOfTime;
                    break;
                case CAMStatus.Right:
                    status = NodeStatus.Right;
                    break;
            }
            SetStatus(status);
        }
        #endregion
        public virtual void LostFocus()
        {
        }
        #region node operation
        /// <summary>
        /// Create Popup Menu       
        /// </summary>
        protected virtual void CreatePopup()
        {
        }

#region node image
        /// <summary>
        /// Chooses a fixed position in CAMTreeView.ImageList and applies it through the ImageIndex
        /// setter, which also replaces Icon; None and Right both use 7, and a status outside the
        /// four cases leaves the image as it is.
        /// </summary>
        protected virtual void SetImageIndex(NodeStatus status)
        {
            switch (status)
            {
                case NodeStatus.None:
                    this.ImageIndex = 7;
                    break;
                case NodeStatus.Wrong:
                    this.ImageIndex = 8;
                    break;
                case NodeStatus.OutOfTime:
                    this.ImageIndex = 9;
                    break;
                case NodeStatus.Right:
                    this.ImageIndex = 7;
                    break;
            }
        }
#endregion
        /// <summary>
        /// This virtual method will be called when the node has been popup.
        /// </summary>
        /// <param name="popup">The CommandBarPopup will be shown.</param>
        /// <param name="pt">The start point for popup.</param>
        public virtual void OnPopup(CommandBarPopup popup, Point pt)
        {
            // Stored before CreatePopup runs because AddPopupButton and AddPopupSeparator write
            // into m_popup.
            this.m_popup = popup;
            if (m_popup != null)
            {
                // Cleared first so that showing the menu again rebuilds it rather than appending a
                // second set of items.
                m_popup.Controls.Clear();
                CreatePopup();
                // Runs after CreatePopup, so Enable overrides the true that AddPopupButton sets;
                // separators fail the cast and are skipped.
                foreach (CommandBarControl cc in this.m_popup.Controls)
                {
                    CommandBarButton btn = cc as CommandBarButton;
                    if (btn != null)
                    {
                        btn.DefaultEnabled = this.Enable;
                    }
                }
                this.m_popup.Show(pt.X, pt.Y);
            }
        }

        /// <summary>
        /// This virtual method will be called when the node has been double-clicked.
        /// </summary>
        public virtual void OnDoubleClick()
        {
        }

        /// <summary>
        /// This virtual method will be called when the node receives selection event.
        /// </summary>
        public virtual void OnSelect()
        {
        }

        /// <summary>
        /// This virtual method will be called when the node loses selection.
        /// </summary>
        public virtual void OnUnselect()
        {
        }

        /// <summary>
        /// This virtual method will be called when delete this node
        /// </summary>
        public virtual void OnDelete()
        {
            // Deletes the model object first, then detaches the node, then marks the active
            // station as modified; a node without an object is still detached.
            if (this._object != null)
            {
                this._object.Delete();
            }
            this.Remove();
            if (Station.ActiveStation != null)
            {
                Station.ActiveStation.IsDirty = true;
            }
        }

        /// <summary>
        /// Get the object type of the node.
        /// The obtained type is defined in the CAMObject.cs
        /// </summary>
        /// <returns>CAMObjectType type</returns>
        public virtual CAMObjectType GetType()
        {
            // Subclasses override this to report their kind; CanBePasted, CanBeCopy and OnPaste
            // compare these values, and because it shares the name of object.GetType, calls
            // through a NodeCAM reference return this enum.
            return CAMObjectType.Base;
        }

        /// <summary>
        /// This virtual method will be called when copy this node
        /// </summary>
        public virtual void OnCopy()
        {
            // Clearing before adding means the clipboard only ever holds the latest copied node.
            ONT.Instance.CopiedObjs.Clear();
            ONT.Instance.CopiedObjs.Add(this);
        }
        /// <summary>
        /// This virtual method will be called when paste this node
        /// </summary>
        public virtual void OnPaste()
        {
            // If the copied node has this node's kind, the target becomes a sibling position: an
            // operation's parent in the current view, or for a group its parent group. Otherwise
            // the copy goes into this node's own object; e.g. copying an operation and pasting it
            // on another operation while ProgramView is current places it under that operation's
            // ProgramParent.
            if (ONT.Instance.CopiedObjs.Count > 0)
            {
                CAMObject parent = _object;
                if (ONT.Instance.CopiedObjs[0].GetType() == this.GetType())
                {
                    if (this is NodeOperation)
                    {
                        if (ONT.Instance.CurrentView is GeometryView)
                        {
                            parent = (this._object as CAMOperation).GeomParent;
                        }
                        else if (ONT.Instance.CurrentView is ToolView)
                        {
                            parent = (this._object as CAMOperation).ToolParent;
                        }
                        else if (ONT.Instance.CurrentView is ProgramView)
                        {
                            parent = (this._object as CAMOperation).ProgramParent;
                        }
                    }
                    else
                    {
                        parent = (parent as CAMGroup).Parent;
                    }
                }
                // Only a group can receive copies; otherwise nothing is pasted, but the clipboard
                // is still cleared below.
                if (parent is CAMGroup)
                {
                    List<NodeCAM> pastedOPs = new List<NodeCAM>();
                    foreach (NodeCAM it in ONT.Instance.CopiedObjs)
                    {
                        // The model copy is created under the chosen parent first; CopyNode is
                        // given no parent node, so it places tree nodes according to the new
                        // object's own parents.
                        CAMObject newObj = CAMObject.copyObject(it.Tag, parent as CAMGroup);
                        NodeCAM newnode = CopyNode(newObj, null);
                        pastedOPs.Add(newnode);
                    }

                    {
                        // All nodes created by this paste go into one undo change.
                        PasteNodeChange peaste = new PasteNodeChange("paste", pastedOPs);
                        MainClass.UndoContext.AddChange(peaste);
                    }
                }
                // Emptied after each paste attempt, so each copy can be pasted only once.
                ONT.Instance.CopiedObjs.Clear();
            }
        }

        /// <summary>
        /// For an operation, builds three separate NodeOperation instances under its geometry, tool
        /// and program parent nodes and returns the geometry one. For a group, attaches the new
        /// node to the given parent node, to a view's root model when its parent is that view's
        /// root, or else to the node found in the current view, then copies its children
        /// recursively.
        /// </summary>
        private static NodeCAM CopyNode(CAMObject newObj, NodeCAM parent)
        {
            NodeCAM newNode = null;
            if (newObj is CAMOperation)
            {
                CAMOperation newop = newObj as CAMOperation;
                newNode = new NodeOperation(newop, NodeSuffixType.ShowSolvability);

                NodeCAM geomParentNode = ONT.Instance.GeometryView.FindNodeByObject(newop.GeomParent);
                geomParentNode.Nodes.Add(newNode);

                NodeCAM toolParentNode = ONT.Instance.ToolView.FindNodeByObject(newop.ToolParent);
                toolParentNode.Nodes.Add(new NodeOperation(newop, NodeSuffixType.ShowSolvability));

                NodeCAM programParentNode = ONT.Instance.ProgramView.FindNodeByObject(newop.ProgramParent);
                programParentNode.Nodes.Add(new NodeOperation(newop, NodeSuffixType.ShowSolvability));
            }
            else if (newObj is CAMGroup)
            {
                CAMGroup newgp = newObj as CAMGroup;
                newNode = CreateNodeSelf(newgp);
                if (parent != null)
                {
                    parent.Nodes.Add(newNode);
                }
                else
                {
                    CAMGroup pt = newgp.Parent;
                    if (pt == CAMSetup.Instance.GeomRoot)
                    {
                        ONT.Instance.GeometryView.Model.Nodes.Add(newNode);
                    }
                    else if (pt == CAMSetup.Instance.ToolRoot)
                    {
                        ONT.Instance.ToolView.Model.Nodes.Add(newNode);
                    }
                    else if (pt == CAMSetup.Instance.ProgramRoot)
                    {
                        ONT.Instance.ProgramView.Model.Nodes.Add(newNode);
                    }
                    else
                    {
                        NodeCAM back = ONT.Instance.CurrentView.FindNodeByObject(pt);
                        back.Nodes.Add(newNode);
                    }
                }
                // Children are copied after the group node is attached; nested groups are attached
                // under newNode, while child operations ignore the parent argument and are placed
                // by their own three parents.
                for (int i = 0; i < newgp.Children.Count; i++)
                {
                    CopyNode(newgp.Children[i], newNode);
                }
            }
            return newNode;
        }

        /// <summary>
        /// This virtual method judges whether the node can be pasted.
        /// </summary>
        /// <returns>A value indicating whether the node can be pasted.</returns>
        public virtual bool CanBePasted()
        {
            // With an empty clipboard nothing can be pasted.
            if (ONT.Instance.CopiedObjs.Count == 0)
                return false;

            bool canPaste = false;
            CAMObjectType type1 = ONT.Instance.CopiedObjs[0].GetType();
            CAMObjectType type2 = this.GetType();

            // Compatibility table of copied kind against target kind, e.g. a copied tool only onto
            // a tool, a geometry group onto a workobject, geometry group or uncategorized node;
            // any copied kind not listed, such as Base, returns false.
            switch (type1)
            {
                case CAMObjectType.NodeOperation:
                    if (type2 == CAMObjectType.NodeGeometryGroup
                        || type2 == CAMObjectType.NodeTool
                        || type2 == CAMObjectType.NodeUncategorized
                        || type2 == CAMObjectType.NodeProgramGroup
                        || type2 == CAMObjectType.NodeOperation)
                        canPaste = true;

                    break;
                case CAMObjectType.NodeGeometryGroup:
                    if (type2 == CAMObjectType.NodeWorkobject
                        || type2 == CAMObjectType.NodeGeometryGroup
                        || type2 == CAMObjectType.NodeUncategorized)
                        canPaste = true;

                    break;
                case CAMObjectType.NodeTool:
                    if (type2 == CAMObjectType.NodeTool)
                        canPaste = true;

                    break;
                case CAMObjectType.NodeProgramGroup:
                    if (type2 == CAMObjectType.NodeProgramGroup)
                        canPaste = true;

                    break;
                case CAMObjectType.NodeWorkobject:
                    if (type2 == CAMObjectType.NodeWorkobject)
                        canPaste = true;

                    break;
            }

            return canPaste;
        }
        /// <summary>
        ///  This virtual method judges whether the node can be copied.
        /// </summary>
        /// <returns>A value indicating whether the node can be copied.</returns>
        public virtual bool CanBeCopy()
        {
            bool canCopy = false;
            switch (this.GetType())
            {
                case CAMObjectType.Base:
                    canCopy = false;
                    break;
                case CAMObjectType.NodeUncategorized:
                    canCopy = false;
                    break;
                default:
                    canCopy = true;
                    break;
            }

            return canCopy;
        }
        protected void Test(NodeStatus status)
        {
        }
#endregion
        /// <summary>
        /// Clearing Parent detaches the node from its parent in the tree model; the wrapped object
        /// is left untouched.
        /// </summary>
        public void Remove()
        {
            this.Parent = null;
        }
        /// <summary>
        /// Add a button with text and image to popup
        /// </summary>
        /// <param name="buttonId">Button identifier</param>
        /// <param name="buttonCaption">Caption of button</param>
        /// <param name="buttonImg">Image that shows on button</param>
        /// <param name="cb">Callback handler for button click</param>
        protected CommandBarButton AddPopupButton(string buttonId, string buttonCaption, System.Drawing.Image buttonImg, ExecuteCommandEventHandler cb)
        {
            CommandBarButton tempBtn = new CommandBarButton(buttonId, buttonCaption);

            tempBtn.Image = buttonImg;
            tempBtn.LargeImage = buttonImg;
            tempBtn.DefaultEnabled = true;
            tempBtn.ExecuteCommand += cb;
            this.m_popup.Controls.Add(tempBtn);
            return tempBtn;
        }

        /// <summary>
        /// add a bar to popup
        /// </summary>
        protected void AddPopupSeparator()
        {
            this.m_popup.Controls.Add(new CommandBarSeparator());
        }

        public virtual bool CanAccept(NodeCAM node)
        {
            // A null node, or this node wrapping no object, refuses the drop; otherwise the
            // decision is delegated to the model objects.
            if (node == null)
            {
                return false;
            }
            if (this._object == null || this._object == null)
            {
                return false;
            }
            return _object.CanAccept(node.Tag);
        }
        public string Name { get; set; }
        /// <summary>
        /// The setter stores the index and refreshes Icon, e.g. 8 loads ImageList.Images[8]; 0 or a
        /// negative value gives a null Icon, so position 0 is never shown.
        /// </summary>
        public int ImageIndex
        {
            get { return this._imageIndex; }
            set
            {
                Image img = null;

                this._imageIndex = value;
                if (this._imageIndex > 0)
                {
                    img = CAMTreeView.ImageList.Images[this._imageIndex];
                }
                this.Icon = img;
            }
        }
        #endregion
        #region Delete and Copymethod
        protected virtual void btnCopy_Node(object sender, ExecuteCommandEventArgs e)
        {
            this.OnCopy();
        }

        protected virtual void btnPaste_Node(object sender, ExecuteCommandEventArgs e)
        {
            this.OnPaste();
        }

        public virtual void btnDelete_DeleteNode(object sender, ExecuteCommandEventArgs e)
        {
            // The undo change is recorded before anything is deleted.
            DeleteNodeChange backnode = new DeleteNodeChange("Delete " + Name, this);
            MainClass.UndoContext.AddChange(backnode);
            // An operation has a node in each of the three views, so each is looked up and given
            // OnDelete; every call also calls Delete on the same operation and marks the station
            // modified.
            if (this is NodeOperation)
            {
                CAMOperation tmp = (this as NodeOperation).GetTag();
                ONT.Instance.GeometryView.FindNodeByObject(tmp).OnDelete();
                ONT.Instance.ToolView.FindNodeByObject(tmp).OnDelete();
                ONT.Instance.ProgramView.FindNodeByObject(tmp).OnDelete();
            }
            else
            {
                this.OnDelete();
            }
        }

        /// <summary>
        /// This method activates and inactivates the node
        /// </summary>
        public void EnableNode(bool enable)
        {
            if (m_popup != null)
            {
                foreach (CommandBarControl cc in this.m_popup.Controls)
                {
                    CommandBarButton btn = cc as CommandBarButton;
                    if (btn != null)
                    {
                        btn.DefaultEnabled = enable;
                    }
                }
            }
            this.Enable = enable;
        }
        #endregion
        /// <summary>
        /// Refreshes the text from the object's name and the image from its Status, then notifies
        /// the tree model so the view redraws the node.
        /// </summary>
        public virtual void Update()
        {
            Text = DisplayName;

            SetStatus(Tag.Status);
            this.NotifyModel();
        }


        /// <summary>
        /// Picks the node class from the object's runtime type; the first matching test wins, every
        /// node uses ShowSolvability, and an unmatched type returns null.
        /// </summary>
        public static NodeCAM CreateNodeSelf(CAMObject obj)
        {
            if (obj is CAMWorkobject)
            {
                return new NodeWorkobject(obj as CAMWorkobject, NodeSuffixType.ShowSolvability);
            }
            else if (obj is GeometryGroup)
            {
                return new NodeGeometryGroup(obj as GeometryGroup, NodeSuffixType.ShowSolvability);
            }
            else if (obj is CAMTool)
            {
                return new NodeTool(obj as CAMTool, NodeSuffixType.ShowSolvability);
            }
            else if (obj is CAMProgramGroup)
            {
                return new NodeProgramGroup(obj as CAMProgramGroup, NodeSuffixType.ShowSolvability);
            }
            else if (obj is CAMUncategorized)
            {
                return new NodeUncategorized(obj as CAMUncategorized, NodeSuffixType.ShowSolvability);
            }
            else if (obj is CAMOperation)
            {
                return new NodeOperation(obj as CAMOperation, NodeSuffixType.ShowSolvability);
            }
            return null;

        }

        #region Member Variables
        protected NodeStatus _status;
        /// <summary>
        /// The wrapped model object, exposed as Tag; it stays null when the constructor receives
        /// null.
        /// </summary>
        protected CAMObject _object;
        protected NodeSuffixType _suffType;
        private Image _icon;
        /// <summary>
        /// Stays -1 until the constructor assigns the image index passed to it.
        /// </summary>
        private int _imageIndex = -1;
        #endregion
        #region Constructor


        /// <summary>
        /// Initialises only when obj is non-null; otherwise Name, Text and the image remain unset
        /// and Enable stays false, which disables every popup button.
        /// </summary>
        protected NodeCAM(CAMObject obj, NodeImageIndex imageIndex, NodeSuffixType suff)
        {
            if (obj != null)
            {
                _object = obj;
                _suffType = suff;
                Name = obj.Name;
                Text = DisplayName;
                ImageIndex = (int)imageIndex;
                this.Enable = true;
            }
        }
        #endregion
    } // class
} // namespace
