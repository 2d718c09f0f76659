/*
 * Moves each work object's single safe-plane height and withdraw distance into its safe-plane list
 * as one uniquely named plane along the Z axis, then zeroes both old fields.
 */
using System.Windows.Forms;
using DRAVEVIO.Robotics.MachiningApplication;
using DRAVEVIO.Robotics.Math;
using DRAVEVIO.Robotics.Process.App;
using DRAVEVIO.Robotics.Process.Machining;

namespace DRAVEVIO.Robotics.MachiningPlus
{
    public class Updater_6_03_01_to_6_04 : Updater
    {
        public Updater_6_03_01_to_6_04() : base("6.03.01", "6.04") { }

        public override bool Update()
        {
            CAMWorkobject[] array = CAMSetup.Instance.GetAllCAMWobj();
            if (array != null && array.Length > 0)
            {
                foreach (CAMWorkobject wobj in array)
                {
                    // A work object with both values at 0 gets no plane added, while height 50
                    // with withdraw 0 still adds one. The zeroing below runs either way.
                    if (wobj.SafePlaneHeight != 0 || wobj.SafePlaneWithdrawDistance != 0)
                    {
                        wobj.SafePlaneList.Add(new SafePlane(SyntaxChecker.GetUniqueSafePlaneName(wobj), Vector3.ZVector, wobj.SafePlaneHeight,wobj.SafePlaneWithdrawDistance));
                    }
                    wobj.SafePlaneHeight = 0;
                    wobj.SafePlaneWithdrawDistance = 0;
                }
            }
            return true;
        }
    }
}
