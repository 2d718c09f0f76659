/*
 * Lets the user edit the tool-axis settings of one CAMOperation: axis type, direction vector, tilt
 * and lead angles, and reversed contact point. The constructor and Init copy the operation's
 * values into the controls, and only OK writes them back. Preview runs the same values on a
 * detached clone and draws its path as temporary graphics. While the tool window is shown, a
 * graphic-pick subscription lets a picked face or wire set the direction vector.
 * _updateSensitivity shows, hides and restacks the groups whenever the axis type changes.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using DRAVEVIO.Robotics.MachiningApplication;

using DRAVEVIO.Robotics.Process.Machining;
using DRAVEVIO.Robotics.Process.UIControls;
using DRAVEVIO.Robotics.RobotStudio.Environment;
using DRAVEVIO.Robotics.RobotStudio;
using DRAVEVIO.Robotics.RobotStudio.Stations.Forms;
using DRAVEVIO.Robotics.RobotStudio.Stations;
using DRAVEVIO.Robotics.Math;
using DRAVEVIO.Robotics.Process.App;
using AppResources = DRAVEVIO.Robotics.Process.App.Resources;
namespace DRAVEVIO.Robotics.MachiningPlus
{
    public partial class UCToolAxis : UserControl, IToolWindowCtrl
    {
        /// <summary>
        /// Holds the temporary graphics drawn by Preview; they are cleared before each successful
        /// preview and when the tool window hides.
        /// </summary>
        private PathPreviewBase _previewer;

        /// <summary>
        /// The operation being edited; Cancel and Preview never write to it, only OK does.
        /// </summary>
        private CAMOperation _localOpr;
        /// <summary>
        /// Null when the operation's ToolParent is not a CAMTool, and _setWorkAngleAsDefault then
        /// does nothing.
        /// </summary>
        private CAMTool _toolParent;
        /// <summary>
        /// Raised by OK, by Cancel and again in AfterHideToolWindow.
        /// </summary>
        public event EventHandler DialogClosed;
        /// <summary>
        /// The fields are set before InitializeComponent, and the designer captions are then
        /// replaced with resource strings.
        /// </summary>
        public UCToolAxis(CAMOperation opr)
        {
            _previewer = new PathPreviewBase();
            _localOpr = opr;
            _toolParent = opr.ToolParent as CAMTool; 
            this.InitializeComponent();

            this.m_grpContact.Text = AppResources.ContactPosition;
            this.m_lblReverseContact.Text = AppResources.ReverseContactPoint;
            this.m_grpToolAxis.Text = AppResources.ToolAxis;
            this.m_lblType.Text = AppResources.Type;
            this.m_dirControl.LabelText = AppResources.DirectionVectormm;
            this.m_grpAngle.Text = AppResources.AngleSetting;
            this.m_lblTiltAngle.Text = AppResources.TiltAngledeg;
            this.m_lblLeadAngle.Text = AppResources.LeadAngledeg;
            this.m_btnPreview.Text = AppResources.Preview;
            this.m_btnOK.Text = AppResources.OK;
            this.m_btnCancel.Text = AppResources.Cancel;
            this.m_pbToolAxis.Image = ResManager.GetImage("_53_Contact_Angle_schema_With_Lead_title_angle_221_101");      
            // Enum.GetNames orders names by value, so casting SelectedIndex to ToolAxisType works
            // only while the enum values run 0, 1, 2 and so on.
            this.m_comToolAxis.DataSource = Enum.GetNames(typeof(ToolAxisType));
            //
            // Work Object
            //
            if (_localOpr.CAMWorkobj != null)
            {
                // The direction control shows vectors in the operation's work object frame, or in
                // the station's active work object frame when the operation has none.
                this.m_dirControl.Transform = this._localOpr.CAMWorkobj.WorkObj.ObjectFrame; 
            }
            else
            {
                m_dirControl.Transform = Station.ActiveStation.ActiveTask.ActiveWorkObject.ObjectFrame;
            }
            
            // Init sets SelectedIndex and Checked before these handlers are attached, so loading
            // doesn't run _setWorkAngleAsDefault and the stored tilt angle is not overwritten.
            this.Init();
            this.m_comToolAxis.SelectedIndexChanged += new EventHandler(m_comToolAxis_SelectedIndexChanged_1);  
            this.m_cbContactPoint.CheckedChanged += new EventHandler(m_cbContactPoint_CheckedChanged);
        }

        private void Init()
        {
            // The angles are loaded first; _initToolAxis below changes the combo selection, which
            // is safe only because the change handler is not yet attached.
            this.m_numWorkAng.Value = this._localOpr.WorkAngle;
            this.m_numTravelAng.Value = this._localOpr.TravelAngle;
            this._initToolAxis();
            this._initContactPosition();
    
            this._updateSensitivity();
        }

        /// <summary>
        /// In WorkingAngle mode the direction control is hidden and the angle group is stacked
        /// below the tool-axis group; otherwise the angle group is hidden. With designer sizes,
        /// WorkingAngle gives picture Y 19+21+3=43, group height 43+101+3=147, angle group Y
        /// 44+147+3=194 and buttons Y 194+197+1=392; the other mode gives picture Y 44+33+3=80,
        /// group height 184 and buttons Y 44+184+1=229.
        /// </summary>
        private void _updateSensitivity()
        {
            if (this.m_comToolAxis.SelectedIndex == (int)ToolAxisType.WorkingAngle)
            {
                this.m_dirControl.Visible = false;
                this.m_grpAngle.Visible = true;
                this.pictureBox1.Location = new System.Drawing.Point(this.pictureBox1.Location.X, this.m_comToolAxis.Location.Y + this.m_comToolAxis.Size.Height + 3);
                this.m_grpToolAxis.Size = new System.Drawing.Size(this.m_grpToolAxis.Size.Width, this.pictureBox1.Location.Y + this.pictureBox1.Height + 3);
                this.m_grpAngle.Location = new System.Drawing.Point(this.m_grpAngle.Location.X, this.m_grpToolAxis.Location.Y + this.m_grpToolAxis.Size.Height + 3);
                this.panel1.Location = new System.Drawing.Point(this.panel1.Location.X, this.m_grpAngle.Location.Y + this.m_grpAngle.Size.Height + 1);              
                this.pictureBox1.Image = ResManager.GetImage("_50_Tool_Axis___normal_contact_221_101");         
            }
            else
            {
                this.m_dirControl.Visible = true;
                this.m_grpAngle.Visible = false;
                this.pictureBox1.Location = new System.Drawing.Point(this.pictureBox1.Location.X, this.m_dirControl.Location.Y + this.m_dirControl.Height + 3);
                this.m_grpToolAxis.Size = new System.Drawing.Size(this.m_grpToolAxis.Size.Width, this.pictureBox1.Location.Y + this.pictureBox1.Height + 3);
                this.panel1.Location = new System.Drawing.Point(this.panel1.Location.X, this.m_grpToolAxis.Location.Y + this.m_grpToolAxis.Size.Height + 1);
                
                
             
                this.pictureBox1.Image = ResManager.GetImage("_51_Tool_Axis___fixed_221_101");
            }
        }

        private void _initToolAxis()
        {
            this.m_comToolAxis.SelectedIndex = (int)this._localOpr.ToolAxis;
            //
            // Work Object
            //
            if (_localOpr.CAMWorkobj != null)
            {
                // Same frame choice as the constructor, repeated so that Value below is read in
                // the current frame.
                this.m_dirControl.Transform = this._localOpr.CAMWorkobj.WorkObj.ObjectFrame;
            }
            else
            {
                m_dirControl.Transform = Station.ActiveStation.ActiveTask.ActiveWorkObject.ObjectFrame;
            }
            this.m_dirControl.Value = this._localOpr.ToolAxisVector;
        }

        private void _initContactPosition()
        {
            
            // Checked means reversed contact, stored as CCWDirection false; OK and Preview invert
            // it back the same way.
            this.m_cbContactPoint.Checked = !_localOpr.CCWDirection;
        }

    
        /// <summary>
        /// Copies all five edited values into the operation, then raises DialogClosed and hides the
        /// tool window by its "BtnToolAxis" key.
        /// </summary>
        private void m_btnOK_Click(object sender, EventArgs e)
        {
            this._localOpr.WorkAngle = this.m_numWorkAng.Value;
            this._localOpr.TravelAngle = this.m_numTravelAng.Value;
            this._localOpr.ToolAxis = (ToolAxisType)this.m_comToolAxis.SelectedIndex;
            this._localOpr.ToolAxisVector = this.m_dirControl.Value;
            this._localOpr.CCWDirection = !this.m_cbContactPoint.Checked;
            if (this.DialogClosed != null)
            {
                this.DialogClosed(this, EventArgs.Empty);
            }
            ToolWindowManager.Hide("BtnToolAxis");
        }

        /// <summary>
        /// Closes without touching the operation.
        /// </summary>
        private void m_btnCancel_Click(object sender, EventArgs e)
        {
            if (this.DialogClosed != null)
            {
                this.DialogClosed(this, EventArgs.Empty);
            }
            ToolWindowManager.Hide("BtnToolAxis");
        }

        #region IToolWindowCtrl 成员

        /// <summary>
        /// Pairs with BeforeShowToolWindow: drops the pick subscription, clears the preview
        /// graphics and removes the window from the UI list.
        /// </summary>
        void DRAVEVIO.Robotics.Process.UIControls.IToolWindowCtrl.AfterHideToolWindow(ToolWindow tw)
        {
            //
            // 工具消失后执行
            //
            if (DialogClosed != null)
            {
                DialogClosed(this, EventArgs.Empty);
            }
            this._previewer.Clear();
            GraphicPicker.GraphicPick -= new GraphicPickEventHandler(this.GraphicPicker_GraphicPick);
            UIEnvironment.Windows.Remove(tw);

        }

        /// <summary>
        /// Picks only change the direction vector while this window is visible.
        /// </summary>
        void DRAVEVIO.Robotics.Process.UIControls.IToolWindowCtrl.BeforeShowToolWindow(ToolWindow tw)
        {
            //
            // 工具出现前执行
            //
            GraphicPicker.GraphicPick += new GraphicPickEventHandler(this.GraphicPicker_GraphicPick);

        }
        #endregion

        private void m_btnPreview_Click(object sender, EventArgs e)
        {
            if (this._localOpr == null)
            {
                return;
            }
            // A clone lets GenerateOperation run on the edited values without changing the real
            // operation.
            CAMOperation cloneOpr = this._localOpr.Clone() as CAMOperation;

            // Removes the clone from the child lists of its geometry, tool and program parents, so
            // only the edited operation stays listed there.
            cloneOpr.GeomParent.Children.Remove(cloneOpr);
            cloneOpr.ToolParent.Children.Remove(cloneOpr);
            cloneOpr.ProgramParent.Children.Remove(cloneOpr);

            cloneOpr.WorkAngle = this.m_numWorkAng.Value;
            cloneOpr.TravelAngle =this.m_numTravelAng.Value;
            cloneOpr.ToolAxisVector = this.m_dirControl.Value;
            cloneOpr.ToolAxis = (ToolAxisType)this.m_comToolAxis.SelectedIndex;
            //将自动取值缓存
            cloneOpr.CCWDirection = !this.m_cbContactPoint.Checked;
            // A nonzero result is an error code shown as text; the previous preview graphics then
            // stay on screen, because Clear only runs on success.
            int nError = cloneOpr.GenerateOperation();
    
            //clone没有放到program节点下，所以需要自己释放临时graphic
            if (nError != 0)
            {
                System.Windows.Forms.MessageBox.Show(ErrorsManager.GetTextOfError(nError));
                return;
            }
            else
            {
                this._previewer.Clear();
                // A frame of size 2 is drawn at the CCS matrix of each generated position.
                foreach (PosInfo p in cloneOpr.PosInfoList)
                {
                    this._previewer.DrawFrame(p.CCSMat, 2);
                }
                
                PosInfoCollection list = cloneOpr.PosInfoList;
                Matrix4 startPoint = list[0].RCSMat;
                int nIndex = 0;
                // Draws one segment per pair of neighbouring RCS points, coloured by the end
                // point: yellow for approach, pink for departure, turquoise otherwise.
                for (int i = 0; i < list.Count - 1; i++)
                {
                    //Workaround
                    //当带有角度时，机器人TCP的动作不是一条直线，而是椭圆曲线
                    //但是从CAM的模型看不出来
                    //为了在Toolaxis编辑的时候不强迫用户生成运动，显示椭圆曲线
                    //这里简化：
                    //对于接近、离开、转换tool走直线，这样才可以在没有生成前在CAM里看到真实的路径
                    //对于正常的加工点，暂时其实就是画图左右摆动曲线（替代了椭圆）
                    Color drawColor = Color.Turquoise;
                    if (list[i + 1].IsApproach())
                    {
                        drawColor = Color.Yellow;
                    }
                    else if (list[i + 1].IsDeparting())
                    {
                        drawColor = Color.HotPink;
                    }
                    Matrix4 posInfo = Matrix4.Identity;
                    //z升降当作单独单划线处理
                    //左右摆动是椭圆曲线，可以简化成椭圆轨迹，误差是很小的
                    posInfo = list[i + 1].RCSMat;                
                    // nIndex is 0 at i=0, then counts 1 through 19 and reaches 20 at i=20, so
                    // arrows fall on segments 0, 20, 40 and so on, with plain lines between them.
                    if (nIndex == 0 || nIndex == 20)
                    {
                        // Translations are scaled down by 1000 before drawing.
                        this._previewer.DrawArrow(startPoint.Translation / 1000.0, 
                          posInfo.Translation / 1000.0, 
                          1.0,drawColor);
                        nIndex = 0;
                    }
                    else
                    {
                        this._previewer.DrawLine(startPoint.Translation / 1000.0,
                         posInfo.Translation / 1000.0,
                         1.0,drawColor);
                    }
                    //保存RCS基础，计算下一个Info点
                    startPoint = posInfo;
                    nIndex++;
                }
                
                // The graphics are first placed by the work object matrix; when the geometry has a
                // containing part, they are re-expressed relative to the part's global matrix and
                // attached to it.
                foreach (TemporaryGraphic item in _previewer._tgList)
                {
                    item.Matrix = cloneOpr.WorkobjectMtx * item.Matrix;
                }
                
                Part part = (cloneOpr.GeomParent as GeometryGroup).GetGeomContainer();
                if (part != null)
                {
                    DRAVEVIO.Robotics.Math.Matrix4 mat = part.Transform.GlobalMatrix.Inverse();
                    foreach (TemporaryGraphic item in _previewer._tgList)
                    {
                        item.Matrix = mat.Multiply(item.Matrix);
                        item.Attach(part);
                    }
                }
            }    
        }

        /// <summary>
        /// The default tilt must be set before relayout, since both depend on the new selection.
        /// </summary>
        private void m_comToolAxis_SelectedIndexChanged_1(object sender, EventArgs e)
        {
            this._setWorkAngleAsDefault();
            this._updateSensitivity();
        }

        /// <summary>
        /// Only for a side-machining tool in WorkingAngle mode, the tilt is reset to the tool's
        /// include angle at its contact height, negated when reversed contact is checked. This
        /// overwrites any value the user typed.
        /// </summary>
        private void _setWorkAngleAsDefault()
        {
             if (this._toolParent != null && this._toolParent.SideMachining)
            {
                if (this.m_comToolAxis.SelectedIndex == (int)ToolAxisType.WorkingAngle)
                {
                    if (this.m_cbContactPoint.Checked == false)
                    {
                        this.m_numWorkAng.Value = this._toolParent.GetIncludeAngle(this._toolParent.ContactHValue);
                    }
                    else
                    {
                        this.m_numWorkAng.Value = -this._toolParent.GetIncludeAngle(this._toolParent.ContactHValue);
                    }
                }

            }
        }

        /// <summary>
        /// A picked face gives the negated surface normal at the picked point, and a picked wire
        /// gives the tangent of the edge there; both are converted from global coordinates into the
        /// direction control's frame. Any exception is logged and leaves the vector unchanged.
        /// </summary>
        private void GraphicPicker_GraphicPick(object sender, GraphicPickEventArgs e)
        {
            try
            {
                if (e.PickedObject == null)
                {
                    return;
                }
                if (e.PickedObject is Face)
                {
                    Face fc = e.PickedObject as Face;
                    Vector3 v1 = new Vector3(0, 0, 0);
                    Vector3 normal = new Vector3(0, 0, 0);
                    fc.GetNormalToSurface(e.PickedPosition, ref v1, ref normal);
                    //根据work object动态调整，导致的vector改变
                    m_dirControl.Value = (-normal).TransformVector(Matrix4.Identity, this.m_dirControl.Transform.GlobalMatrix);
                }
                else if (e.PickedObject is Wire)
                {
                    Wire wr = e.PickedObject as Wire;
                    //获取edge需要的是输入的点是local的，
                    //采用e.PickedPosition的时候，相当于是工作对象在globalmatrix下所处的
                    //edge算出的点都是那个位置的点
                    Matrix4 localMat = wr.Body.Transform.GlobalMatrix.Inverse();
                    Matrix4 globalMat = wr.Body.Transform.GlobalMatrix;
                    Edge e2 = GeometryHelper.FindEdgeByPoint(wr, localMat.MultiplyPoint(e.PickedPosition));
                    if (e2 == null)
                    {
                        return;
                    }
                    double dValue = e2.GetParameterAtPoint(localMat.MultiplyPoint(e.PickedPosition));

                    //对于圆弧特殊，判断超过范围的时候，取绝对值
                    ParameterRange range = new ParameterRange();
                    if (e2.GetParameterRange(ref range))
                    {
                        // For an arc whose parameter falls outside its range and is negative, one
                        // full turn is added; for example -0.5 becomes 2π-0.5, about 5.783.
                        if (dValue < range.Start || dValue > range.End)
                        {
                            if (dValue < 0 && e2.EdgeType == EdgeType.Arc)
                            {
                                dValue = 2 * System.Math.PI + dValue;
                            }
                        }
                    }

                    // When the parameter is still invalid, the pick is ignored and the vector
                    // stays as it was.
                    if (e2.IsParameterValid(dValue))
                    {
                        m_dirControl.Value = globalMat.MultiplyVector(e2.GetTangent(dValue)).TransformVector(Matrix4.Identity, this.m_dirControl.Transform.GlobalMatrix);
                    }
                }
                else
                {
                    return;
                }
            }
            catch
            {
                Logger.AddMessage("Get an error when calculating the vector!");
                return;
                
            }

        }

        /// <summary>
        /// Flipping the contact side flips the sign of the default tilt angle.
        /// </summary>
        private void m_cbContactPoint_CheckedChanged(object sender, EventArgs e)
        {
            this._setWorkAngleAsDefault();
        }
        
        
    }
}
