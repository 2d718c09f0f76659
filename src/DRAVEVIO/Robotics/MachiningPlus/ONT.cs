/*
 * Hosts the three CAM tree views (geometry, tool, program), each on its own tab page. The control
 * has one shared instance, created on first access to Instance. The views are kept in a list in
 * the same order as the tabs, so the tab's SelectedIndex picks the current view. Bulk update,
 * status and enable calls loop over all three views. When the user switches tabs, the object
 * selected in the previous view is selected again in the new view if that view has a node for it.
 */
namespace DRAVEVIO.Robotics.MachiningPlus
{
    using System;
    using System.ComponentModel;
    using System.Collections.Generic;
    using System.Drawing;
    using System.Data;
    using System.Windows.Forms;
    using DRAVEVIO.Robotics.Controllers.MotionDomain;
    using DRAVEVIO.Robotics.Math;
    using Aga.Controls.Tree;
    using DRAVEVIO.Robotics.MachiningApplication;


    /// <summary>
    /// This controll is very special. There can be only one of it in the application.
    /// Hence this is implemented as a singleton.
    /// </summary>
    public class ONT : System.Windows.Forms.UserControl
    {
        /// <summary>
        /// Holds the instance behind Instance. It is null until the first get and again after
        /// DestroyONT or a null set.
        /// </summary>
        private static ONT _ont = null;
        /// <summary>
        /// The index order is geometry 0, tool 1, program 2, matching the tab order. CurrentView
        /// and the three typed view properties depend on this order.
        /// </summary>
        private List<CAMTreeView> _treeViews;

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.TabControl m_tab;
        private System.Windows.Forms.TabPage tabPage1;
        private System.Windows.Forms.TabPage tabPage2;
        private System.Windows.Forms.TabPage tabPage3;
        private System.Windows.Forms.ContextMenuStrip m_contextMenu;
        private System.Windows.Forms.ToolStripMenuItem editGeometryToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem exportToModelingToolStripMenuItem;
        private ToolStripMenuItem deleteToolStripMenuItem;
        private GeometryView m_geomView;
        private ToolView m_toolView;
        private ProgramView m_programView;

        /// <summary>
        /// The getter builds a new control when the field is null, so after setting null the next
        /// read creates a fresh ONT.
        /// </summary>
        public static ONT Instance
        {
            get
            {
                if (_ont == null)
                {
                    _ont = new ONT();
                }
                return _ont;
            }
            set
            {
                _ont = value;
            }
        }

        /// <summary>
        /// The constructor sets this to an empty list.
        /// </summary>
        public List<NodeCAM> CopiedObjs
        {
            get;
            set;
        }


        
        /// <summary>
        /// Holds the view that was current before the last tab change. The tab handler reads its
        /// selection before switching it to the new current view.
        /// </summary>
        public CAMTreeView PreviousView {
            get;
            set;
        }
        
        /// <summary>
        /// This indexes the list by the tab's SelectedIndex. If no tab is selected the index is -1
        /// and the list indexer throws ArgumentOutOfRangeException.
        /// </summary>
        public CAMTreeView CurrentView
        {
            get
            {
                return _treeViews[this.m_tab.SelectedIndex];
            }
        }

        /// <summary>
        /// The as cast gives null if the first list entry is not a GeometryView.
        /// </summary>
        public GeometryView GeometryView
        {
            get
            {
                return this._treeViews[0] as GeometryView;
            }
        }

        public ToolView ToolView
        {
            get
            {
                return this._treeViews[1] as ToolView;
            }
        }

        public ProgramView ProgramView
        {
            get
            {
                return this._treeViews[2] as ProgramView;
            }
        }

        /// <summary>
        /// This follows the active tab, so its value changes when the user switches tabs.
        /// </summary>
        public NodeCAM SelectedNode
        {
            get
            {
                return this.CurrentView.SelectedNode;
            }
        }

        protected ONT()
        {
            // This call is required by the Windows.Forms Designer.
            InitializeComponent();

            // Language support
            tabPage1.Text = DRAVEVIO.Robotics.Process.App.Resources.Geometry;
            tabPage2.Text = DRAVEVIO.Robotics.Process.App.Resources.Tool;
            tabPage3.Text = DRAVEVIO.Robotics.Process.App.Resources.Program;
            
            // Initialize the views
            this._treeViews = new List<CAMTreeView>();
            // The add order must match the tab page order set in InitializeComponent.
            this._treeViews.Add(m_geomView);
			this._treeViews.Add(m_toolView);
			this._treeViews.Add(m_programView);

            // Update columns. This is needed since we use a special 
            // implementation of ColumnHeader.
            foreach (CAMTreeView treeView in this._treeViews)
            {
                // Each view rebuilds its columns here, after the designer has created it.
                treeView.UpdateColumns();

            }

            // This must come after the list is filled, because CurrentView reads it.
            // InitializeComponent sets SelectedIndex to 0, so PreviousView starts as the geometry
            // view.
            this.PreviousView = this.CurrentView;

            // Message passing architecture... 
            this.m_geomView.GetNodeSuffixType = new NodeSuffix(this._getNodeSuffixType);
            this.m_toolView.GetNodeSuffixType = new NodeSuffix(this._getNodeSuffixType);
            this.m_programView.GetNodeSuffixType = new NodeSuffix(this._getNodeSuffixType);
            this.CopiedObjs = new List<NodeCAM>();

        }   

        // API for setting and getting info from ONT

        public void UpdateTree()
        {
            foreach (CAMTreeView view in _treeViews)
            {
                view.UpdateTreeView();
            }
        }
        
        /// <summary>
        /// Views are compared by reference, so only the view on the active tab is skipped.
        /// </summary>
        public void UpdateOtherTreeViews() {
            foreach (CAMTreeView view in _treeViews)
            {
                if (view != CurrentView)
                    view.UpdateTreeView();
            }
        }

        public void UpdateStatus()
        {
            foreach (CAMTreeView view in _treeViews)
            {
                view.UpdateStatus();
            }
        }

        public void UpdateGeometryView()
        {
            m_geomView.UpdateTreeView();
        }

        public void UpdateToolView()
        {
            m_toolView.UpdateTreeView();
        }

        public void UpdateProgramView()
        {
            m_programView.UpdateTreeView();
        }

        #region External interface

        /// <summary>
        /// Get valid possible parents for the node in GeometryView
        /// </summary>
        /// <param name="node">The node to evaluate</param>
        /// <returns>Valid possible parents for the node</returns>
        public NodeCAM[] GetValidParentsInGeomView(NodeCAM node)
        {
            return this.m_geomView.GetValidParents(node);
        }

        /// <summary>
        /// Get valid possible parents for the node in ToolView
        /// </summary>
        /// <param name="node">The node to evaluate</param>
        /// <returns>Valid possible parents for the node</returns>
        public NodeCAM[] GetValidParentsInToolView(NodeCAM node)
        {
            return this.m_toolView.GetValidParents(node);
        }

        /// <summary>
        /// Get valid possible parents for the node in ProgramView
        /// </summary>
        /// <param name="node">The node to evaluate</param>
        /// <returns>Valid possible parents for the node</returns>
        public NodeCAM[] GetValidParentsInProgramView(NodeCAM node)
        {
            return this.m_programView.GetValidParents(node);
        }
        #endregion

        #region Internal events

        /// <summary>
        /// For example, if a node is selected in the geometry view and the user switches to the
        /// tool tab, the node's Tag object is kept. That node is then unselected and cleared. Next,
        /// the tool view is searched for a node holding the same object. PreviousView is updated
        /// even when nothing was selected.
        /// </summary>
        private void m_tab_SelectedIndexChanged(object sender, EventArgs e)
        {
            CAMObject previous = null;

            if (this.PreviousView.SelectedNode != null)
            {
                previous = this.PreviousView.SelectedNode.Tag;
                this.PreviousView.SelectedNode.OnUnselect();
                this.PreviousView.SelectedNode = null;
            }

            this.SelectObjectInCurrentView(previous);

            this.PreviousView = this.CurrentView;
        }
        /// <summary>
        /// Returns true only when the current view has a node for obj. If obj is null or no node is
        /// found, it returns false and the current view's selection is left as it was.
        /// </summary>
        public bool SelectObjectInCurrentView(CAMObject obj)
        {
            if (obj == null)
            {
                return false;
            }

            NodeCAM newSelected = this.CurrentView.FindNodeByObject(obj);

            if (newSelected != null)
            {
                this.CurrentView.SelectedNode = newSelected;
                newSelected.OnSelect();

                return true;
            }

            return false;
        }

        #endregion

        #region Node Tag-based suffixing and visibility

        /// <summary>
        /// Get the suffix type used to mark nodes.
        /// </summary>
        private NodeSuffixType _getNodeSuffixType()
        {
            return NodeSuffixType.ShowSolvability;
        }

        #endregion
        
        public void EnableONT(bool enable)
        {
            foreach (CAMTreeView view in _treeViews)
            {
                // Node enabling starts from the model's top-level nodes. The view control itself
                // is then enabled or disabled as well.
                view.EnableNodes(view.Model.Nodes, enable);

                view.Enabled = enable;
	        }
        }


        /// <summary>
        /// Apply parameter updated to relevant surface.
        /// </summary>
        public void UpdatePathPreview() {
            // Update the preview of all shown operations

            CAMTreeView currView = this.CurrentView; 
            // Only the current view is walked. Every operation node under each top-level node is
            // visited, but only those with a shown preview are refreshed.
            foreach (NodeCAM node in currView.Model.Nodes) 
            {
                foreach (NodeOperation oprNode in CAMTreeView.GetNodeOprRecursively(node))
                {
                    if (oprNode.PathPreviewShown)
                    {
                        
                        oprNode.RefreshPreview();
                    
                    }
                }
            }        
        }
        /// <summary>
        /// Try destroy the singleton object.
        /// </summary>
        public void DestroyONT()
        {       
            // This only clears the static reference; the existing control is not disposed. The
            // next Instance get builds a new one.
            ONT._ont = null;
        }
        private void m_tab_KeyDown(object sender, KeyEventArgs e)
        {
        }

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Disposing components also disposes the context menu that was created with it.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code
        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.m_contextMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.editGeometryToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.exportToModelingToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.deleteToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.m_tab = new System.Windows.Forms.TabControl();
            this.tabPage1 = new System.Windows.Forms.TabPage();
            this.tabPage2 = new System.Windows.Forms.TabPage();
            this.tabPage3 = new System.Windows.Forms.TabPage();
            this.m_geomView = new GeometryView();
            this.m_toolView = new ToolView();
            this.m_programView = new ProgramView();
            this.m_contextMenu.SuspendLayout();
            this.m_tab.SuspendLayout();
            this.tabPage1.SuspendLayout();
            this.tabPage2.SuspendLayout();
            this.tabPage3.SuspendLayout();
            this.SuspendLayout();
            // 
            // m_contextMenu
            // 
            this.m_contextMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.editGeometryToolStripMenuItem,
            this.exportToModelingToolStripMenuItem,
            this.deleteToolStripMenuItem});
            this.m_contextMenu.Name = "m_contextMenu";
            this.m_contextMenu.Size = new System.Drawing.Size(176, 70);
            // 
            // editGeometryToolStripMenuItem
            // 
            this.editGeometryToolStripMenuItem.Name = "editGeometryToolStripMenuItem";
            this.editGeometryToolStripMenuItem.Size = new System.Drawing.Size(175, 22);
            this.editGeometryToolStripMenuItem.Text = "Edit Geometry";
            // 
            // exportToModelingToolStripMenuItem
            // 
            this.exportToModelingToolStripMenuItem.Name = "exportToModelingToolStripMenuItem";
            this.exportToModelingToolStripMenuItem.Size = new System.Drawing.Size(175, 22);
            this.exportToModelingToolStripMenuItem.Text = "Export to Modeling";
            // 
            // deleteToolStripMenuItem
            // 
            this.deleteToolStripMenuItem.Name = "deleteToolStripMenuItem";
            this.deleteToolStripMenuItem.Size = new System.Drawing.Size(175, 22);
            this.deleteToolStripMenuItem.Text = "Delete";
            // 
            // m_tab
            // 
            this.m_tab.Controls.Add(this.tabPage1);
            this.m_tab.Controls.Add(this.tabPage2);
            this.m_tab.Controls.Add(this.tabPage3);
            this.m_tab.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_tab.Location = new System.Drawing.Point(0, 0);
            this.m_tab.Name = "m_tab";
            this.m_tab.SelectedIndex = 0;
            this.m_tab.Size = new System.Drawing.Size(244, 636);
            this.m_tab.TabIndex = 1;
            this.m_tab.SelectedIndexChanged += new System.EventHandler(this.m_tab_SelectedIndexChanged);
            this.m_tab.KeyDown += new System.Windows.Forms.KeyEventHandler(this.m_tab_KeyDown);
            // 
            // tabPage1
            // 
            this.tabPage1.Controls.Add(this.m_geomView);
            this.tabPage1.Location = new System.Drawing.Point(4, 22);
            this.tabPage1.Name = "tabPage1";
            this.tabPage1.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage1.Size = new System.Drawing.Size(236, 610);
            this.tabPage1.TabIndex = 0;
            this.tabPage1.Text = "Geometry View";
            this.tabPage1.UseVisualStyleBackColor = true;
            // 
            // tabPage2
            // 
            this.tabPage2.Controls.Add(this.m_toolView);
            this.tabPage2.Location = new System.Drawing.Point(4, 22);
            this.tabPage2.Name = "tabPage2";
            this.tabPage2.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage2.Size = new System.Drawing.Size(236, 610);
            this.tabPage2.TabIndex = 1;
            this.tabPage2.Text = "Tool View";
            this.tabPage2.UseVisualStyleBackColor = true;
            // 
            // tabPage3
            // 
            this.tabPage3.Controls.Add(this.m_programView);
            this.tabPage3.Location = new System.Drawing.Point(4, 22);
            this.tabPage3.Name = "tabPage3";
            this.tabPage3.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage3.Size = new System.Drawing.Size(236, 610);
            this.tabPage3.TabIndex = 2;
            this.tabPage3.Text = "Program View";
            this.tabPage3.UseVisualStyleBackColor = true;
            // 
            // m_geomView
            // 
            this.m_geomView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_geomView.Location = new System.Drawing.Point(3, 3);
            this.m_geomView.Name = "m_geomView";
            this.m_geomView.SelectedNode = null;
            this.m_geomView.Size = new System.Drawing.Size(230, 604);
            this.m_geomView.Status = DRAVEVIO.Robotics.MachiningPlus.NodeStatus.Right;
            this.m_geomView.TabIndex = 0;
            // 
            // m_toolView
            // 
            this.m_toolView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_toolView.Location = new System.Drawing.Point(3, 3);
            this.m_toolView.Name = "m_toolView";
            this.m_toolView.SelectedNode = null;
            this.m_toolView.Size = new System.Drawing.Size(230, 604);
            this.m_toolView.Status = DRAVEVIO.Robotics.MachiningPlus.NodeStatus.Right;
            this.m_toolView.TabIndex = 0;
            // 
            // m_programView
            // 
            this.m_programView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_programView.Location = new System.Drawing.Point(3, 3);
            this.m_programView.Name = "m_programView";
            this.m_programView.SelectedNode = null;
            this.m_programView.Size = new System.Drawing.Size(230, 604);
            this.m_programView.Status = DRAVEVIO.Robotics.MachiningPlus.NodeStatus.Right;
            this.m_programView.TabIndex = 0;
            // 
            // ONT
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.m_tab);
            this.Name = "ONT";
            this.Size = new System.Drawing.Size(244, 636);
            this.m_contextMenu.ResumeLayout(false);
            this.m_tab.ResumeLayout(false);
            this.tabPage1.ResumeLayout(false);
            this.tabPage2.ResumeLayout(false);
            this.tabPage3.ResumeLayout(false);
            this.ResumeLayout(false);
        }
        #endregion
    }
}
