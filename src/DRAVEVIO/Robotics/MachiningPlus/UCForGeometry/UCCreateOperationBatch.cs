/*
 * Empty user control whose only behavior is laying out the designer's list box, combo box, button
 * and check box.
 */
using System.Windows.Forms;

namespace DRAVEVIO.Robotics.MachiningPlus.UCForGeometry
{
    public partial class UCCreateOperationBatch : UserControl
    {
        public UCCreateOperationBatch()
        {
            InitializeComponent();
        }
    }
}
