/*
 * Tool-window control for moving the start points of a geometry group's feature curves along each
 * curve. The constructor clones every curve into _localCurves, so all edits stay local until OK.
 * Selecting rows in the list view or moving the track bar redraws the previews: arrows and edges
 * for the selected curves, blue spheres at the slider fraction, and green spheres at every curve's
 * current start. Split applies the slider fraction to the selected clones and collects the wire
 * faces each change removed or created. OK writes the clones back and adds or removes part bodies
 * to match; Cancel hides the window without writing anything.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DRAVEVIO.Robotics.MachiningApplication;
using DRAVEVIO.Robotics.MachiningPlus;
using DRAVEVIO.Robotics.RobotStudio.Environment;
using DRAVEVIO.Robotics.RobotStudio.Stations;
using DRAVEVIO.Robotics.Process.UIControls;
using DRAVEVIO.Robotics.Process.App;
using DRAVEVIO.Robotics.Math;
using AppResources = DRAVEVIO.Robotics.Process.App.Resources;

namespace DRAVEVIO.Robotics.Process.MachiningPlus
{
    public partial class UCEditFeatureCurve : UserControl, IToolWindowCtrl
    {
        private GeometryGroup _targetGeom;
        /// <summary>
        /// List view row i shows _localCurves[i]. Every handler that reads SelectedIndices relies
        /// on this match.
        /// </summary>
        private List<FeatureCurve> _localCurves = new List<FeatureCurve>();
        /// <summary>
        /// These lists build up over every Split click through ModifyStartPoint. OK adds the bodies
        /// of added faces to the part and removes the bodies of deleted ones.
        /// </summary>
        private List<WireFace> _deletedWireFace = new List<WireFace>();
        private List<WireFace> _addedWireFace = new List<WireFace>();
        /// <summary>
        /// Blue spheres at the slider fraction for the selected curves only.
        /// </summary>
        private GeometryPreview _adjustStartPointPreview = new GeometryPreview();
        /// <summary>
        /// Green spheres at fraction 0, showing the current start of all curves.
        /// </summary>
        private GeometryPreview _currentStartPointPreview = new GeometryPreview();
        private GeometryPreview _selectedCurvePreview = new GeometryPreview();

        public UCEditFeatureCurve(GeometryGroup gg)
        {
            InitializeComponent();
            _targetGeom = gg;
            foreach(FeatureCurve c in gg.Entity.GeomCurves)
            {
                // The default name is written to the group's own curve before cloning, so the
                // original and its copy both carry it.
                if(c.Name == string.Empty)
                {
                    c.Name = "FeatureCurve";
                }
                _localCurves.Add(c.Clone());
            }
            _updateListView();
            
            m_btnSplit.Image = ResManager.GetImage("_18_Edit Geometry Curve_28×28");
            groupBox1.Text  = AppResources.BTN_MODIFY_START_POINT;
            m_lbSplitNote.Text = AppResources.TXT_MODIFY_START_POINT_NOTE;
            m_btnCancel.Text = AppResources.Cancel;
            m_btnOK.Text = AppResources.OK;
            this.toolTip1.SetToolTip(this.m_btnSplit, AppResources.BTN_MODIFY_START_POINT);
            _updatePercentLabelLocation();
            // Fraction 0.0 puts a sphere at each curve's present start point.
            _previewAdjustedStartPoint(0.0, _currentStartPointPreview, System.Drawing.Color.Green);
        }
        private void _updateListView()
        {
            m_lvWires.BeginUpdate();
            m_lvWires.Items.Clear();
            for (int i = 0; i < _localCurves.Count; i++)
            {
                FeatureCurve curve = _localCurves[i];
                ListViewItem item = new ListViewItem(i.ToString());
                item.SubItems.Add(curve.Name);
                m_lvWires.Items.Add(item);
            }
            m_lvWires.EndUpdate();
        }
        private void _previewSelectedCurve()
        {
            _selectedCurvePreview.Clear();
            _selectedCurvePreview.DrawFeatureCurves(_targetGeom);
            List<Body> bodies = new List<Body>();
            List<Wire> wires = new List<Wire>();
            List<Edge> edges = new List<Edge>();
            // Each selected row index is used directly as an index into _localCurves.
            foreach(int i in m_lvWires.SelectedIndices)
            {
                foreach(WireFace wf in _localCurves[i].WireFaces)
                {
                    bodies.Add(wf.Wire.Body);
                    wires.Add(wf.Wire);
                    edges.AddRange(wf.Wire.GetEdges());
                }                
            }
            _selectedCurvePreview.DrawArrowOnStart(wires.ToArray(), System.Drawing.Color.Green);
            _selectedCurvePreview.DrawEdgePreview(edges.ToArray(), System.Drawing.Color.Red);
        }
        private void _previewAdjustedStartPoint(double per, GeometryPreview _prev, System.Drawing.Color col)
        {
            _prev.Clear();
            _prev.DrawSphereOnStart(_localCurves.ToArray(), per, col);
        }
        private void _previewSelectedStartPoint(double per, GeometryPreview _prev, System.Drawing.Color col)
        {
            _prev.Clear();
            List<FeatureCurve> curves = new List<FeatureCurve>();
            foreach (int i in m_lvWires.SelectedIndices)
            {
                curves.Add(_localCurves[i]);
            }
            _prev.DrawSphereOnStart(curves.ToArray(), per, col);
        }
        private void _updatePercentLabelLocation()
        {
            int left = m_tbStartPoint.Location.X + 6;
            int right = m_tbStartPoint.Location.X + m_tbStartPoint.Width - 40;
            // Example: with X=3 and Width=217, left=9 and right=180. At Value 500 this gives
            // x=(189/1000)*500=94.5, which truncates to 94.
            int x = (int)((decimal)(left + right) / m_tbStartPoint.Maximum * m_tbStartPoint.Value);
            m_lbPercent.Location = new System.Drawing.Point(x, m_lbPercent.Location.Y);        
            // P1 formats the fraction as a percentage with one decimal, so 500/1000 shows as
            // "50.0%" under an en-US style culture.
            m_lbPercent.Text = string.Format("{0:P1}", m_tbStartPoint.Value / (decimal)m_tbStartPoint.Maximum);
        }
        private void m_tbStartPoint_ValueChanged(object sender, EventArgs e)
        {
            // The track bar's 0..1000 range becomes a fraction from 0.0 to 1.0 along each selected
            // curve.
            _previewSelectedStartPoint(m_tbStartPoint.Value / 1000.0, _adjustStartPointPreview, System.Drawing.Color.Blue);
            _updatePercentLabelLocation();
        }
        /// <summary>
        /// Disposes all three previews, turns the ribbon and tree back on, and removes the window
        /// from the environment.
        /// </summary>
        void IToolWindowCtrl.AfterHideToolWindow(ToolWindow tw)
        {
            _adjustStartPointPreview.Dispose();
            _currentStartPointPreview.Dispose();
            _selectedCurvePreview.Dispose();
            UIHelper.EnableRibbonAndTree(true);
            UIEnvironment.Windows.Remove(tw);
        }

        void IToolWindowCtrl.BeforeShowToolWindow(ToolWindow tw)
        {
           
        }

        private void m_btnSplit_Click(object sender, EventArgs e)
        {
            List<FeatureCurve> curves = _getSelectedFeatureCurve();
            if(curves.Count ==0)
            {
                return;
            }
            
            List<string> successNames = new List<string>();
            List<string> failedNames = new List<string>();
            foreach(FeatureCurve c in curves)
            {
                // The same slider fraction is applied to each selected clone. A failing curve is
                // only logged and does not stop the others.
                if(c.ModifyStartPoint(_getPercent(), ref _deletedWireFace, ref _addedWireFace))
                {
                    successNames.Add(c.Name);
                }
                else
                {
                    failedNames.Add(c.Name);
                }
            }
            if(failedNames.Count !=0)
            {
                RALogger.Info("Failed to Modify start point of "+string.Join(", ", failedNames));
            }
            // If the value was not already 0, setting it fires ValueChanged, which redraws the
            // blue preview. The green spheres are then redrawn for all curves at their new starts.
            m_tbStartPoint.Value = 0;
            _previewAdjustedStartPoint(0.0, _currentStartPointPreview, System.Drawing.Color.Green);
        }
        private List<FeatureCurve> _getSelectedFeatureCurve()
        {
            List<FeatureCurve> curves = new List<FeatureCurve>();
            foreach (int i in m_lvWires.SelectedIndices)
            {
                curves.Add(_localCurves[i]);
            }
            return curves;
        }
        private double _getPercent()
        {
            return m_tbStartPoint.Value / 1000.0;
        }
        private void m_btnOK_Click(object sender, EventArgs e)
        {
            // The edited clones replace the group's curve array as a whole.
            _targetGeom.Entity.GeomCurves = _localCurves.ToArray();

            Part part = _targetGeom.GetGeomContainer();
            foreach(WireFace wf in _addedWireFace)
            {
                Matrix4 mt = part.Transform.GlobalMatrix;
                // Each added body's global matrix is premultiplied by the inverse of the part's
                // global matrix, and only then is the body added to the part.
                wf.Wire.Body.Transform.GlobalMatrix =   mt.Inverse().Multiply(wf.Wire.Body.Transform.GlobalMatrix);
                part.Bodies.Add(wf.Wire.Body);
            }
            foreach(WireFace wf in _deletedWireFace)
            {
                // The loop runs backwards so that Remove does not shift entries not yet visited.
                // Bodies are matched by reference.
                for(int i = part.Bodies.Count -1 ; i>=0; i--)
                {
                    Body bd = part.Bodies[i];
                    if(bd == wf.Wire.Body)
                    {
                        part.Bodies.Remove(bd);
                    }
                }
            }
            _targetGeom.SetChildrenStatus(CAMStatus.InProgram);
            ONT.Instance.UpdateStatus();
            // Uses the same window id as Cancel.
            ToolWindowManager.Hide("BtnSpecifyCurvesStart");
        }

        private void m_btnCancel_Click(object sender, EventArgs e)
        {
            ToolWindowManager.Hide("BtnSpecifyCurvesStart");
        }

        private void UCEditFeatureCurve_SizeChanged(object sender, EventArgs e)
        {
            _updatePercentLabelLocation();
        }

        /// <summary>
        /// Redraws the selected-curve preview and moves the blue spheres onto the newly selected
        /// curves at the current slider fraction.
        /// </summary>
        private void m_lvWires_SelectedIndexChanged(object sender, EventArgs e)
        {
            _previewSelectedCurve();
            _previewSelectedStartPoint(m_tbStartPoint.Value / 1000.0, _adjustStartPointPreview, System.Drawing.Color.Blue);
        }
    }
}
