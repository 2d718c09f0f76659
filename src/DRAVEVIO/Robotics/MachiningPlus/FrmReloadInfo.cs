/*
 * Builds a plain-text reload report and shows it in a read-only, scrollable text box above OK and
 * Cancel buttons. All the work happens in the constructor. For each reloaded operation it lists
 * the matched files and the counts of targets and instructions. It then adds one failure entry for
 * each operation that matched no file.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using DRAVEVIO.Robotics.AppFx;
using DRAVEVIO.Robotics.MachiningApplication;
using DRAVEVIO.Robotics.Process.App;
using DRAVEVIO.Robotics.RobotStudio.Stations;
using AppResources = DRAVEVIO.Robotics.Process.App.Resources;

namespace DRAVEVIO.Robotics.MachiningPlus
{
    public partial class FrmReloadInfo : Form
    {
        #region Init
        public FrmReloadInfo(List<targetfileInfo> setinfolist, List<CAMOperation> nofileOpr)
        {
            InitializeComponent();

            // Localized strings replace the placeholder captions set by the designer, so
            // InitializeComponent must run first.
            this.Text = AppResources.ReloadInfo;
            BtnOK.Text = AppResources.OK;
            BtnCancel.Text = AppResources.Cancel;

            string InfoString = "";
            // The operation name starts each entry, its details are indented four spaces and file
            // names eight. Word wrap is off, so each line stays on one row and long file paths
            // scroll sideways.
            foreach (targetfileInfo temp in setinfolist)
            {
                string str = temp.opr.Name + ":" + Environment.NewLine;
                str = str + "    Reload OK" + Environment.NewLine;
                str = str + "    File(s):" + Environment.NewLine;
                foreach (string file in temp.filenames)
                {
                    str = str + "        " + file + Environment.NewLine;
                }

                str = str + "    " + temp.resettargets.Count + " point(s) will be reset." + Environment.NewLine;
                str = str + "    " + temp.sametargets.Count + " point(s) needn't reset." + Environment.NewLine;
                str = str + "    " + temp.errortargets.Count + " point(s) parse error." + Environment.NewLine;
                str = str + "    " + temp.lostInstructions.Count + " instruction(s) will be removed." + Environment.NewLine;

                InfoString += str;
            }

            foreach (CAMOperation opr in nofileOpr)
            {
                string str = opr.Name + ":" + Environment.NewLine;
                str = str + "    Reload faild" + Environment.NewLine;
                str = str + "    Error:" + opr.Name + " doesn't match any files." + Environment.NewLine;
                InfoString += str;
            }

            // If both lists are empty, the text box is left blank.
            this.TextInfo.Text = InfoString;
        }
        #endregion Init
    }
}
