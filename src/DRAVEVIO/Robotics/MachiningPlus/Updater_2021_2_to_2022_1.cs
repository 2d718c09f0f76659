/*
 * An upgrade step that sets the interpolation method to offline_calcu on every operation found
 * directly under each program group at the program root. Children of other types are skipped, and
 * it reports success unconditionally.
 */
using System.Windows.Forms;
using DRAVEVIO.Robotics.MachiningApplication;
using DRAVEVIO.Robotics.Process.App;
using DRAVEVIO.Robotics.Process.Machining;

namespace DRAVEVIO.Robotics.MachiningPlus
{
	public class Updater_2021_2_to_2022_1 : Updater
	{
        public Updater_2021_2_to_2022_1() : base("2021.2","2022.1") { }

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
                            // Overwrites whatever method was set before, not only unset ones.
                            operation.InterMethod = InterpolationMethod.offline_calcu;
                        }
                    }
                }
            }
            return true;
        }
    }
}
