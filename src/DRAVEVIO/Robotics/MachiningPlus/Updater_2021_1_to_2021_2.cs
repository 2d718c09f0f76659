/*
 * Upgrades loaded CAM data between the version pair given to the base constructor. It walks each
 * operation directly under each program group at the program root. Every instruction node gets
 * empty pre- and post-event lists and a default zone info where those are null, and each
 * operation's interpolation method is set to offline_calcu.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using DRAVEVIO.Robotics.MachiningApplication;
using DRAVEVIO.Robotics.Process.App;
using DRAVEVIO.Robotics.Process.Machining;

namespace DRAVEVIO.Robotics.MachiningPlus
{
	public class Updater_2021_1_to_2021_2 : Updater
	{
        public Updater_2021_1_to_2021_2() : base("2021.1","2021.2") { }

		public override bool Update()
        {
            foreach (CAMObject child in CAMSetup.Instance.ProgramRoot.Children)
            {
                CAMProgramGroup program = child as CAMProgramGroup;
                if (program != null)
                {
                    foreach (CAMObject grandChild in program.Children)
                    {
                        CAMOperation operation = grandChild as CAMOperation;
                        if (operation != null)
                        {
                            // Only null members are filled, so values already present are kept and
                            // a second run changes nothing further.
                            foreach (CAMInstructionNode node in operation.CAMPath)
                            {
                                if (node.Pre_Events == null)
                                {
                                    node.Pre_Events = new System.Collections.Generic.List<PathEvent>();
                                }
                                if (node.Post_Events == null)
                                {
                                    node.Post_Events = new System.Collections.Generic.List<PathEvent>();
                                }
                                if (node.Zoneinfo == null)
                                {
                                    node.Zoneinfo = new Zoneinfo();
                                }
                            }
                            operation.InterMethod = InterpolationMethod.offline_calcu;
                        }
                    }
                }
            }
            // Reports success unconditionally; nothing in the walk returns false.
            return true;
        }
    }
}
