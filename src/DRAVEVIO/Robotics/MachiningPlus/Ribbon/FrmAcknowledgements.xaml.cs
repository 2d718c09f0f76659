/*
 * Code-behind for a WPF user control; its constructor only loads the XAML-defined content.
 */
using System.Windows;
using System.Windows.Controls;

namespace DRAVEVIO.Robotics.MachiningPlus.Ribbon
{
    /// <summary>
    /// Interaction logic for frmAcknowledgements.xaml
    /// </summary>
    public partial class FrmAcknowledgements : UserControl
    {
        public FrmAcknowledgements()
        {
            InitializeComponent();
        }
    }
}
