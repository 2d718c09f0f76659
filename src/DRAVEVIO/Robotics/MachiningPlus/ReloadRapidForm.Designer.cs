namespace DRAVEVIO.Robotics.MachiningPlus
{
    partial class ReloadRapidForm
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.reloadRapidTreeView1 = new ReloadRapidTreeView();
            this.SuspendLayout();
            // 
            // reloadRapidTreeView1
            // 
            this.reloadRapidTreeView1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.reloadRapidTreeView1.Location = new System.Drawing.Point(0, 0);
            this.reloadRapidTreeView1.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.reloadRapidTreeView1.Name = "reloadRapidTreeView1";
            this.reloadRapidTreeView1.Size = new System.Drawing.Size(560, 402);
            this.reloadRapidTreeView1.TabIndex = 0;
            this.reloadRapidTreeView1.Load += new System.EventHandler(this.reloadRapidTreeView1_Load);
            // 
            // ReloadRapidForm
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.AutoScroll = true;
            this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.ClientSize = new System.Drawing.Size(560, 402);
            this.Controls.Add(this.reloadRapidTreeView1);
            this.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.Name = "ReloadRapidForm";
            this.Text = "Reload to Station";
            this.ResumeLayout(false);
        }

        private ReloadRapidTreeView reloadRapidTreeView1;
    }
}
