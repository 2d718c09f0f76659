/*
 * Builds the tool model for the emulation, either from the CAM object through AssignKeyPart or
 * from the chosen part's Copy. It then reduces the model to one solid body and paints it opaque
 * gray. Dispose takes it out of the active station and deletes it.
 */
using DRAVEVIO.Robotics.MachiningApplication;
using DRAVEVIO.Robotics.Math;
using DRAVEVIO.Robotics.RobotStudio;
using DRAVEVIO.Robotics.RobotStudio.Stations;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;




namespace DRAVEVIO.Robotics.Process.Emulator
{
    public partial class EmuToolItem : EmulatorItem
    {
        /// <summary>
        /// Using CAMObj's toolmodel
        /// </summary>
        public bool UseDefault { get; set; }

        /// <summary>
        /// Using default model from camoject or not
        /// If Default True, there will be a Model from the camobject
        /// </summary>
        public EmuToolItem(Part res, bool useCAMTool, CAMObject data)
        {
            UseDefault = useCAMTool;
            if (useCAMTool)
            {
                KeyPart = AssignKeyPart(data);
 
            }
            else
            {
                // A null part leaves KeyPart null, which later makes CAMEmulator.CanRun false and
                // stops the start.
                KeyPart = res == null ? null : res.Copy() as Part;
            }
            KeepSolidThenJoinAll(KeyPart);
            
            if (KeyPart != null)
            {
                KeyPart.Opacity = 1.0;
                KeyPart.Color = System.Drawing.Color.FromArgb(128, 128, 128);
            }
        }


        public void Dispose()
        {
            if (KeyPart == null) return;
            Station.ActiveStation.GraphicComponents.Remove(KeyPart);
            KeyPart.Delete();
            
        }
    }


}
