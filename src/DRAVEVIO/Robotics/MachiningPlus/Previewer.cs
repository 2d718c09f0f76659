/*
 * Builds temporary preview graphics in the active station and tracks them so they can be hidden,
 * shown or deleted together. PreviewerBase appends every graphic its draw methods create to
 * _tgList and sets _bShown, so Hide, Show and Clear act on that one list. It also hooks F5 on the
 * graphics control, which calls _deletePreview. PathPreviewBase overrides that to hide instead of
 * delete. GeometryPreview draws feature curves, cut areas, points and spheres, and ToolPathPreview
 * draws an operation's tool path, optionally attaching the new graphics to a part so they move
 * with it.
 */
using System;
using System.Collections.Generic;
using DRAVEVIO.Robotics.Math;
using System.Diagnostics;
using System.Drawing;
using DRAVEVIO.Robotics.RobotStudio.Stations;
using DRAVEVIO.Robotics.RobotStudio;
using DRAVEVIO.Robotics.MachiningApplication;
using DRAVEVIO.Robotics.RobotStudio.Stations.Forms;
using DRAVEVIO.Robotics.Process.Machining;
using DRAVEVIO.Robotics.Process.App;

namespace DRAVEVIO.Robotics.MachiningPlus
{
    using Math = System.Math;
    /// <summary>
    /// The class PreviewerBase
    /// response for managing temporary generated geometries, and clear them when not needed.
    /// </summary>
    public abstract class PreviewerBase
    {
        #region Members

        /// <summary>
        /// Holds the graphics owned by this previewer; Hide and Show change their visibility, and
        /// Clear deletes each one and then empties the list, so a graphic added anywhere else is
        /// not managed here.
        /// </summary>
        public List<TemporaryGraphic> _tgList = new List<TemporaryGraphic>();
        
        /// <summary>
        /// Standard line width.
        /// </summary>
        public const double LINE_WIDTH = 1.0;

        /// <summary>
        /// Standard arrow tip length.
        /// </summary>
        protected const double ARROW_TIP_LENGTH = 0.003;

        /// <summary>
        /// Standard sphere radius.
        /// </summary>
        protected const double SPHERE_RADIUS = 0.0002;

        /// <summary>
        /// Standard frame size.
        /// </summary>
        protected const double FRAME_SIZE = 0.010;

        /// <summary>
        /// Active station.
        /// </summary>
        protected Station _station;

        /// <summary>
        /// Graphics control.
        /// </summary>
        protected GraphicControl _gc;

        /// <summary>
        /// Whether the preview is shown.
        /// </summary>
        protected bool _bShown;

        #endregion
        #region Constructor

        /// <summary>
        /// Constructor.
        /// </summary>
        public PreviewerBase()
        {
            // The station is captured once here, so a previewer keeps drawing into the station
            // that was active when it was created.
            _station = Station.ActiveStation;
            _gc = this.GetGraphicsControl();
            if( _gc != null )
            {
                // The handler stays registered until Dispose runs, so a previewer that is not
                // disposed keeps reacting to F5 on this control.
                _gc.KeyUp += new System.Windows.Forms.KeyEventHandler( _F5Handler );
            }
        }

        /// <summary>
        /// Deletes all tracked graphics and then unhooks F5; removing a freshly created delegate
        /// works because delegates to the same method on the same instance compare equal.
        /// </summary>
        public void Dispose()
        {
            Clear();
            if( _gc != null )
            {
                _gc.KeyUp -= new System.Windows.Forms.KeyEventHandler( _F5Handler );
            }
        }

        #endregion Constructor

        #region Event Handlers

        /// <summary>
        /// Reacts only to F5 released in the graphics control, routing it to _deletePreview, whose
        /// behaviour depends on the subclass: TempPreview deletes and deselects, path previews only
        /// hide.
        /// </summary>
        protected void _F5Handler(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            if( e.KeyCode == System.Windows.Forms.Keys.F5 )
            {
                _deletePreview();
            }
        }

        #endregion //Event Handlers

        #region operation

        /// <summary>
        /// Get whether preview showing or not.
        /// </summary>
        public bool IsVisible
        {
            get { return _bShown; }
        }

        /// <summary>
        /// Hide the preview.
        /// </summary>
        public void Hide()
        {
            // Hide does nothing when the preview is already hidden; null entries in the list are
            // skipped.
            if( !_bShown )
                return;

            foreach( TemporaryGraphic t in _tgList )
            {
                if( t != null )
                    t.Visible = false;
            }
            _bShown = false;
        }

        /// <summary>
        /// Show the preview.
        /// </summary>
        public void Show()
        {
            // Makes every tracked graphic visible again, which is how a path preview hidden by F5
            // comes back without being redrawn.
            if( _bShown )
                return;

            foreach( TemporaryGraphic t in _tgList )
            {
                t.Visible = true;
            }
            _bShown = true;
        }

        /// <summary>
        /// Delete Preview.
        /// </summary>
        protected virtual void _deletePreview()
        {
            // Deletes the graphics first, then empties the current RobotStudio selection.
            Clear();
            DRAVEVIO.Robotics.RobotStudio.Selection.SelectedObjects.Clear();
        }
        #endregion operation

        #region draw

        /// <summary>
        /// Draw a Line in the preview.
        /// </summary>
        /// <param name="start"></param>
        /// <param name="end"></param>
        /// <param name="width"></param>
        /// <param name="color"></param>
        public void DrawLine(Vector3 start, Vector3 end, double width, Color color)
        {
            // The line is drawn with the coordinates as given, with no scaling, unlike DrawFrame.
            this._tgList.Add(_station.TemporaryGraphics.DrawLine(start, end, width, color));
            _bShown = true;
        }

        /// <summary>
        /// Draw Arrow.
        /// </summary>
        /// <param name="end"></param>
        /// <param name="start"></param>
        /// <param name="width"></param>
        /// <param name="color"></param>
        public void DrawArrow( Vector3 start, Vector3 end, double width, Color color )
        {
            // The station call receives end before start, together with the standard
            // ARROW_TIP_LENGTH.
            this._tgList.Add( _station.TemporaryGraphics.DrawArrow( end, start, ARROW_TIP_LENGTH, width, color ) );
            _bShown = true;
        }

        /// <summary>
        /// Draw Arrow.
        /// </summary>
        /// <param name="start"></param>
        /// <param name="end"></param>
        /// <param name="width"></param>
        /// <param name="tipLength"></param>
        /// <param name="color"></param>
        public void DrawArrow(Vector3 start, Vector3 end, double width, double tipLength, Color color)
        {
            // Same as the overload above but with a caller-supplied tip length; DrawArrowOnStart
            // uses it with a tip of 0.008.
            this._tgList.Add(_station.TemporaryGraphics.DrawArrow(end, start, tipLength, width, color));
            _bShown = true;
        }

        /// <summary>
        /// Draw Arc
        /// </summary>
        /// <param name="p1"></param>
        /// <param name="p2"></param>
        /// <param name="p3"></param>
        /// <param name="width"></param>
        /// <param name="color"></param>
        public void DrawArc( Vector3 p1, Vector3 p2, Vector3 p3, double width, Color color )
        {
            // Draws the arc through three points; when the circle cannot be fitted, nothing is
            // added but _bShown is still set.
            double dRadius = -1.0;
            Vector3 center = new Vector3();
            Vector3 normal = new Vector3();

            if( MathFunctions.ThreePointCircle( p1, p2, p3, ref dRadius, ref center, ref normal ) )
            {
                // The local frame's X axis points from the centre through p1 and Y is normal cross
                // X, so all three angles are measured in the circle's own plane.
                Vector3 AxisX = p1 - center;
                Vector3 AxisY = normal.Cross( AxisX );
                AxisX.Normalize(); AxisY.Normalize(); normal.Normalize();
                
                // The frame uses negated X and negated normal with the original Y, which keeps a
                // right-handed frame while turning the angular direction, as the trailing note
                // says.
                Matrix4 ArcBase = new Matrix4( -AxisX, AxisY,-normal, center );//make sure it's anticlockwise.
                
                // Get the angle of Par1, Par2, Par3 relative to Arc X Axis.
                double P1Angle = this.GetPointAngleRelativeXAxis( ArcBase, p1 );
                double P2Angle = this.GetPointAngleRelativeXAxis( ArcBase, p2 );
                double P3Angle = this.GetPointAngleRelativeXAxis( ArcBase, p3 );
                    
                // Both angles lie in 0 to 2π, so the smaller is passed as the arc end and the
                // larger as the start. Example: P1Angle 1.0 and P3Angle 4.0 give EndAngle 1.0 and
                // StartAngle 4.0.
                double EndAngle = Math.Min( P1Angle, P3Angle );
                double StartAngle = Math.Max( P1Angle, P3Angle );

                // if P2 is not on the arc between P1 and P3(clockwise),
                // then we use another way to describe the arc.
                if( P2Angle > StartAngle || P2Angle < EndAngle )
                {
                    // With P2Angle 5.0 in the example, p2 lies outside 1.0 to 4.0, so the arc
                    // crosses angle zero and is drawn as two pieces, 4.0 to 2π and 0 to 1.0,
                    // adding two graphics to the list.
                    this._tgList.Add( _station.TemporaryGraphics.DrawArc( ArcBase, dRadius, StartAngle, 2.0 * Math.PI, width, color ) );
                    this._tgList.Add( _station.TemporaryGraphics.DrawArc( ArcBase, dRadius, 0, EndAngle, width, color ) );
                }
                else
                {
                    // Here p2 lies between the two angles, so a single arc from the smaller angle
                    // to the larger angle covers it.
                    this._tgList.Add( _station.TemporaryGraphics.DrawArc( ArcBase, dRadius, EndAngle, StartAngle, width, color ) );
                }
            }
            _bShown = true;
        }

        /// <summary>
        /// Draw Trace
        /// </summary>
        /// <param name="start"></param>
        /// <param name="width"></param>
        /// <returns></returns>
        protected TemporaryGraphic DrawTrace(Vector3 start, double width)
        {
            // Starts a trace at start; the returned graphic is extended with ContinueTrace by the
            // callers. It is added to the list only when not null, and the possibly null value is
            // returned.
            TemporaryGraphic tg = _station.TemporaryGraphics.DrawTrace(start, width, double.MaxValue);
            if (tg != null)
                this._tgList.Add(tg);
            _bShown = true;
            return tg;
        }

        /// <summary>
        /// Draw Frame
        /// </summary>
        /// <param name="m"></param>
        /// <param name="width"></param>
        public void DrawFrame( Matrix4 m, double width)
        {
            // The translation is scaled by 1/1000 while the ZYX Euler rotation is kept, so callers
            // pass matrices in the same scale as the CCSMat values that Draw also divides by 1000.
            // The frame is drawn with FRAME_SIZE.
            Matrix4 TransformedMatrix = new Matrix4( m.Translation / 1000.0, m.EulerZYX );
            this._tgList.Add( _station.TemporaryGraphics.DrawFrame( TransformedMatrix, FRAME_SIZE, width ) );
            _bShown = true;
        }

        /// <summary>
        /// Draw a part in preview.
        /// </summary>
        /// <param name="m"></param>
        /// <param name="p"></param>
        /// <returns></returns>
        public TemporaryGraphic DrawPart( Matrix4 m, Part p )
        {
            // Draws the part at the given matrix rather than its own placement; a null result is
            // returned but not tracked.
            TemporaryGraphic tg = _station.TemporaryGraphics.DrawPart( m, p );
            if (tg != null)
                this._tgList.Add(tg);
            _bShown = true;
            return tg;
        }

        /// <summary>
        /// Draws a new part in the active station.
        /// </summary>
        /// <param name="m">The transformation matrix of the part.</param>
        /// 
        /// <param name="p">The part to draw.</param>
        /// 
        /// <param name="opacity"> The opacity of the part</param>
        /// 
        /// <returns>A temporary graphics object representing the part. If this operation failed, null is returned.</returns>
        public TemporaryGraphic DrawPart( Matrix4 m, Part p, double opacity )
        {
            // Adds an opacity argument to the overload above; DrawCuttingPlanes uses 0.5.
            TemporaryGraphic tg = _station.TemporaryGraphics.DrawPart( m, p, opacity );
            if( tg != null )
                this._tgList.Add( tg );
            _bShown = true;
            return tg;
        }

        /// <summary>
        /// Draw Part - overloading method
        /// </summary>
        /// <param name="p"></param>
        /// <returns></returns>
        public TemporaryGraphic DrawPart( Part p )
        {
            // Uses the part's own global matrix, so the preview appears where the part is placed;
            // the cast to GraphicComponent is needed to reach Transform.
            TemporaryGraphic tg = _station.TemporaryGraphics.DrawPart( ( (GraphicComponent)p).Transform.GlobalMatrix, p );
            if (tg != null)
                this._tgList.Add(tg);
            _bShown = true;
            return tg;
        }

        /// <summary>
        /// Returns the angle of point around mat's origin, in mat's XY plane, from 0 up to 2π. The
        /// direction is normalised, moved into mat's frame and measured against +X. The y&lt;0 test
        /// mirrors the lower half-plane, so an angle of π/2 with negative y becomes 3π/2.
        /// </summary>
        protected double GetPointAngleRelativeXAxis( Matrix4 mat, Vector3 point )
        {
            Vector3 rad = ( point.Subtract( mat.Translation ) );
            rad.Normalize();
            Vector3 vec = rad.TransformVector( Matrix4.Identity, mat );
            double ret = vec.Angle( new Vector3( 1, 0, 0 ) );
            if( vec.y < 0 )
            {
                ret = ( 2 * Math.PI ) - ret;
            }
            _bShown = true;
            return ret;
        }

        /// <summary>
        /// Fits a circle through three points and builds the same flipped frame as DrawArc; the
        /// graphic is returned to the caller without being added to _tgList, so Hide, Show and
        /// Clear do not reach it.
        /// </summary>
        protected TemporaryGraphic DrawCircle( Vector3 p1, Vector3 p2, Vector3 p3, Color color )
        {
            Matrix4 mat;
            double radius = 0.0;
            Vector3 center = new Vector3(), normal = new Vector3();
            
            MathFunctions.ThreePointCircle( p1, p2, p3, ref radius, ref center, ref normal );

            Vector3 AxisX = p1 - center;
            Vector3 AxisY = normal.Cross( AxisX );
            AxisX.Normalize();  AxisY.Normalize(); normal.Normalize();
            
            mat = new Matrix4( -AxisX, AxisY, -normal, center );

            TemporaryGraphic ret = _station.TemporaryGraphics.DrawCircle( mat, radius, 2.0, color );
            _bShown = true;
            return ret;
        }

        /// <summary>
        /// Preview Wires by adding an arrow on the start vertex.
        /// </summary>
        /// <param name="wires"></param>
        public void DrawArrowOnStart( Wire[] wires, Color col = default( Color ) )
        {
            // A null or empty array returns at once without touching _bShown.
            if( wires == null || wires.Length <= 0 )
                return;

            Matrix4 PartMatrix;
            Vertex start;
            Vector3 tan, pos;

            foreach( Wire w in wires )
            {
                // Geometry is stored in body coordinates, so both the tangent and the start
                // position are moved to world coordinates with the body's global matrix.
                PartMatrix = w.Body.Transform.GlobalMatrix;
                start = w.StartVertex;

                // The tangent is taken on the first edge at the wire's start vertex.
                tan = w.GetEdges()[0].GetTangent( start.Position );
                tan = tan.TransformVector( PartMatrix, Matrix4.Identity );

                pos = start.Position.TransformPoint( PartMatrix, Matrix4.Identity );

                // When the first coedge runs against its edge, the edge tangent is flipped so the
                // arrow points the way the wire runs.
                if( w.Coedges[0].Reversed )
                    tan = -tan;

                // The arrow length is the tangent divided by 30, and a default (empty) colour
                // falls back to red, letting callers omit col.
                this.DrawArrow( pos, pos + tan / 30 , 1.0, 0.008, col.IsEmpty ? Color.Red : col );
            }
            _bShown = true;
        }

        /// <summary>
        /// Add temp preview for the edges
        /// </summary>
        /// <param name="edges"></param>
        /// <param name="col"></param>
        public void DrawEdgePreview( Edge[] edges, System.Drawing.Color col )
        {
            Matrix4 PartMatrix;
            // range, points and points_par are reused for every edge; Facet refills the arrays on
            // each pass through the ref arguments.
            ParameterRange range = new ParameterRange();
            Vector3[] points = null;			// Points to accurate edge in world coordinates
            double[] points_par = null;		// Parameters for points on curve
            TemporaryGraphic tg;
            int i;

            foreach( Edge edge in edges )
            {
                PartMatrix = edge.Body.Transform.GlobalMatrix;
                // The whole parameter range of the edge is faceted with a tolerance of 0.001,
                // giving points in body coordinates.
                edge.GetParameterRange( ref range );

                // Get points on edge in world coordinates
                edge.Facet( range.Start, range.End, 0.001, 0.0, 0.0, ref points, ref points_par );
                // An edge that yields fewer than two points is skipped, since a trace needs a
                // start point and at least one continuation.
                if( points.Length > 1 )
                {
                    // Draw Trace
                    tg = DrawTrace( PartMatrix.MultiplyPoint( points[0] ), 5.0 );
                    for( i = 1; i < points.Length; i++ )
                    {
                        tg.ContinueTrace( PartMatrix.MultiplyPoint( points[i] ), col, false );
                    }
                }
            }
            _bShown = true;
        }

        /// <summary>
        /// Show Preview of wires.
        /// </summary>
        /// <param name="wires"></param>
        /// <param name="col"></param>
        public void DrawWirePreview( Wire[] wires, System.Drawing.Color col )
        {
            // Update Wire Preview
            if( wires != null && wires.Length > 0 )
            {
                // Each wire's edges go through DrawEdgePreview, so every edge becomes its own
                // trace graphic.
                foreach( Wire w in wires )
                    this.DrawEdgePreview( w.GetEdges(), col );
            }
            _bShown = true;
        }

        public void DrawFacePreview( Face[] faces, System.Drawing.Color col )
        {
            // The faces are turned into a new part, then the part and each of its bodies are given
            // col. The result is drawn at the part's own matrix; when no part is created, nothing
            // is drawn.
            Part tempface = GeometryHelper.CreatePartFromFaces( faces );
            if( tempface != null )
            {
                tempface.Color = col;
                foreach( Body b in tempface.Bodies )
                {
                    b.Color = col;
                }
                DrawPart( tempface );
            }
            _bShown = true;
        }

        public void DrawCuttingPlanes( Matrix4 previewBase, PlaneCreationType type, double offset, double angle, int repeat, double size )
        {
            // The planes part is built from the base matrix, type, offset, angle, repeat count and
            // size, coloured blue, and drawn at the identity matrix with opacity 0.5.
            Part PlanesPart = IntersectSurfaceByPlane.CreateCuttingPlanes( previewBase, type, offset, angle, repeat, size );
            PlanesPart.Color = Color.Blue;
            DrawPart( Matrix4.Identity, PlanesPart, 0.5 );
            _bShown = true;
        }

        /// <summary>
        /// Reuse user's select geometries to preview
        /// </summary>
        /// <param name="geometries"></param>
        /// <returns></returns>
        public TemporaryGraphic DrawGeometries( Body[] geometries )
        {
            // A null or empty array returns null without changing _bShown.
            if( geometries != null && geometries.Length > 0 )
            {
                Station station = Station.ActiveStation;
                Part temp = new Part();
                temp.Opacity = 0.5;
                temp.Color = Color.Yellow;
                foreach( Body body in geometries )
                {
                    // Copies are drawn, so the caller's bodies are neither moved into the
                    // temporary part nor recoloured; the part is half transparent and yellow.
                    Body b = body.Copy() as Body;
                    b.Color = Color.Yellow;
                    temp.Bodies.Add( b );
                }
                _bShown = true;
                // The result is whatever DrawPart(Part) returns, so it may be null.
                return DrawPart( temp );
            }
            return null;
        }

        /// <summary>
        /// Draw a body in preview, normaly, the body comes from preview;
        /// the temp body will not be added to the station. 
        /// </summary>
        /// <param name="geometry"></param>
        public void DrawGeometry( Body geometry, System.Drawing.Color col )
        {
            // A null body draws nothing, though _bShown is still set.
            if( geometry != null )
            {
                Station station = Station.ActiveStation;
                Part temp = new Part();

                Body tempb = geometry.Copy() as Body;
                tempb.Color = Color.Yellow;
                // The part gets the yellow copy tempb, so the original geometry stays with its owner.
                temp.Bodies.Add( tempb );
                // The part itself takes col and opacity 0.5, while the body copy inside it is
                // yellow.
                temp.Color = col;

                temp.Opacity = 0.5;
                DrawPart( temp );
            }
            _bShown = true;
        }

        public void DrawTrace( Vector3[] points, System.Drawing.Color col )
        {
            // Arrays with fewer than two points draw nothing; longer ones become one trace of
            // width 5.0 starting at the first point, with the points used as given and not
            // transformed.
            if( points.Length > 1 )
            {
                // Draw Trace
                TemporaryGraphic tg;
                tg = DrawTrace( points[0], 5.0 );
                for( int i = 1; i < points.Length; i++ )
                {
                    tg.ContinueTrace( points[i], col, false );
                }
            }
            _bShown = true;
        }

        public void DrawCurveOnSurface( Vector3 v1, Vector3 v2, Face[] area )
        {
            // The points returned for v1, v2 and the faces are drawn as a red trace through
            // DrawTrace(Vector3[], Color).
            Vector3[] result = CustomizedGeometry.GetClosestPointOnSurface( v1, v2, area );
            DrawTrace( result, Color.Red );
            _bShown = true;
        }


        #endregion // Draw

        /// <summary>
        /// Gets the Graphics Control from the RobotStudio UIEnvironment.
        /// </summary>
        /// 
        /// <returns>The Graphics Control.</returns>
        public GraphicControl GetGraphicsControl()
        {
            // Scans every UI window and keeps the last GraphicControl it finds; null means no
            // graphics window is open.
            GraphicControl gc = null;

            foreach( DRAVEVIO.Robotics.RobotStudio.Environment.Window window in DRAVEVIO.Robotics.RobotStudio.Environment.UIEnvironment.Windows )
            {
                if( window.Control is GraphicControl )
                    gc = (GraphicControl)window.Control;
            }

            return gc;
        }

        public void TranslateViewCenter( Vector3 center, float zoom )
        {
            GraphicControl gc = GetGraphicsControl();

            if( gc != null )
            {
                // The view is recentred only when a graphics control exists and can take focus;
                // ViewCenter is called with 0.15f.
                if( gc.CanFocus )
                {
                    gc.ViewCenter( center, 0.15f );
                }
            }
        }

        public virtual void Clear()
        {
            // Each graphic is deleted from the station before the list is emptied; afterwards Show
            // and Hide have nothing left to act on.
            foreach( TemporaryGraphic t in _tgList )
            {
                t.Delete();
            }
            this._tgList.Clear();

            // there's no content in the graphic control.
            _bShown = false;
        }

    }

    /// <summary>
    /// Concrete previewer with no additions; F5 uses the base _deletePreview, which deletes the
    /// graphics and clears the selection.
    /// </summary>
    public class TempPreview : PreviewerBase
    {
        public TempPreview()
            : base() 
        {
        }

    }

    /// <summary>
    /// Shared base for path and geometry previews: it holds the size limit and colour constants and
    /// converts tool positions for drawing.
    /// </summary>
    public class PathPreviewBase : PreviewerBase
    {
        #region Members

        protected const int kTracePreviewTargetLimit = 2500;

        /// <summary>
        /// Segment count between direction arrows; ToolPathPreview.Draw resets its counter whenever
        /// it reaches this value.
        /// </summary>
        protected const int DRAW_ARROW_PER_POINTS = 20;

        protected static Color APPROACH_COLOR = Color.Yellow;
        protected static Color DEPARTING_COLOR = Color.HotPink;
        protected static Color TRANSFER_COLOR = Color.OrangeRed;
        protected static Color PATH_COLOR = Color.Turquoise;

        #endregion  // Members

        /// <summary>
        /// For paths, F5 only hides the graphics; they stay in _tgList and Show makes them visible
        /// again without redrawing.
        /// </summary>
        protected override void _deletePreview()
        {
            Hide();
        }

        /// <summary>
        /// Returns one point per entry, in order: each CCSMat translation scaled by 1/1000, the
        /// same scale DrawFrame and Draw apply.
        /// </summary>
        protected Vector3[] GetToolPositionArrayOrigin( PosInfoCollection col )
        {
            Vector3[] positions = new Vector3[col.Count];
            for( int i = 0; i < col.Count; i++ )
            {
                positions[i] = col[i].CCSMat.Translation / 1000.0;
            }
            return positions;
        }

        public PathPreviewBase() : base()
        {

        }
    }

    public class GeometryPreview : PathPreviewBase
    {
        public GeometryPreview() : base()
        {

        }

        public TemporaryGraphic DrawFeatureCurves( GeometryGroup geo )
        {
            // Only bodies whose name does not contain "Face" are copied into the yellow temporary
            // part, so face bodies are left out of the curve preview.
            Part container = geo.GetGeomContainer();
            if( container != null )
            {
                Station station = Station.ActiveStation;
                Part temp = new Part();
                temp.Color = Color.Yellow;
                foreach( Body body in container.Bodies )
                {
                    if( !(body as ProjectObject).Name.Contains( "Face" ) )
                    {
                        Body b = body.Copy() as Body;
                        b.Color = Color.Yellow;
                        temp.Bodies.Add( b );
                    }
                }
                _bShown = true;
                TemporaryGraphic ret = DrawPart( temp);
                // The graphic is attached to the container part, so it follows that part when it
                // moves.
                ret.Attach( container );
                return ret;
            }
            _bShown = true;
            return null;
        }

        public TemporaryGraphic DrawCutArea( Part part, CutArea area, Color color)
        {
            // A null area returns null and leaves _bShown unchanged.
            if( area== null)
                return null;

            Station station = Station.ActiveStation;
            Part fc = new Part();
            fc.Color = color;
            foreach( Face f in area.Faces )
            {
                // The whole body that owns each face is copied and added to the new part, not just
                // the face, with every copy in the given colour.
                Body fb = f.Body;
                Body b = fb.Copy() as Body;
                b.Color = color;
                GeometryHelper.AddBodyToPart( b, fc );
            }
            _bShown = true;
            TemporaryGraphic ret = DrawPart(fc);
            return ret;
        }

        public void DrawEndPoints( GeometryGroup geo)
        {
            // Sphere colours by sample index; the loop below uses indices 0 to 4, which matches
            // the five entries.
            Color[] col = { Color.Red, Color.Pink, Color.Green, Color.Blue,Color.DarkGray } ;
            Color sphereColor = Color.Yellow;

            RALogger.Debug( "Draw End Points" );
            Edge[] edges;
            ParameterRange range = new ParameterRange();
            
            foreach( FeatureCurve fc in geo.Entity.GeomCurves )
            {
                foreach( WireFace fa in fc.WireFaces )
                {
                    edges = fa.Wire.GetEdges();
                    foreach( Edge edge in edges )
                    {
                        RALogger.Debug( "Draw Edge" );
                        edge.GetParameterRange( ref range );
                        // Five samples per edge at start + i·(end − start)/5. For a range of 0 to
                        // 10 this gives 0, 2, 4, 6 and 8, so the end parameter itself gets no
                        // sphere. The points are drawn as returned, without a body transform.
                        for( int i = 0; i < 5; i++ )
                        {
                            Vector3 point = edge.GetPointAtParameter( range.Start + i * ( range.End - range.Start ) / 5.0 );
                            this._tgList.Add( _station.TemporaryGraphics.DrawSphere( point, FRAME_SIZE, col[i] ) );
                        }
                    }
                }
            }
        }

        /// <summary>
        /// A sphere where each curve would start if its start point moved along it by per (0 to 1)
        /// of its length.
        /// </summary>
        public void DrawSphereOnStart( FeatureCurve[] curves, double per, Color col )
        {
            ParameterRange range = new ParameterRange();
            foreach( FeatureCurve fc in curves )
            {
                // All coedges of the curve's wire faces are gathered in order, so the curve is
                // treated as one chain whose length is the sum of its edge lengths.
                List<Coedge> coedges = new List<Coedge>();
                foreach( WireFace wf in fc.WireFaces )
                {
                    coedges.AddRange( wf.Wire.Coedges );
                }
                double rest = 0;
                foreach( Coedge c in coedges )
                {
                    rest += c.Edge.Length;
                }
                // rest becomes the distance along the chain. Example: edge lengths 2 and 3 with
                // per 0.5 give rest 2.5. The first edge is too short, leaving 0.5, and the second
                // is sampled at t = 0.5/3.
                rest *= per;
                foreach( Coedge c in coedges )
                {
                    // The last coedge is always accepted, and t is capped at 1, so per above 1
                    // lands on the end of that coedge. A curve with no coedges gets no sphere.
                    if( rest <= c.Edge.Length || c == coedges[coedges.Count - 1] )
                    {
                        c.Edge.GetParameterRange( ref range );
                        double t = c.Edge.Length > 0 ? System.Math.Min( 1, rest / c.Edge.Length ) : 0;
                        // For a reversed coedge the parameter is counted back from the range end,
                        // so t follows the wire's running direction. The point is then moved to
                        // world coordinates with the body matrix.
                        Vector3 point = c.Edge.GetPointAtParameter( c.Reversed ? range.End - t * ( range.End - range.Start ) : range.Start + t * ( range.End - range.Start ) );
                        point = point.TransformPoint( c.Edge.Body.Transform.GlobalMatrix, Matrix4.Identity );
                        this._tgList.Add( _station.TemporaryGraphics.DrawSphere( point, FRAME_SIZE, col ) );
                        break;
                    }
                    rest -= c.Edge.Length;
                }
            }
            _bShown = true;
        }

        public TemporaryGraphic DrawPointList( GeometryGroup geo)
        {
            // Only PointGeometry input is drawn; anything else just sets _bShown. The method
            // returns null in both cases.
            if( geo is PointGeometry )
            {
                List<CAMPoint> plist = ( geo as PointGeometry ).PointList;
                List<Matrix4> result = new List<Matrix4>();
                int i;
                for( i = 0; i < plist.Count; i++ )
                    result.Add( plist[i].Mat );
                // Above 10000 points the translations are drawn as one blue point cloud instead of
                // separate segments.
                if( plist.Count > 10000 )
                {
                    Vector3[] points = new Vector3[result.Count];
                    for( i = 0; i < result.Count; i++ )
                        points[i] = result[i].Translation;
                    TemporaryGraphic tg = _station.TemporaryGraphics.DrawPointCloud( Matrix4.Identity, points, Color.Blue, 2.0 );
                    this._tgList.Add( tg );
                }
                else
                {
                    Color color = Color.Yellow;
                    for( i = 0; i < result.Count - 1; i++ )
                    {
                        // Consecutive points are joined, with an arrow for the segment at index 0
                        // and at index 20 and plain lines for the rest.
                        if( i == 0 || i == DRAW_ARROW_PER_POINTS )
                        {
                            DrawArrow( result[i].Translation, result[i + 1].Translation, 1.0, color );
                        }
                        else
                        {
                            DrawLine( result[i].Translation, result[i + 1].Translation, 1.0, color );
                        }
                    }
                }
            }
            _bShown = true;
            return null;
        }
    }

    public class ToolPathPreview : PathPreviewBase
    {
        public ToolPathPreview() : base()
        {
        }

        /// <summary>
        /// The colour is chosen from the segment's end point p1: approach (by flag or by process
        /// type) gives APPROACH_COLOR, departing gives DEPARTING_COLOR, and anything else gives
        /// PATH_COLOR.
        /// </summary>
        public static Color GetLineColor( PosInfo p0, PosInfo p1 )
        {
            Color col = PATH_COLOR;
            if(p1.IsApproach() || p1.Type== DRAVEVIO.Robotics.Process.Machining.ProcessType.Approach)
                col = APPROACH_COLOR;
            else if(p1.IsDeparting())
                col = DEPARTING_COLOR;

            return col;
        }


        public void Draw(CAMOperation opr,Part part)
        {

            Matrix4 WorkObjectMatrix = opr.WorkobjectMtx;
            // The workobject translation is scaled by 1000 while its ZYX rotation is kept; the
            // drawing code below divides positions by 1000 again.
            Matrix4 WorkObjectMatrixNew = new Matrix4( WorkObjectMatrix.Translation * 1000.0, WorkObjectMatrix.EulerZYX );
            PosInfoCollection GpiList = opr.PosInfoList.ToGlobal( WorkObjectMatrixNew );
            List<Matrix4> PreviewMatrixList = opr.GetPreviewMatrixList( WorkObjectMatrixNew );

            // An empty or null global list returns before any drawing, so _bShown keeps its
            // previous value in that case.
            if( GpiList == null || GpiList.Count == 0 )
            {
                return;
            }
            // Records the list length so that the attach step at the end only touches graphics
            // added by this call.
            int Size0 = _tgList.Count;
            try
            {
                if( CAMSetup.Instance.Preferences.PathPreviewShowPath )
                {
                    // Above 10000 positions the path is drawn as a blue point cloud of the tool
                    // positions rather than segments.
                    if( GpiList.Count > 10000 )
                    {
                        Vector3[] positions = this.GetToolPositionArrayOrigin( GpiList );
                        TemporaryGraphic tg = _station.TemporaryGraphics.DrawPointCloud( Matrix4.Identity, positions, Color.Blue, 2.0 );
                        this._tgList.Add( tg );
                    }
                    else
                    {
                        int DrawArrowCounter = 0;

                        if( CAMSetup.Instance.Preferences.PathPreviewType == PathPreviewType.DrawTCP )
                        {
                            //preveiw with tool line
                            Matrix4 Start = GpiList[0].CCSMat;
                            for( int j = 0; j < GpiList.Count - 1; j++ )
                            {
                                Color color = GetLineColor( GpiList[j], GpiList[j + 1] );
                                Matrix4 End = GpiList[j + 1].CCSMat;
                                // An arrow is drawn on the first segment and then once every
                                // DRAW_ARROW_PER_POINTS segments, as well as the line or arc for
                                // that segment, because the counter is reset here and incremented
                                // at the end of each pass.
                                if( DrawArrowCounter == 0 || DrawArrowCounter == DRAW_ARROW_PER_POINTS )
                                {
                                    this.DrawArrow( Start.Translation / 1000.0, End.Translation / 1000.0, 1.0, color );
                                    DrawArrowCounter = 0;
                                }
                                // A circular motion uses the next position as the via point and
                                // the one after it as the arc end. The extra j++ skips the end,
                                // which then becomes the next start. These points come from
                                // RCSMat, while lines use CCSMat.
                                if( GpiList[j + 1].MotionType == e_MotionType.Circular )
                                {
                                    color = GetLineColor( GpiList[j + 1], GpiList[j + 2] );
                                    Matrix4 Tmp0 = GpiList[j + 1].RCSMat;
                                    End = GpiList[j + 2].RCSMat;
                                    this.DrawArc( Start.Translation / 1000.0, Tmp0.Translation / 1000.0, End.Translation / 1000.0, 1.0, color );
                                    j++;
                                }
                                else
                                {
                                    DrawLine( Start.Translation / 1000.0, End.Translation / 1000.0, 1.0, color );
                                }
                                Start = End;
                                DrawArrowCounter++;
                            }
                        }
                        else
                        {
                            //preveiw with tool contour
                            Matrix4 StartMat = PreviewMatrixList[0];
                            // In contour mode the loop runs over opr.CAMPath, while k indexes
                            // PreviewMatrixList and GpiList separately. k moves by 2 for a
                            // circular node (via and end) and by 1 for a linear one, so the two
                            // indices can drift apart.
                            int k = 0;
                            for( int j = 0; j < opr.CAMPath.Count - 1; j++ )
                            {
                                Color color = GetLineColor( opr.CAMPath[j].PositionInfo, opr.CAMPath[j + 1].PositionInfo );
                                Matrix4 EndMat = PreviewMatrixList[k + 1];
                                // Same arrow spacing as the TCP branch, written here with the
                                // literal 20 and >=.
                                if( DrawArrowCounter == 0 || DrawArrowCounter >= 20 )
                                {
                                    this.DrawArrow( StartMat.Translation / 1000.0, EndMat.Translation / 1000.0, 1.0, color );
                                    DrawArrowCounter = 0;
                                }
                                // The node is cast to RobotInstructionNode to read its motion
                                // type; a circular move draws an arc through the next two preview
                                // matrices.
                                if( ( opr.CAMPath[j + 1] as RobotInstructionNode ).MotionType == MoveType.Circular )
                                {
                                    color = GetLineColor( GpiList[k + 1], GpiList[k + 2] );
                                    Matrix4 Tmp0 = PreviewMatrixList[k + 1];
                                    EndMat = PreviewMatrixList[k + 2];
                                    this.DrawArc( StartMat.Translation / 1000.0,Tmp0.Translation / 1000.0,  EndMat.Translation / 1000.0, 1.0, color );
                                    k += 2;
                                }
                                else
                                {
                                    DrawLine( StartMat.Translation / 1000.0, EndMat.Translation / 1000.0, 1.0, color );
                                    k++;
                                }
                                StartMat = EndMat;
                                DrawArrowCounter++;
                            }
                        }
                    }
                }
                // Frames are drawn independently of the path setting, from CCSMat values in TCP
                // mode or from the preview matrices in contour mode.
                if( CAMSetup.Instance.Preferences.PathPreviewShowFrame )
                {
                    if( CAMSetup.Instance.Preferences.PathPreviewType == PathPreviewType.DrawTCP )
                    {
                        //preveiw with tool line
                        List<Matrix4> unGlobalMatList = new List<Matrix4>();
                        // The CCSMat values are gathered and drawn through DrawInterpolatedPoints,
                        // which scales each translation by 1/1000.
                        foreach( PosInfo posinfo in GpiList )
                        {
                            unGlobalMatList.Add( posinfo.CCSMat );
                        }
                        DrawInterpolatedPoints( unGlobalMatList );
                    }
                    else
                    {
                        //preveiw with tool contour
                        DrawInterpolatedPoints( PreviewMatrixList );
                    }
                }

                // Each graphic's world matrix is premultiplied by the part's inverse and then
                // attached, so it keeps its place relative to the part and moves with it. This
                // covers only the graphics added to _tgList during this call.
                Matrix4 InversePart = part.Transform.GlobalMatrix.Inverse();
                for( int n = Size0; n < this._tgList.Count; n++ )
                {
                    TemporaryGraphic tg = this._tgList[n];
                    tg.Matrix = InversePart.Multiply( tg.Matrix );
                    tg.Attach( part );
                }
            }
            catch( Exception e )
            {
                // Any exception during drawing is logged as a warning and not rethrown. Graphics
                // already added stay in _tgList, and those past the failure point are not attached
                // to the part.
                RALogger.Warning( e.Message );
            }

            // Reached after a normal or logged-failure pass; only the empty-list early return
            // skips it.
            _bShown = true;
        }

        /// <summary>
        /// Draws one frame of width 2.0 per matrix through DrawFrame; a null or empty list draws
        /// nothing.
        /// </summary>
        public void DrawInterpolatedPoints( List<Matrix4> robotPath)
        {
            if( robotPath == null|| robotPath.Count <= 0)
                return;
            
            foreach( Matrix4 mat in robotPath )
            {
                DrawFrame( mat, 2.0 );
            }
        }

        
    }
}
