/*
 * Selects faces of station parts by dragging a rectangle in the main graphics view. OnActivate
 * hooks mouse events on the graphic control that the single shared instance captured when it was
 * created. A press records the start corner and empties the selection, and a release builds the
 * drag rectangle. Every face of every Part body is then sampled at its edge endpoints and
 * midpoints in world coordinates, and each sample is projected to the screen. A face is kept only
 * if all its samples fall strictly inside the rectangle, and OnSelect listeners receive an array
 * copy of the result.
 */
using Model_Color = System.Drawing.Color;
using System;
using System.Windows.Forms;
using DRAVEVIO.Robotics.RobotStudio.Stations;
using DRAVEVIO.Robotics.RobotStudio.Stations.Forms;
using DRAVEVIO.Robotics.RobotStudio;
using DRAVEVIO.Robotics.RobotStudio.Environment;
using DRAVEVIO.Robotics.Math;
using System.Drawing;
using RS_Position = DRAVEVIO.Robotics.Math.Vector3;
using System.Collections.Generic;
using DRAVEVIO.Robotics.MachiningApplication;

namespace DRAVEVIO.Robotics.MachiningPlus
{
    /// <summary>
    /// 实现鼠标框选
    /// </summary>
    public class MouseSelectFace
    {
        //事件，选择一个几何体
        public event Action<object, Face[]> OnSelect;
        //单例
        private static MouseSelectFace _selection;
        //当前选择到的几何体
        public List<Face> SelectedFaces { get { return _selectedFaces; } }
        /// <summary>
        /// SelectedFaces returns this same list instance, so a caller holding it sees it emptied on
        /// the next mouse press.
        /// </summary>
        private List<Face> _selectedFaces = new List<Face>();
        //当前全局控制
        private GraphicControl _gControl;
        //当前鼠标按下位置
        private Point _startPoint;
        //当前拖动框
        private Rectangle _selectedRect;
        //私有构造
        private MouseSelectFace()
        {
            _gControl = RSHelper.GetMainGraphicControl();
        }
        //单例模式
        public static MouseSelectFace ActiveSelection
        {
            get
            {
                if (_selection == null)
                {
                    // Created on first access, so the graphic control it holds is the one current
                    // at that moment.
                    _selection = new MouseSelectFace();
                }
                return _selection;
            }
        }
        //设置框选的操作
        public void OnActivate()
        {
            _selectedRect = new Rectangle(0,0,0,0);
            _gControl.MouseDown += gControl_MouseDown;
            _gControl.MouseMove += new MouseEventHandler(_gControl_MouseMove);
            _gControl.MouseUp += new MouseEventHandler(_gControl_MouseUp);
        }
        public void OnDeactivate()
        {
            _gControl.MouseDown -= gControl_MouseDown;
            _gControl.MouseMove -= new MouseEventHandler(_gControl_MouseMove);
            _gControl.MouseUp -= new MouseEventHandler(_gControl_MouseUp);
        }
        void gControl_MouseDown(object sender, MouseEventArgs e)
        {
            _startPoint = e.Location;
            SelectedFaces.Clear();
        }
        void _gControl_MouseMove(object sender, MouseEventArgs e)
        {
            Point mousePosition = e.Location;
        }
        void _gControl_MouseUp(object sender, MouseEventArgs e)
        {
            // Normalizes the corners so that a drag in any direction gives a positive size, e.g.
            // start (200,150) and release (50,300) give X=50, Y=150, Width=150, Height=150.
            _selectedRect = new Rectangle(System.Math.Min(_startPoint.X, e.X), System.Math.Min(_startPoint.Y, e.Y), System.Math.Abs(e.X - _startPoint.X), System.Math.Abs(e.Y - _startPoint.Y));

            foreach (GraphicComponent gComponent in Station.ActiveStation.GraphicComponents)
            {
                Part part = gComponent as Part;
                if (part != null)
                {
                    foreach (Body body in part.Bodies)
                    {
                        foreach (Face fa in body.Faces)
                        {
                            bool resault = true;
                            Vector3[] points = _getFeaturePointOnFace(fa);
                            // A face with no edges yields no samples and is never selected.
                            if (points.Length == 0) { resault = false; }
                            foreach (Vector3 v in points)
                            {
                                Point scrP = ProjectPointToScreen(_gControl, v);
                                //校验选定区域内的点
                                if (!IsPointInRect(scrP, _selectedRect))
                                {
                                    resault = false;
                                    break;
                                }
                            }
                            if (resault)
                            {
                                //将满足选定范围的面添加到集合中
                                SelectedFaces.Add(fa);
                            }
                        }
                    }
                }
            }
            _gControl.Invalidate();

            if (OnSelect != null)
            {
                // ToArray hands listeners a copy, so the next press clearing the list does not
                // alter what they received.
                OnSelect(this, SelectedFaces.ToArray());
            }
        }
        /// <summary>
        /// 获得面上的几个点
        /// </summary>
        /// <param name="face"></param>
        /// <returns></returns>
        private Vector3[] _getFeaturePointOnFace(Face face)
        {
            List<Vector3> fPoints = new List<Vector3>();
            foreach (Edge edge in face.GetEdges())
            {
                // Vertex positions are local to the body, so each is moved to world space by the
                // body's global matrix before it is projected.
                fPoints.Add(edge.StartVertex.Position.TransformPoint(face.Body.Transform.GlobalMatrix, Matrix4.Identity));
                fPoints.Add(edge.EndVertex.Position.TransformPoint(face.Body.Transform.GlobalMatrix, Matrix4.Identity));
                fPoints.Add(edge.MidPoint.TransformPoint(face.Body.Transform.GlobalMatrix, Matrix4.Identity));
            }
            return fPoints.ToArray();
        }
        //通过ProjectPointToScreen获得的y值，坐标系反转，为了结果显示方便，需要进行纠正
        private Point ProjectPointToScreen(GraphicControl gControl, Vector3 v)
        {
            Point res = gControl.ProjectPointToScreen(v);
            // Example: with a control height of 600 and a projected Y of 100, the corrected Y is
            // 300 - 100 = 200.
            res.Y = gControl.Height / 2 - res.Y;
            return res;
        }

        //校验点（point）是否在框选范围（rect）内部
        private bool IsPointInRect(Point point, Rectangle rect)
        {
            // The bounds are strict, so points on the border are rejected and a click without
            // dragging (zero width or height) selects nothing.
            return (point.X > rect.X && point.X < rect.X+rect.Width && point.Y > rect.Y && point.Y<rect.Y+rect.Height);
        }
    }
}
