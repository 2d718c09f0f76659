/*
 * Wraps a workpiece part. The original stays in OriginPart, and a separate key part is built in
 * the emulator storage group from copies of its bodies, then reduced to one solid body.
 */
using DRAVEVIO.Robotics.Math;
using DRAVEVIO.Robotics.RobotStudio.Stations;
using System.Windows.Forms;



namespace DRAVEVIO.Robotics.Process.Emulator
{
    public class EmuWorkPieceItem : EmulatorItem
    {
        public Part OriginPart { get; set; }        

        public EmuWorkPieceItem(Part res)
        {
            OriginPart = res;            
            KeyPart = AssignKeyPart(res);
            KeepSolidThenJoinAll(KeyPart);
        }


        /// <summary>
        /// Returns null for a null part. Otherwise the new part takes the source's global matrix,
        /// and each body copy is moved into it.
        /// </summary>
        private Part AssignKeyPart( Part res)
        {
            if(res==null)
                return null;
            Part _emuItem = new Part();
            _emuItem.Name = GetModelName();
            _emuItem.Visible = true;          
            _emuItem.Transform.GlobalMatrix = res.Transform.GlobalMatrix;

            foreach (object o in res.Bodies)
            {
               
                Body body = (o as Body).Copy() as Body;
                body.MoveToPart(_emuItem);
               
            }
            EmulatorHelper.CheckStorage().GraphicComponents.Add(_emuItem);

            return _emuItem;
        }
    }
}
