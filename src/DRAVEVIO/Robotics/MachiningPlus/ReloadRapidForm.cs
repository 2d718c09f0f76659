/*
 * Hosts the reload tree view filling the window and closes when the view raises CloseEvent, a
 * handler attached in the view's Load event.
 */
using System;
using System.Windows.Forms;

namespace DRAVEVIO.Robotics.MachiningPlus
{
    public partial class ReloadRapidForm : Form
    {
        public ReloadRapidForm()
        {
            InitializeComponent();
            this.Text = DRAVEVIO.Robotics.Process.App.Resources.ReloadRAPIDs;
        }

        private void reloadRapidTreeView1_Load(object sender, EventArgs e)
        {
            reloadRapidTreeView1.CloseEvent += new EventHandler(closeFormEvent);
        }

        private void closeFormEvent(object sender, EventArgs e)
        {
            Dispose();
            Close();
        }
    }
}
