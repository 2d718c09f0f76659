using DRAVEVIO.Robotics.Math;
using DRAVEVIO.Robotics.Process.Machining;
using DRAVEVIO.Robotics.RobotStudio.Stations;
using System.Collections.Generic;
using System.Drawing;

namespace DRAVEVIO.Robotics.Process.PathEdit
{
    /// <summary>
    /// Temporary graphics of the path editor's previews: target frames drawn as three axis lines
    /// (X red, Y green, Z blue) in the station. The matrices are in millimetres in the work object
    /// of the active selection, as the editor keeps its targets.
    /// </summary>
    public class CCCanvas
    {
        private readonly List<TemporaryGraphic> _graphics = new List<TemporaryGraphic>();

        public void DrawFrames(List<Matrix4> matrices, double size)
        {
            RsWorkObject wobj = CCSelection.ActiveSelection.ActiveWobj;
            foreach (Matrix4 matrix in matrices)
            {
                Matrix4 mat = matrix;
                TargetInfoHelper.MatMM2M(ref mat);
                if (wobj != null)
                {
                    mat = wobj.ObjectFrame.GlobalMatrix * mat;
                }
                Vector3 origin = mat.Translation;
                _graphics.Add(Station.ActiveStation.TemporaryGraphics.DrawLine(origin, origin + mat.GetAxisVector(Axis.X) * size, 2, Color.Red));
                _graphics.Add(Station.ActiveStation.TemporaryGraphics.DrawLine(origin, origin + mat.GetAxisVector(Axis.Y) * size, 2, Color.Green));
                _graphics.Add(Station.ActiveStation.TemporaryGraphics.DrawLine(origin, origin + mat.GetAxisVector(Axis.Z) * size, 2, Color.Blue));
            }
        }

        public void Clear()
        {
            foreach (TemporaryGraphic graphic in _graphics)
            {
                if (Station.ActiveStation != null)
                {
                    Station.ActiveStation.TemporaryGraphics.Remove(graphic);
                }
                graphic.Delete();
            }
            _graphics.Clear();
        }
    }
}
