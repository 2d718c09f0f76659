/*
 * Dialog that lets the user review a set of edges, drop unwanted ones, and confirm the rest. The
 * edges fill a multi-select list. Two temporary previews draw the selected edges in red and all
 * other listed edges in yellow, and every selection change or deletion redraws both. OK passes the
 * remaining edges to the confirm event, then clears both previews and closes. Cancel closes and
 * clears the previews without raising the event.
 */
namespace DRAVEVIO.Robotics.MachiningPlus
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Windows.Forms;
    using System.Drawing;
    using System.Linq;
    using DRAVEVIO.Robotics.RobotStudio.Stations;
    using System.Diagnostics;

    public class FmConfirmEdges : Form
    {
        private IContainer components = null;
        private ListBox m_lbEdges;
        private Button m_btnOK;
        private Button m_btnCancel;
        private Button m_btnDel;

        /// <summary>
        /// Draws the unselected listed edges in yellow.
        /// </summary>
        TempPreview previewAll = new TempPreview();
        /// <summary>
        /// Draws the selected edges in red.
        /// </summary>
        TempPreview previewSelected = new TempPreview();
        /// <summary>
        /// Adds the given edges to the list in their given order and draws the initial preview,
        /// where nothing is selected yet.
        /// </summary>
        public FmConfirmEdges(Edge[] edges)
        {
            InitializeComponent();
            this.Text = DRAVEVIO.Robotics.Process.App.Resources.ConfirmEdges;
            m_btnOK.Text = DRAVEVIO.Robotics.Process.App.Resources.OK;
            m_btnCancel.Text = DRAVEVIO.Robotics.Process.App.Resources.Cancel;

            m_btnDel.Image = ResManager.GetImage("_09_Context_Menu_Delete_28_28");
            
            m_lbEdges.Items.AddRange(edges);
            this._updatePreview();
        }

        /// <summary>
        /// Splits the list into selected and unselected edges so that each edge is drawn exactly
        /// once. For example, with items A, B and C and only B selected, B is drawn red and A and C
        /// are drawn yellow.
        /// </summary>
        private void _updatePreview()
        {
            List<Edge> edgesSel = new List<Edge>();

            foreach (var s in m_lbEdges.SelectedItems)
            {
                if (s is Edge)
                {
                    edgesSel.Add(s as Edge);
                }
            }

            List<Edge> edgesAll = new List<Edge>();
            foreach (var s in m_lbEdges.Items)
            {
                // Skipping selected edges keeps them from being drawn again in yellow over the
                // red.
                if (s is Edge && !edgesSel.Contains(s))
                {
                    edgesAll.Add(s as Edge);
                }
            }

            this._previewEdges(this.previewSelected, edgesSel.ToArray(), Color.Red);
            this._previewEdges(this.previewAll, edgesAll.ToArray(), Color.Yellow);
            
        }

        /// <summary>
        /// Clears the preview first, so an empty set erases whatever was drawn before.
        /// </summary>
        void _previewEdges(TempPreview preview, Edge[] edges, Color col)
	    {
            preview.Clear();
            if (edges == null || edges.Length <= 0)
            {
                return;
            }
            if (preview == null)
                return;
            preview.DrawEdgePreview(edges, col);
	    }

        private void m_lbEdges_SelectedIndexChanged(object sender, EventArgs e)
        {
            this._updatePreview();
        }

        private void m_btnDel_Click(object sender, EventArgs e)
        {
            // Collects the selection first so that removing items does not change the
            // SelectedItems collection while it is being looped over.
            var listSel = new List<Edge>();
            foreach (var o in m_lbEdges.SelectedItems)
            {
                if (o is Edge)
                {
                    listSel.Add(o as Edge);
                }
            }
            foreach (var o in listSel)
            {
                if (m_lbEdges.Items.Contains(o))
                {
                    m_lbEdges.Items.Remove(o);
                }
            }
            // Redraws the previews so that removed edges disappear from both of them.
            this._updatePreview();
        }

        private void m_btnOK_Click(object sender, EventArgs e)
        {
            // Gathers whatever edges are still listed, so any deletions made in the dialog are
            // reflected in what is confirmed.
            var listEdge = new List<Edge>();
            foreach (var o in m_lbEdges.Items)
            {
                if (o is Edge)
                {
                    listEdge.Add(o as Edge);
                }
            }
            // The event is null when nothing has subscribed, and in that case OK only clears the
            // previews and closes.
            if (this.confirm !=null)
            {
                this.confirm(listEdge.ToArray());
            }
            this._clean();
            this.Close();
        }
        private void m_btnCancel_Click(object sender, EventArgs e)
        {
            this.Close();
            this._clean();
        }
        private void _clean()
        {
            this.previewAll.Clear();
            this.previewSelected.Clear();
        }

        /// <summary>
        /// Raised by OK with the edges still listed; not raised on Cancel.
        /// </summary>
        public event ConfirmEdges confirm;
        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.m_lbEdges = new System.Windows.Forms.ListBox();
            this.m_btnOK = new System.Windows.Forms.Button();
            this.m_btnCancel = new System.Windows.Forms.Button();
            this.m_btnDel = new System.Windows.Forms.Button();
            this.panel1 = new System.Windows.Forms.Panel();
            this.SuspendLayout();
            // 
            // m_lbEdges
            // 
            this.m_lbEdges.Dock = System.Windows.Forms.DockStyle.Top;
            this.m_lbEdges.FormattingEnabled = true;
            this.m_lbEdges.Location = new System.Drawing.Point(0, 0);
            this.m_lbEdges.Name = "m_lbEdges";
            this.m_lbEdges.SelectionMode = System.Windows.Forms.SelectionMode.MultiExtended;
            this.m_lbEdges.Size = new System.Drawing.Size(204, 173);
            this.m_lbEdges.TabIndex = 0;
            this.m_lbEdges.SelectedIndexChanged += new System.EventHandler(this.m_lbEdges_SelectedIndexChanged);
            // 
            // m_btnOK
            // 
            this.m_btnOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.m_btnOK.Location = new System.Drawing.Point(46, 218);
            this.m_btnOK.Name = "m_btnOK";
            this.m_btnOK.Size = new System.Drawing.Size(75, 23);
            this.m_btnOK.TabIndex = 1;
            this.m_btnOK.Text = "OK";
            this.m_btnOK.UseVisualStyleBackColor = true;
            this.m_btnOK.Click += new System.EventHandler(this.m_btnOK_Click);
            // 
            // m_btnCancel
            // 
            this.m_btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.m_btnCancel.Location = new System.Drawing.Point(127, 218);
            this.m_btnCancel.Name = "m_btnCancel";
            this.m_btnCancel.Size = new System.Drawing.Size(75, 23);
            this.m_btnCancel.TabIndex = 2;
            this.m_btnCancel.Text = "Cancel";
            this.m_btnCancel.UseVisualStyleBackColor = true;
            this.m_btnCancel.Click += new System.EventHandler(this.m_btnCancel_Click);
            // 
            // m_btnDel
            // 
            this.m_btnDel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.m_btnDel.Location = new System.Drawing.Point(168, 176);
            this.m_btnDel.Name = "m_btnDel";
            this.m_btnDel.Size = new System.Drawing.Size(32, 32);
            this.m_btnDel.TabIndex = 3;
            this.m_btnDel.UseVisualStyleBackColor = true;
            this.m_btnDel.Click += new System.EventHandler(this.m_btnDel_Click);
            // 
            // panel1
            // 
            this.panel1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.panel1.BackColor = System.Drawing.SystemColors.ButtonShadow;
            this.panel1.Location = new System.Drawing.Point(0, 211);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(204, 1);
            this.panel1.TabIndex = 4;
            // 
            // FmConfirmEdges
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(204, 243);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.m_btnDel);
            this.Controls.Add(this.m_btnCancel);
            this.Controls.Add(this.m_btnOK);
            this.Controls.Add(this.m_lbEdges);
            this.Name = "FmConfirmEdges";
            this.Text = "Confirm Edges";
            this.ResumeLayout(false);


        }

        private Panel panel1;
    }
}
