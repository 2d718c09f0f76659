using System.Windows.Forms;

namespace DRAVEVIO.Robotics.Process.PathEdit
{
    partial class LineGraphView
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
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
        void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this._xLabel = new System.Windows.Forms.Label();
            this._contextMenuStrip = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.deleteKeyNodeToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this._contextMenuStrip.SuspendLayout();
            this.SuspendLayout();
            // 
            // _xLabel
            // 
            this._xLabel.AutoSize = true;
            this._xLabel.BackColor = System.Drawing.Color.Red;
            this._xLabel.ForeColor = System.Drawing.Color.White;
            this._xLabel.Location = new System.Drawing.Point(306, 218);
            this._xLabel.Name = "_xLabel";
            this._xLabel.Size = new System.Drawing.Size(44, 13);
            this._xLabel.TabIndex = 0;
            this._xLabel.Text = "_xLabel";
            this._xLabel.MouseDown += new System.Windows.Forms.MouseEventHandler(this._xLabel_MouseDown);
            // 
            // _contextMenuStrip
            // 
            this._contextMenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.deleteKeyNodeToolStripMenuItem});
            this._contextMenuStrip.Name = "_contextMenuStrip";
            this._contextMenuStrip.Size = new System.Drawing.Size(162, 26);
            // 
            // deleteKeyNodeToolStripMenuItem
            // 
            this.deleteKeyNodeToolStripMenuItem.Name = "deleteKeyNodeToolStripMenuItem";
            this.deleteKeyNodeToolStripMenuItem.Size = new System.Drawing.Size(161, 22);
            this.deleteKeyNodeToolStripMenuItem.Text = "Delete Key Node";
            this.deleteKeyNodeToolStripMenuItem.Click += new System.EventHandler(this.deleteKeyNodeToolStripMenuItem_Click);
            // 
            // LineGraphView
            // 
            this.Controls.Add(this._xLabel);
            this.Name = "LineGraphView";
            this.Size = new System.Drawing.Size(384, 275);
            this._contextMenuStrip.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label _xLabel;
        private ContextMenuStrip _contextMenuStrip;
        private ToolStripMenuItem deleteKeyNodeToolStripMenuItem;
    }
}
