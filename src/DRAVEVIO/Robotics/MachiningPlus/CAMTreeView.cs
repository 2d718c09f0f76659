/*
 * A WinForms user control that shows a tree of CAM objects in an Aga TreeViewAdv with four
 * columns, and lets the user select nodes, open context menus and reorder or reparent operations
 * by drag and drop. UpdateTreeView rebuilds the TreeModel from the children of GetRootObject,
 * creating each node through CreateNode; both are virtual hooks whose base versions return null,
 * so a derived view overrides them. Selection changes are diffed against _selectedNodes so each
 * node gets one OnSelect or OnUnselect call per change. Drag drop registers an undo change first,
 * then edits both the tree nodes and the CAMGroup children lists.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Aga.Controls.Tree;
using Aga.Controls.Tree.NodeControls;
using DRAVEVIO.Robotics.MachiningApplication;
using DRAVEVIO.Robotics.RobotStudio.Environment;
using System.Drawing;
using System.Linq;

namespace DRAVEVIO.Robotics.MachiningPlus
{
	public class CAMTreeView : UserControl
	{
		#region General
		/// <summary>
		/// Delegate field that _addNodes invokes for every node it creates, so it must be assigned
		/// before UpdateTreeView runs.
		/// </summary>
		public NodeSuffix GetNodeSuffixType;

		/// <summary>
		/// Set to NodeStatus.Right in the constructor; nothing else in this class reads it.
		/// </summary>
		public NodeStatus Status { get; set; }

		/// <summary>
		/// Yields the view's TreeNodeAdv wrappers, not the NodeCAM model objects; use Tag to reach
		/// the NodeCAM.
		/// </summary>
		public IEnumerable<TreeNodeAdv> Nodes
		{
			get
			{
				return m_treeView.AllNodes;
			}
		}

		/// <summary>
		/// Holds the NodeCAM instances shown by m_treeView; UpdateTreeView clears and refills it.
		/// </summary>
		protected TreeModel _model;

		public TreeModel Model
		{
			get{ return _model;}
		}

		/// <summary>
		/// Shared by every instance. Each constructor call appends its eleven images, so on the
		/// first construction the Add order fixes the indices 0 to 10.
		/// </summary>
		public static ImageList _imageList;

		/// <summary>
		/// Creates the list lazily on first access and returns the same instance afterwards.
		/// </summary>
		public static ImageList ImageList
		{
			get
			{
				if (_imageList == null)
				{
					_imageList = new ImageList();
				}
				return _imageList;
			}
		}

		/// <summary>
		/// One popup reused for every right click: it is cleared and refilled for a
		/// multi-selection, and handed to NodeCAM.OnPopup for a single node.
		/// </summary>
		protected CommandBarPopup m_popup;

		/// <summary>
		/// Selection as last seen by m_treeView_SelectionChanged, used to work out which nodes
		/// entered or left the selection.
		/// </summary>
		List<TreeNodeAdv> _selectedNodes = new List<TreeNodeAdv>();
		#endregion

		#region Designer fields
		private System.ComponentModel.IContainer components = null;
		protected TreeViewAdv m_treeView;
		private NodeIcon _icon;
		private NodeTextBox _textBox;
		private NodeTextBox _reachabilityTextBox;
		private NodeTextBox _targetTextBox;
		private NodeTextBox _idTextBox;
		private TreeColumn treeColumn1;
		private TreeColumn treeColumn2;
		private TreeColumn treeColumn3;
		private TreeColumn treeColumn4;
		#endregion

		#region Constructor
		/// <summary>
		/// InitializeComponent must run first because it creates m_treeView and the columns used
		/// below. The designer headers are then replaced by localized resource strings, which
		/// UpdateColumns relies on when it matches columns by header.
		/// </summary>
		public CAMTreeView()
		{
			InitializeComponent();

			_model = new TreeModel();
			m_treeView.Model = _model;
			ImageList imageList = ImageList;
			imageList.Images.Add(mppImages.treenode_robotgroup_16);
			Bitmap show = (Bitmap)ResManager.GetImage("_xx_Geometry_node_right_16_16");
			imageList.Images.Add(show);
			Bitmap bad = (Bitmap)ResManager.GetImage("_07_Geometry_node_error_16_16");
			imageList.Images.Add(bad);
			Bitmap needUpdate = (Bitmap)ResManager.GetImage("_06_Geometry_node_out_of_date_16_16");
			imageList.Images.Add(needUpdate);
			imageList.Images.Add(mppImages.treenode_tooling_right_16_1);
			imageList.Images.Add(mppImages.treenode_operation_16);

			Bitmap bitmap = (Bitmap)ResManager.GetImage("_17_Uncategorized_Node_16_16");

			imageList.Images.Add(bitmap);
			imageList.Images.Add(mppImages.treenode_robotpath_right_16);
			imageList.Images.Add(mppImages.treenode_robotpath_wrong_16);
			imageList.Images.Add(mppImages.treenode_robotpath_outtime_16);
			
			imageList.Images.Add(ResManager.GetImage("_02_Create_WorkObject_Button_32_32_for_tree"));

			treeColumn1.Header = DRAVEVIO.Robotics.Process.App.Resources.TreeColumn_Object;
			treeColumn2.Header = DRAVEVIO.Robotics.Process.App.Resources.TreeColumn_Reachability;
			treeColumn3.Header = DRAVEVIO.Robotics.Process.App.Resources.TreeColumn_TargetNumber;
			treeColumn4.Header = DRAVEVIO.Robotics.Process.App.Resources.TreeColumn_ID; 
			Status = NodeStatus.Right;

			//Creates the Context popupmenu
			m_popup = new CommandBarPopup(this.Name, this.Name);
			m_popup.Enabled = CommandBarPopupEnableMode.Multiple;
			m_popup.HelpText = "Help Text";
		}
		#endregion

		#region Methods
		protected virtual CAMGroup GetRootObject()
		{
			return null;
		}

		protected virtual NodeCAM CreateNode(CAMObject obj, NodeSuffixType suff)
		{
			return null;
		}
		
		/// <summary>
		/// Rebuilds the whole tree from GetRootObject. The selection is restored by looking up the
		/// same CAMObject in the new tree, because the old NodeCAM instances are dropped.
		/// BeginUpdate and EndUpdate bracket the work so the view repaints once.
		/// </summary>
		public virtual void UpdateTreeView()
		{
			m_treeView.BeginUpdate();
			
			NodeCAM selected = null;
			if( m_treeView.SelectedNode != null)
			{
				selected = m_treeView.SelectedNode.Tag as NodeCAM;
				(m_treeView.SelectedNode.Tag as NodeCAM).OnUnselect();
				m_treeView.SelectedNode = null;
			}
			_model.Nodes.Clear();
			
			CAMGroup rootObj = GetRootObject();
			_addNodes(null, rootObj.Children);
			
			m_treeView.ExpandAll();

			if(selected != null)
			{
				// If the object is no longer in the new tree, the lookup returns null and nothing
				// is selected.
				CAMObject cam = selected.Tag;
				m_treeView.SelectedNode = this.FindTreeNodeByCAMObject(cam);
			}
			
			m_treeView.EndUpdate();
		}

        /// <summary>
        /// Update status of all tree node according to the tag's status
        /// </summary>
        public virtual void UpdateStatus()
        {
            // Walks the model depth first, copying each CAMObject's Status onto its node, parents
            // before their children.
            foreach (NodeCAM child in _model.Nodes)
            {
                child.SetStatus(child.Tag.Status);
                UpdateChildrenStatus(child);
            }
        }

        /// <summary>
        /// Update status of all tree node according to the tag's status
        /// </summary>
        public void UpdateChildrenStatus(NodeCAM node)
        {
            foreach (NodeCAM child in node.Nodes)
            {
                child.SetStatus(child.Tag.Status);
                UpdateChildrenStatus(child);
            }
        }

		/// <summary>
		/// Depth-first build: one node per CAMObject, attached to node or to the model root when
		/// node is null, recursing into CAMGroup children so sibling order follows the Children
		/// list.
		/// </summary>
		private void _addNodes(NodeCAM node, List<CAMObject> children)
		{
			if(children.Count == 0)
				return;
			
			foreach(CAMObject obj in children)
			{
				NodeCAM n = CreateNode( obj, GetNodeSuffixType());
				if( node != null)
					node.Nodes.Add(n);
				else
					_model.Nodes.Add(n);
				CAMGroup g = obj as CAMGroup;
				if( g != null)
					_addNodes(n, g.Children);
			}
		}

		/// <summary>
		/// The getter returns the NodeCAM behind the view's selection. The setter looks up the node
		/// by its CAMObject, so a NodeCAM from an earlier build still selects the matching current
		/// tree node; null clears the selection.
		/// </summary>
		public NodeCAM SelectedNode
		{
			get
			{
				NodeCAM node = null;
				if( m_treeView.SelectedNode != null)
					node = m_treeView.SelectedNode.Tag as NodeCAM;
				return node;
			}
			set
			{
				TreeNodeAdv treeNode = null;
				if(value != null)
					treeNode = FindTreeNodeByCAMObject(value.Tag);
				m_treeView.SelectedNode = treeNode;
			}
		}
		
		/// <summary>
		/// Sorted by Index, the position among siblings. Selecting the third sibling and then the
		/// first returns them as first, third.
		/// </summary>
		public List<NodeCAM> SelectedNodes
		{
			get
			{
				List<NodeCAM> list = new List<NodeCAM>();
				foreach(TreeNodeAdv node in m_treeView.SelectedNodes)
				{
					list.Add(node.Tag as NodeCAM);
				}
				return list.OrderBy(item=>item.Index).ToList();
			}
		}
		#endregion
	
		#region Popup Methods
		protected void AddPopupSeparator()
		{
			m_popup.Controls.Add(new CommandBarSeparator());
		}

		/// <summary>
		/// Uses the same image for small and large sizes and appends the button to m_popup, so call
		/// order sets menu order.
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

		/// <summary>
		/// After the user confirms, the sorted selection is recorded as one undo change before
		/// anything is deleted. An operation is deleted through its node in the geometry, tool and
		/// program views; other nodes delete only here. The loop runs from the end, so if a delete
		/// removes an entry from the selection, the lower indices still point at unvisited nodes.
		/// </summary>
		private void Delete_ExecuteCommand(object sender, ExecuteCommandEventArgs e)
		{
			if( DialogResult.OK == MessageBox.Show(DRAVEVIO.Robotics.Process.App.Resources.DoYouWantToDeleteTheWholeNodeIncludingItsChildren, MainClass.App.DisplayName, MessageBoxButtons.OKCancel))
			{
				DeleteNodeChange change = new DeleteNodeChange("Delete multiple nodes",SelectedNodes);
				MainClass.UndoContext.AddChange(change);

				for (int i = m_treeView.SelectedNodes.Count - 1; i >= 0; i--)
				{
					NodeCAM node = m_treeView.SelectedNodes[i].Tag as NodeCAM;
					if (node is NodeOperation)
					{
						CAMOperation opr = (node as NodeOperation).GetTag();
						ONT.Instance.GeometryView.FindNodeByObject(opr).OnDelete();
						ONT.Instance.ToolView.FindNodeByObject(opr).OnDelete();
						ONT.Instance.ProgramView.FindNodeByObject(opr).OnDelete();
					}
					else
					{
						node.OnDelete();
					}
				}
			}
		}

		/// <summary>
		/// Stores the selection in sibling order on ONT.Instance, where the paste handlers of any
		/// view can read it.
		/// </summary>
		private void Copy_ExecuteCommand(object sender, ExecuteCommandEventArgs e)
		{
			List<NodeCAM> list = new List<NodeCAM>();
			foreach(TreeNodeAdv node in m_treeView.SelectedNodes)
			{
				list.Add(node.Tag as NodeCAM);
			}
			ONT.Instance.CopiedObjs = list.OrderBy(item=>item.Index).ToList();
		}

		/// <summary>
		/// Pasting goes through the first selected node only.
		/// </summary>
		private void Paste_ExecuteCommand(object sender, ExecuteCommandEventArgs e)
		{
			if( m_treeView.SelectedNodes.Count > 0)
			{
				NodeCAM node = m_treeView.SelectedNodes[0].Tag as NodeCAM;
				if( node != null)
					node.OnPaste();
			}
		}

		/// <summary>
		/// Builds the menu only for a multi-selection and only when the first selected node is not
		/// NodeUncategorized. All capability and type checks read just that first node. Delete is
		/// always offered, copy and paste only when the node allows them, and each node type adds
		/// its own regenerate buttons wired to that type's static multi-selection handlers.
		/// </summary>
		private void CreatePopup()
		{
			if(m_treeView.SelectedNodes.Count <= 1)
				return;

			NodeCAM node = m_treeView.SelectedNodes[0].Tag as NodeCAM;
			if(node is NodeUncategorized)
				return;

			CommandBarButton btnDelete = AddPopupButton("BtnDeleteCAMObject", DRAVEVIO.Robotics.Process.App.Resources.Delete, ResManager.GetImage("_09_Context_Menu_Delete_32_32"), new ExecuteCommandEventHandler(Delete_ExecuteCommand));
			if(node.CanBeCopy())
			{
				CommandBarButton btnCopy = AddPopupButton("BtnCopy", DRAVEVIO.Robotics.Process.App.Resources.COPY, Resources.copy16, new ExecuteCommandEventHandler(Copy_ExecuteCommand));
			}
			if(node.CanBePasted())
			{
				CommandBarButton btnPaste = AddPopupButton("BtnPaste", DRAVEVIO.Robotics.Process.App.Resources.PASTE, Resources.paste16, new ExecuteCommandEventHandler(Paste_ExecuteCommand));
			}
			AddPopupSeparator();

			if (node is NodeWorkobject)
			{
				CommandBarButton btnRegenerateGeom = AddPopupButton("BtnRegenerateGeometry", DRAVEVIO.Robotics.Process.App.Resources.RegenerateGeometry, ResManager.GetImage("xx_regenerate_geometry_16_16"), new ExecuteCommandEventHandler(NodeWorkobject.btnRegenerateGeometryMulti_ExecuteCommand));
				CommandBarButton btnRegeneratePath = AddPopupButton("BtnRegenerate", DRAVEVIO.Robotics.Process.App.Resources.RegeneratePath, ResManager.GetImage("_16_Regenerate_16_16"), new ExecuteCommandEventHandler(NodeWorkobject.btnRegeneratePathMulti_ExecuteCommand));	                    
			}
			else if (node is NodeGeometryGroup)
			{
				CommandBarButton btnRegenerateGeom = AddPopupButton("BtnRegenerateGeometry", DRAVEVIO.Robotics.Process.App.Resources.RegenerateGeometry, ResManager.GetImage("xx_regenerate_geometry_16_16"), new ExecuteCommandEventHandler(NodeGeometryGroup.btnRegenerateMulti_ExecuteCommand));
				CommandBarButton btnRegeneratePath = AddPopupButton("BtnRegenerate", DRAVEVIO.Robotics.Process.App.Resources.RegeneratePath, ResManager.GetImage("_16_Regenerate_16_16"), new ExecuteCommandEventHandler(NodeGeometryGroup.btnRegeneratePathMulti_ExecuteCommand));	                    
			}
			else if (node is NodeTool)
			{
				CommandBarButton btnRegeneratePath = AddPopupButton("BtnRegenerate", DRAVEVIO.Robotics.Process.App.Resources.RegeneratePath, ResManager.GetImage("_16_Regenerate_16_16"), new ExecuteCommandEventHandler(NodeTool.btnRegenerateAllMulti_ExecuteCommand));	                    
			}
			else if (node is NodeProgramGroup)
			{
				CommandBarButton btnRegeneratePath = AddPopupButton("BtnRegenerate", DRAVEVIO.Robotics.Process.App.Resources.RegeneratePath, ResManager.GetImage("_16_Regenerate_16_16"), new ExecuteCommandEventHandler(NodeProgramGroup.btnRegenerateAllMulti_ExecuteCommand));
			}
			else if (node is NodeOperation)
			{
				CommandBarButton btnRegeneratePath = AddPopupButton("BtnRegenerate", DRAVEVIO.Robotics.Process.App.Resources.RegeneratePath, ResManager.GetImage("_16_Regenerate_16_16"), new ExecuteCommandEventHandler(NodeOperation.btnRegenerateMulti_ExecuteCommand));
			}
		}
		#endregion

		#region Event Handlers
		/// <summary>
		/// With several nodes selected, the shared popup is rebuilt and shown for the selection.
		/// Otherwise the node under the mouse, which need not be the selected one, builds its own
		/// menu; a click on empty space shows nothing.
		/// </summary>
		private void m_treeView_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			//Context popup menu shows up
			if (e.Button == MouseButtons.Right)
			{
				Cursor.Current = Cursors.WaitCursor;
				Point point = m_treeView.PointToScreen(e.Location);
				
				if(m_treeView.SelectedNodes.Count > 1)
				{
					m_popup.Controls.Clear();
					CreatePopup();
					m_popup.Show(point.X, point.Y);
				}
				else
				{
					TreeNodeAdv node = m_treeView.GetNodeAt(e.Location);
					if( node != null)
					{
						NodeCAM nodeCAM = node.Tag as NodeCAM;
						nodeCAM.OnPopup(m_popup, point);
					}
				}		
                
                Cursor.Current = Cursors.Default;
			}
		}

		/// <summary>
		/// Unselected nodes are gathered into a separate list first because _selectedNodes cannot
		/// be changed while it is enumerated. Going from {A, B} to {B, C} calls A.OnUnselect and
		/// C.OnSelect and leaves B alone.
		/// </summary>
		private void m_treeView_SelectionChanged(object sender, EventArgs e)
		{
			List<TreeNodeAdv> removed = new List<TreeNodeAdv>();
			foreach (TreeNodeAdv node in _selectedNodes)
			{
				if( !m_treeView.SelectedNodes.Contains(node))
				{
					removed.Add(node);
					(node.Tag as NodeCAM).OnUnselect();
				}
			}
			foreach (TreeNodeAdv node in removed)
			{
				_selectedNodes.Remove(node);
			}
			foreach (TreeNodeAdv node in m_treeView.SelectedNodes)
			{
				if( !_selectedNodes.Contains(node))
				{
					_selectedNodes.Add(node);
					(node.Tag as NodeCAM).OnSelect();
				}
			}
		}

		
		/// <summary>
		/// Searches the whole model depth first and returns every node whose CanAccept accepts
		/// node, each parent before its descendants; null node or an empty collection gives an
		/// empty array.
		/// </summary>
		public NodeCAM[] GetValidParents(NodeCAM node)
		{
			return GetValidParents(node, _model.Nodes);
		}
		
		private NodeCAM[] GetValidParents(NodeCAM node, System.Collections.ObjectModel.Collection<Node> nodes)
		{
			List<NodeCAM> _validNode = new List<NodeCAM>();
			if(node == null || nodes == null || nodes.Count == 0)
				return _validNode.ToArray();
			foreach(NodeCAM n in nodes)
			{
				if(n.CanAccept(node))
					_validNode.Add(n);
				_validNode.AddRange(GetValidParents(node, n.Nodes));
			}
			return _validNode.ToArray();
		}
		
		/// <summary>
		/// Hook called by the drop handler for each moved operation with its new group; the base
		/// version does nothing.
		/// </summary>
		protected virtual void _setParent(CAMOperation opr, CAMGroup grp)
		{
		}
		
		/// <summary>
		/// Starts a move drag; the payload is a TreeNodeAdv array, which DragOver and DragDrop read
		/// back.
		/// </summary>
		private void m_treeView_ItemDrag(object sender, ItemDragEventArgs e)
		{
			m_treeView.DoDragDropSelectedNodes(DragDropEffects.Move);
		}

		/// <summary>
		/// Walks from parent up to the root and returns false if node is parent or one of its
		/// ancestors. Dragging group G onto its child C: the walk visits C, then G, finds the match
		/// and returns false.
		/// </summary>
		private bool CheckNodeParent(TreeNodeAdv parent, TreeNodeAdv node)
		{
			while (parent != null)
			{
				if (node == parent)
				{
					return false;
				}
				parent = parent.Parent;
			}
			return true;
		}
		
		/// <summary>
		/// Moved nodes are sorted by sibling position first, and both branches test only the first
		/// of them with CanAccept. The undo change is registered before any tree or object list is
		/// changed.
		/// </summary>
		private void m_treeView_DragDrop(object sender, DragEventArgs e)
		{
			m_treeView.BeginUpdate();
			
			TreeNodeAdv[] nodes = (TreeNodeAdv[]) e.Data.GetData(typeof(TreeNodeAdv[]));
			List<NodeCAM> movedNodes = new List<NodeCAM>();
			foreach(TreeNodeAdv node in nodes)
			{
				movedNodes.Add(node.Tag as NodeCAM);
			}
			movedNodes = movedNodes.OrderBy(item=>item.Index).ToList();
			
			NodeCAM destNode = m_treeView.DropPosition.Node.Tag as NodeCAM;
			if(m_treeView.DropPosition.Position == NodePosition.Inside)
			{
				if(destNode.CanAccept(movedNodes[0]))
				{
					CAMGroup destGroup = destNode.Tag as CAMGroup;
					MoveOperationChange change = new MoveOperationChange(this, movedNodes, destNode, -1);
					MainClass.UndoContext.AddChange(change);

					// Dropping inside appends each operation at the end of the target group;
					// removing it before adding keeps a single entry. It is marked NeedUpdate
					// unless the group is its geometry or tool parent or the program view is
					// current.
					foreach(NodeCAM node in movedNodes)
					{
						node.Parent = destNode;
						CAMOperation opr = node.Tag as CAMOperation;
						
						if(opr.GeomParent != destGroup && opr.ToolParent != destGroup && ONT.Instance.CurrentView != ONT.Instance.ProgramView)
							opr.Status = CAMStatus.NeedUpdate;
						
						_setParent(opr, destGroup);
						destGroup.Children.Remove(opr);
						destGroup.Children.Add(opr);
						
						if (destGroup is CAMTool)
						{
							OperationHelper.SetWorkAngleAsDefault(opr);
						}
						
						ONT.Instance.GeometryView.FindNodeByObject(opr).Update();
						ONT.Instance.ToolView.FindNodeByObject(opr).Update();
						ONT.Instance.ProgramView.FindNodeByObject(opr).Update();
					}
				}
				// The target is expanded even when it refused the drop.
				m_treeView.DropPosition.Node.IsExpanded = true;
			}
			else
			{
				NodeCAM parentNode = destNode.Parent as NodeCAM;
				// Decides where the moved nodes go. For Before, they go in front of destNode. For
				// After, they go in front of its next sibling that is not dragged, which is null
				// when none follows, and null leads to an append.
				Node nodeCopyBefore = destNode;
				if(parentNode.CanAccept(movedNodes[0]))
				{
					if(m_treeView.DropPosition.Position == NodePosition.After)
					{
						nodeCopyBefore = destNode.NextNode;
						while(nodeCopyBefore != null && movedNodes.Contains(nodeCopyBefore as NodeCAM))
							nodeCopyBefore = nodeCopyBefore.NextNode;
					}
					// The index is counted in the parent's child list with the dragged nodes left
					// out. For [A, B, C, D] with D dropped before B, that list is [A, B, C] and
					// the index of B is 1, giving [A, D, B, C]; dropping B and C after D finds no
					// next sibling, so IndexOf(null) gives -1 and they are appended.
					List<Node> allNodesExceptMoved = new List<Node>();
					allNodesExceptMoved.AddRange(parentNode.Nodes);
					//remove all dragged nodes from parent's children
					foreach(NodeCAM node in movedNodes)
					{
						allNodesExceptMoved.Remove(node);
					}

					int index = allNodesExceptMoved.IndexOf(nodeCopyBefore);
					MoveOperationChange change = new MoveOperationChange(this, movedNodes, parentNode, index);
					MainClass.UndoContext.AddChange(change);

					foreach(NodeCAM node in movedNodes)
					{
						// Every moved node is detached first, so parentNode.Nodes matches
						// allNodesExceptMoved while the index is used.
						node.Parent = null;
					}
					
					CAMGroup parent = parentNode.Tag as CAMGroup;
					foreach(NodeCAM node in movedNodes)
					{
						// The moved operations leave the group's Children before any insert, so
						// the insert at index runs against a list that holds none of them.
						parent.Children.Remove(node.Tag as CAMOperation);
					}
					foreach(NodeCAM node in movedNodes)
					{
						CAMOperation opr = node.Tag as CAMOperation;

						_setParent(opr, parent);

						if (index == -1)
						{
							parentNode.Nodes.Add(node);
						}
						else
						{
							parentNode.Nodes.Insert(index, node);
							parent.Children.Remove(opr);
							parent.Children.Insert(index, opr);
							// Stepping the index keeps the moved nodes together and in their
							// original order.
							index++;
						}
						if(opr.GeomParent != parent && opr.ToolParent != parent && ONT.Instance.CurrentView != ONT.Instance.ProgramView)
							opr.Status = CAMStatus.NeedUpdate;

						if (parent is CAMTool)
						{
							OperationHelper.SetWorkAngleAsDefault(opr);
						}
						
						node.Update();
					}
				}
			}
			m_treeView.EndUpdate();
		}
		
		/// <summary>
		/// The drop is allowed only for operations, only when the receiving parent (the target node
		/// for Inside, otherwise its parent) accepts the first dragged node, and only if no dragged
		/// node is that parent or one of its ancestors.
		/// </summary>
		private void m_treeView_DragOver(object sender, DragEventArgs e)
		{
			if(e.Data.GetDataPresent(typeof(TreeNodeAdv[])))
			{
				if(m_treeView.DropPosition.Node != null)
				{
					TreeNodeAdv[] nodes = e.Data.GetData(typeof(TreeNodeAdv[])) as TreeNodeAdv[];
					TreeNodeAdv parentNode = m_treeView.DropPosition.Node;
					if(m_treeView.DropPosition.Position != NodePosition.Inside)
						parentNode = parentNode.Parent;
					if(nodes[0].Tag is NodeOperation && parentNode.Tag != null && (parentNode.Tag as NodeCAM).CanAccept(nodes[0].Tag as NodeCAM))
					{
						foreach(TreeNodeAdv node in nodes)
						{
							if( CheckNodeParent(parentNode, node) == false)
							{
								e.Effect = DragDropEffects.None;
								return;
							}
						}
						e.Effect = e.AllowedEffect;
					}
					else
					{
						e.Effect = DragDropEffects.None;
					}
				}
				else
				{
					e.Effect = DragDropEffects.None;
				}
			}
		}
		
		private void m_treeView_DragEnter(object sender, DragEventArgs e)
		{
		}
		#endregion

		#region Utility methods
		/// <summary>
		/// Collects operations depth first; an operation node ends the descent, so nodes below it
		/// are not searched. A null node gives an empty array.
		/// </summary>
		public static CAMOperation[] GetOprRecursively(NodeCAM node)
		{
			List<CAMOperation> opr = new List<CAMOperation>();
			if(node == null)
				return opr.ToArray();
			if(node is NodeOperation)
			{
				opr.Add(node.Tag as CAMOperation);
			}
			else
			{
				foreach(Node n in node.Nodes)
				{
					opr.AddRange( GetOprRecursively(n as NodeCAM));
				}
			}
			return opr.ToArray();
		}

		/// <summary>
		/// Same walk as GetOprRecursively but returns the NodeOperation nodes instead of their
		/// operations.
		/// </summary>
		public static NodeOperation[] GetNodeOprRecursively(NodeCAM node)
		{
			List<NodeOperation> opr = new List<NodeOperation>();
			if (node != null)
			{
				if (node is NodeOperation)
				{
					opr.Add(node as NodeOperation);
				}
				else
				{
					foreach (Node n in node.Nodes)
					{
						opr.AddRange(GetNodeOprRecursively(n as NodeCAM));
					}
				}
			}
			return opr.ToArray();
		}

		public TreeNodeAdv FindTreeNodeByCAMObject(CAMObject obj)
		{
			return FindTreeNodeByCAMObject(obj, m_treeView.AllNodes);
		}

		/// <summary>
		/// Depth-first search matching the CAMObject by reference; the first match wins and null
		/// means no match.
		/// </summary>
		public TreeNodeAdv FindTreeNodeByCAMObject(CAMObject obj, IEnumerable<TreeNodeAdv> treeNodes)
		{
			foreach( TreeNodeAdv treeNode in treeNodes)
			{
				NodeCAM tmp = (treeNode.Tag as NodeCAM);
				if(tmp != null && tmp.Tag == obj)
					return treeNode;

				TreeNodeAdv result;
				if (treeNode.Children.Count > 0)
				{
					result = FindTreeNodeByCAMObject(obj, treeNode.Children);

					if (result != null)
						return result;
				}

			}
			return null;
		}

		public NodeCAM FindNodeByObject(CAMObject obj)
		{
			return FindNodeByObject(obj, _model.Nodes);
		}

		/// <summary>
		/// Same search over the model's Node collections instead of the view's tree nodes.
		/// </summary>
		public NodeCAM FindNodeByObject(CAMObject obj, System.Collections.ObjectModel.Collection<Node> nodes)
		{
			foreach (Node node in nodes)
			{
				NodeCAM tmp = node as NodeCAM;
				if (tmp != null && tmp.Tag == obj)
				{
					return tmp;
				}
				if (node.Nodes != null && node.Nodes.Count > 0)
				{
					NodeCAM result = FindNodeByObject(obj, node.Nodes);
					if (result != null)
					{
						return result;
					}
				}
			}
			return null;
		}
		
		/// <summary>
		/// Applies the flag to every node, then recurses into its children.
		/// </summary>
		public void EnableNodes(System.Collections.ObjectModel.Collection<Node> nodes, bool enable)
		{
			foreach (NodeCAM node in nodes)
			{
				if (node != null)
				{
					node.EnableNode(enable);
					EnableNodes(node.Nodes, enable);
				}
			}
		}
		#endregion

		#region Column methods
		/// <summary>
		/// Update current column list
		/// </summary>
		public void UpdateColumns()
		{
			List<TreeColumn> all = new List<TreeColumn> { treeColumn1, treeColumn2, treeColumn3, treeColumn4 };
			m_treeView.Columns.Clear();
			foreach( string colName in CAMSetup.Instance.Preferences.GetSelectedColumns())
			{
				TreeColumn col = all.Find( (TreeColumn c) => c.Header == FindColumnName(colName));
				if(col != null)
					m_treeView.Columns.Add(col);
			}
		}

        /// <summary>
        /// Acts only when exactly one node is selected, and on the selected node rather than the
        /// one clicked.
        /// </summary>
        void m_treeView_NodeMouseDoubleClick(object sender, TreeNodeAdvMouseEventArgs e)
        {
            if (SelectedNodes.Count != 1)
                return;

            SelectedNode.OnDoubleClick();
        }
		#endregion

		#region Static Functions
		/// <summary>
		/// Accepts the spellings "Name" and "Id" as well; any other name falls back to the Object
		/// header.
		/// </summary>
		public static string FindColumnName(string name)
		{
			if(name == "Object" || name == "Name")
				return DRAVEVIO.Robotics.Process.App.Resources.TreeColumn_Object;
			else if(name == "Reachability")
				return DRAVEVIO.Robotics.Process.App.Resources.TreeColumn_Reachability;
			else if(name == "Target Number")
				return DRAVEVIO.Robotics.Process.App.Resources.TreeColumn_TargetNumber;
			else if(name == "ID" || name == "Id")
				return DRAVEVIO.Robotics.Process.App.Resources.TreeColumn_ID;
			return DRAVEVIO.Robotics.Process.App.Resources.TreeColumn_Object;
		}

		/// <summary>
		/// Inverse of FindColumnName: turns a localized header back into its fixed name, so "Id"
		/// maps to the ID header and then back to "ID". Unknown headers give "Object".
		/// </summary>
		public static string FindColumnNameWithTranslation(string name)
		{
			if(name == Robotics.Process.App.Resources.TreeColumn_Object)
				return "Object";
			else if(name == Robotics.Process.App.Resources.TreeColumn_Reachability)
				return "Reachability";
			else if(name == Robotics.Process.App.Resources.TreeColumn_TargetNumber)
				return "Target Number";
			else if(name == Robotics.Process.App.Resources.TreeColumn_ID)
				return "ID";
			return "Object";
		}
		#endregion

		#region Component Designer generated code
		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Each node control binds by DataPropertyName to a property of the node objects and draws
		/// in its parent column. MultiSameParent limits multi-selection to siblings, which the
		/// Index ordering and drop logic above rely on.
		/// </summary>
		private void InitializeComponent()
		{
			m_treeView = new TreeViewAdv();
			treeColumn1 = new TreeColumn();
			treeColumn2 = new TreeColumn();
			treeColumn3 = new TreeColumn();
			treeColumn4 = new TreeColumn();
			_icon = new NodeIcon();
			_textBox = new NodeTextBox();
			_reachabilityTextBox = new NodeTextBox();
			_targetTextBox = new NodeTextBox();
			_idTextBox = new NodeTextBox();
			this.SuspendLayout();
			// 
			// m_treeView
			// 
			m_treeView.AllowDrop = true;
			m_treeView.BackColor = SystemColors.Window;
			m_treeView.Columns.Add(treeColumn1);
			m_treeView.Columns.Add(treeColumn2);
			m_treeView.Columns.Add(treeColumn3);
			m_treeView.Columns.Add(treeColumn4);
			m_treeView.DefaultToolTipProvider = null;
			m_treeView.DisplayDraggingNodes = true;
			m_treeView.Dock = DockStyle.Fill;
			m_treeView.DragDropMarkColor = Color.Black;
			m_treeView.FullRowSelect = true;
			m_treeView.LineColor = SystemColors.ControlDark;
			m_treeView.Location = new Point(0, 0);
			m_treeView.Model = null;
			m_treeView.Name = "m_treeView";
			m_treeView.NodeControls.Add(_icon);
			m_treeView.NodeControls.Add(_textBox);
			m_treeView.NodeControls.Add(_reachabilityTextBox);
			m_treeView.NodeControls.Add(_targetTextBox);
			m_treeView.NodeControls.Add(_idTextBox);
			m_treeView.SelectedNode = null;
			m_treeView.SelectionMode = TreeSelectionMode.MultiSameParent;
			m_treeView.Size = new Size(248, 253);
			m_treeView.TabIndex = 0;
			m_treeView.UseColumns = true;
			m_treeView.ItemDrag += new ItemDragEventHandler(m_treeView_ItemDrag);
			m_treeView.NodeMouseDoubleClick += new EventHandler<TreeNodeAdvMouseEventArgs>(m_treeView_NodeMouseDoubleClick);
			m_treeView.SelectionChanged += new EventHandler(m_treeView_SelectionChanged);
			m_treeView.DragDrop += new DragEventHandler(m_treeView_DragDrop);
			m_treeView.DragEnter += new DragEventHandler(m_treeView_DragEnter);
			m_treeView.DragOver += new DragEventHandler(m_treeView_DragOver);
			m_treeView.MouseDown += new MouseEventHandler(m_treeView_MouseDown);
			// 
			// treeColumn1
			// 
			treeColumn1.Header = "Object";
			treeColumn1.SortOrder = SortOrder.None;
			treeColumn1.TooltipText = null;
			treeColumn1.Width = 200;
			// 
			// treeColumn2
			// 
			treeColumn2.Header = "Reachability";
			treeColumn2.SortOrder = SortOrder.None;
			treeColumn2.TooltipText = null;
			treeColumn2.Width = 70;
			// 
			// treeColumn3
			// 
			treeColumn3.Header = "Target Number";
			treeColumn3.SortOrder = SortOrder.None;
			treeColumn3.TooltipText = null;
			treeColumn3.Width = 84;
			// 
			// treeColumn4
			// 
			treeColumn4.Header = "ID";
			treeColumn4.SortOrder = SortOrder.None;
			treeColumn4.TooltipText = null;
			// 
			// _icon
			// 
			_icon.DataPropertyName = "Icon";
			_icon.LeftMargin = 1;
			_icon.ParentColumn = treeColumn1;
			_icon.ScaleMode = ImageScaleMode.Clip;
			// 
			// _textBox
			// 
			_textBox.DataPropertyName = "Text";
			_textBox.IncrementalSearchEnabled = true;
			_textBox.LeftMargin = 3;
			_textBox.ParentColumn = treeColumn1;
			// 
			// _reachabilityTextBox
			// 
			_reachabilityTextBox.DataPropertyName = "ReachabilityText";
			_reachabilityTextBox.IncrementalSearchEnabled = true;
			_reachabilityTextBox.LeftMargin = 3;
			_reachabilityTextBox.ParentColumn = treeColumn2;
			// 
			// _targetTextBox
			// 
			_targetTextBox.DataPropertyName = "TargetNumberText";
			_targetTextBox.IncrementalSearchEnabled = true;
			_targetTextBox.LeftMargin = 3;
			_targetTextBox.ParentColumn = treeColumn3;
			// 
			// _idTextBox
			// 
			_idTextBox.DataPropertyName = "IDText";
			_idTextBox.IncrementalSearchEnabled = true;
			_idTextBox.LeftMargin = 3;
			_idTextBox.ParentColumn = treeColumn4;
			// 
			// CAMTreeView
			// 
			this.AutoScaleDimensions = new SizeF(6F, 13F);
			this.AutoScaleMode = AutoScaleMode.Font;
			this.Controls.Add(m_treeView);
			this.Name = "CAMTreeView";
			this.Size = new Size(248, 253);
			this.ResumeLayout(false);
		}
		#endregion
	}
}
