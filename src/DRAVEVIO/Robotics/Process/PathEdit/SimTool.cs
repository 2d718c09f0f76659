/*
 * Draws a simple tool model from three temporary graphics: a cone, a cylinder, and a shorter
 * cylinder held as _handler. All three are positioned from a single matrix. Create builds the
 * shapes at identity and then sets Matrix, whose setter places all three. Attach binds them to a
 * work object, and Delete removes them.
 */
using DRAVEVIO.Robotics.RobotStudio.Stations;
using DRAVEVIO.Robotics.RobotStudio.Stations.Forms;
using DRAVEVIO.Robotics.Math;
using System.Drawing;

namespace DRAVEVIO.Robotics.Process.PathEdit
{
    public class SimTool
    {
        private SimTool()
        {
            Color color = Color.Gray;

            _handler = Station.ActiveStation.TemporaryGraphics.DrawCylinder(Matrix4.Identity, kRadius, -0.03, color);
            _cylinder = Station.ActiveStation.TemporaryGraphics.DrawCylinder(Matrix4.Identity, kRadius, -0.1, color);
            _cone = Station.ActiveStation.TemporaryGraphics.DrawCone(Matrix4.Identity, kRadius, kConeHeight, color);
            _workObj = null;
        }

        public static SimTool Create(Matrix4 mat)
        {
            SimTool obj = new SimTool();
            obj.Matrix = mat;
            return obj;
        }

        public Matrix4 Matrix
        {
            get
            {
                return _mat;
            }
            set
            {
                _mat = value;

                // The cone and cylinder sit kConeHeight (0.02) back along local Z from the tool
                // matrix. The handler sits a further 3 * 0.02 = 0.06 back, 0.08 in total, and is
                // turned a quarter turn (PI/2) about its own Y axis through its origin.
                Matrix4 planeMat = value;
                planeMat.TranslateLocal(new Vector3(0, 0, -kConeHeight));
                _cylinder.Matrix = planeMat;
                _cone.Matrix = planeMat;

                // reset tool position
                planeMat.TranslateLocal(new Vector3(0, 0, -3 * kConeHeight));
                planeMat.Rotate(planeMat.Translation, planeMat.GetAxisVector(Axis.Y), System.Math.PI/2);

                _handler.Matrix = planeMat;
            }
        }

        public void Delete()
        {
            // The shapes are removed from the station's temporary graphics only while a station is
            // active; they are deleted in either case.
            if (Station.ActiveStation != null)
            {
                Station.ActiveStation.TemporaryGraphics.Remove(_handler);
                Station.ActiveStation.TemporaryGraphics.Remove(_cylinder);
                Station.ActiveStation.TemporaryGraphics.Remove(_cone);
            }
            _handler.Delete();
            _cylinder.Delete();
            _cone.Delete();
        }

        public void Attach(RsWorkObject workObj)
        {
            // Re-attaches only when the work object changes; passing the same one again does
            // nothing.
            if (_workObj != workObj)
            {
                _workObj = workObj;
                _handler.Attach(workObj);
                _cylinder.Attach(workObj);
                _cone.Attach(workObj);
            }
        }
        #region member variables
        /// <summary>
        /// Radius shared by all three shapes.
        /// </summary>
        private const double kRadius = 0.005;
        private const double kConeHeight = 0.02;
        private TemporaryGraphic _handler;
        private TemporaryGraphic _cylinder;
        private TemporaryGraphic _cone;
        private Matrix4 _mat;
        private RsWorkObject _workObj;
        #endregion
    }
}
