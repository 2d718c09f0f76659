/*
 * Shows a tool-window form for creating or editing a CAM work object. It edits a detached copy: a
 * clone of the given object, or a new object under the geometry root with safe-plane defaults from
 * preferences. A blue temporary plane previews the safe plane height and is redrawn when the
 * height, the selected work object or the station's work objects change. OK checks the name. It
 * then either adds the copy to the tree with an undo entry, or copies its parameters into the
 * original and marks its children modified. OK and Cancel both unsubscribe from station change
 * events, re-enable the ribbon and tree, close the tool window and remove the preview. Hiding the
 * window runs the Cancel path.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using DRAVEVIO.Robotics.Process.App;
using DRAVEVIO.Robotics.Process.UIControls;
using DRAVEVIO.Robotics.Process.Machining;

using DRAVEVIO.Robotics.RobotStudio.Stations;
using DRAVEVIO.Robotics.RobotStudio.Stations.Forms;
using DRAVEVIO.Robotics.RobotStudio.Environment;
using DRAVEVIO.Robotics.RobotStudio;
using DRAVEVIO.Robotics.Math;

using DRAVEVIO.Robotics.MachiningApplication;
using Aga.Controls.Tree;

namespace DRAVEVIO.Robotics.MachiningPlus
{	
	/// <summary>
	/// Sample for Workobject
	/// </summary>
	public class UICAMWorkobject : System.Windows.Forms.UserControl, IToolWindowCtrl
	{
		#region Generic Windows code
		/// <summary>
		/// Working copy that every control writes into; it is kept out of its parent's children
		/// while the window is open.
		/// </summary>
		private DRAVEVIO.Robotics.MachiningApplication.CAMWorkobject _localWobj = null;
		/// <summary>
		/// The object passed in. A null value means create mode, which picks the branch taken in
		/// OK, Cancel and name checking.
		/// </summary>
		private DRAVEVIO.Robotics.MachiningApplication.CAMWorkobject _targetWobj = null;

		/// <summary>
		/// The single preview currently drawn; PreviewSafePlane deletes it before drawing a new
		/// one, so at most one exists.
		/// </summary>
		public DRAVEVIO.Robotics.RobotStudio.Stations.TemporaryGraphic _safePlaneGraphic = null;

		public UICAMWorkobject( DRAVEVIO.Robotics.MachiningApplication.CAMWorkobject wobj )
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			m_grpBasic.Text = DRAVEVIO.Robotics.Process.App.Resources.Basic;
			m_lblName.Text = DRAVEVIO.Robotics.Process.App.Resources.Name;
			m_grpWobj.Text = DRAVEVIO.Robotics.Process.App.Resources.WorkObject;
			m_lblTask.Text = DRAVEVIO.Robotics.Process.App.Resources.Task;
			m_btnNew.Text = DRAVEVIO.Robotics.Process.App.Resources.New;
			m_btnEdit.Text = DRAVEVIO.Robotics.Process.App.Resources.Edit;
			m_grpSafePlane.Text = DRAVEVIO.Robotics.Process.App.Resources.SafePlane;
			m_lblSafePlaneHeight.Text = DRAVEVIO.Robotics.Process.App.Resources.SafePlaneHeight;
			m_lblSafePlaneLengthOfWithdraw.Text = DRAVEVIO.Robotics.Process.App.Resources.SafePlaneLengthOfWithdraw;
			m_grpTargetConfig.Text = DRAVEVIO.Robotics.Process.App.Resources.Target;
			m_lblTargetConfig.Text = DRAVEVIO.Robotics.Process.App.Resources.TargetConfiguration;
			m_btnOK.Text = DRAVEVIO.Robotics.Process.App.Resources.OK;
			m_btnCancel.Text = DRAVEVIO.Robotics.Process.App.Resources.Cancel;

			if ( wobj != null )
			{
				_localWobj = wobj.Clone() as DRAVEVIO.Robotics.MachiningApplication.CAMWorkobject;
			}
			else
			{
				DRAVEVIO.Robotics.MachiningApplication.CAMSetup setup = DRAVEVIO.Robotics.MachiningApplication.CAMSetup.Instance;

				// The geometry root is cast to CAMGroup, and both safe-plane values come from the
				// preferences' defaults.
				_localWobj = new DRAVEVIO.Robotics.MachiningApplication.CAMWorkobject(
					(DRAVEVIO.Robotics.MachiningApplication.CAMGroup)setup.GeomRoot );
				_localWobj.SafePlaneHeight = setup.Preferences.SafePlaneDefaultHeight;
				_localWobj.SafePlaneWithdrawDistance = setup.Preferences.SafePlaneDefaultLengthOfMoveL;
			}

			// Both paths take the copy out of its parent's child list; in create mode OK adds it
			// back, and in edit mode OK detaches it.
			_localWobj.Parent.Children.Remove( _localWobj );
			
			_targetWobj = wobj;	

			// Setting the task combo here fires its SelectedIndexChanged handler, which fills the
			// work object combo and selects an entry, which in turn sets WorkObj and draws a
			// preview.
			_init();

			m_grpSafePlane.Collapsed = true;
			m_grpTargetConfig.Collapsed = true;
			
		    // Runs after collapsing the two groups so the remaining groups and the button panel
		    // are restacked without gaps.
		    _updateSensitivity();
      
		    // Every exit through OK or Cancel removes this handler again; an extra subscription
		    // would leave a closed window reacting to station changes.
		    ProjectObject.ProjectObjectChanged += new ProjectObjectChangedEventHandler( ProjectObject_ProjectObjectChanged );

			UIHelper.EnableRibbonAndTree( false );

			PreviewSafePlane( );
		}
		
		/// <summary>
		/// Preview the safe plane.
		/// </summary>
		private void PreviewSafePlane( )
		{
			// remove the current graphic.
			if ( _safePlaneGraphic != null )
			{
				_safePlaneGraphic.Delete( );
				_safePlaneGraphic = null;
			}

			Mechanism mechanism = Station.ActiveStation.ActiveTask.Mechanism;

			// The plane side is half the bounding-box diameter of the active task's mechanism, or
			// 1 when there is no mechanism; a diameter of 3 gives a side of 1.5.
			double size = mechanism != null ? mechanism.GetBoundingBox( true ).Diameter() / 2 : 1;

			Part safePlanePart = CreatePlane( size ); 
			
			safePlanePart.Color = System.Drawing.Color.Blue;

			// The identity matrix is passed because the body already carries its global transform
			// from CreatePlane.
			_safePlaneGraphic = Station.ActiveStation.TemporaryGraphics.DrawPart(
				Matrix4.Identity, safePlanePart, 0.5 );
		}
		
		/// <summary>
		/// Remove the preview.
		/// </summary>
		private void RemovePreview( )
		{
			// remove the current graphic.
			if ( _safePlaneGraphic != null )
			{
				_safePlaneGraphic.Delete( );
				_safePlaneGraphic = null;
			}
		}		

		/// <summary>
		/// Create a horizontal plane with the height = MCWobj.SafePlaneHeight and size = size
		/// </summary>
		/// <returns> A part represent the plane </returns>
		private DRAVEVIO.Robotics.RobotStudio.Stations.Part CreatePlane(double size)
		{
			Part part = new Part();
            
			try
			{
				Matrix4 mx = _localWobj.WorkObj.ObjectFrame.GlobalMatrix;
				// Shifts by half the side in x and y and lifts by the millimetre height divided by
				// 1000; side 1.5 and height 200 give an offset of (-0.75, -0.75, 0.2) in the
				// object frame.
				mx.TranslateLocal( -size / 2, -size / 2, _localWobj.SafePlaneHeight / 1000 );

				Body body = Body.CreateSurfaceRectangle( Matrix4.Identity, size, size );
				body.Transform.GlobalMatrix = mx;

				part.Bodies.Add( body );
			}
			catch
			{
				// On any exception the error is logged and the empty part is still returned, so
				// the preview is drawn with no body.
				RALogger.Error("Machining PowerPac: Failed to create safe plane!");
			}

			return part;
		}
		
		private void ProjectObject_ProjectObjectChanged( object sender, ProjectObjectChangedEventArgs e )
		{			
			// A newly created work object, for example from the New button, is listed and
			// selected. Selecting it fires the combo handler that adopts it and redraws, and a
			// modified work object only redraws.
			if((e.ChangedObject) is RsWorkObject)
			{
				if(e.ChangeType == ProjectObjectChangeType.Creation)
				{
					RsWorkObject wobj = ((e.ChangedObject) as RsWorkObject);
					ResetRsWorkObjectCombo();
					m_comWobj.SelectedItem = wobj.Name;
				}
				else if(e.ChangeType == ProjectObjectChangeType.Modification )
				{
					PreviewSafePlane();
				}
			}
			else if( _localWobj.WorkObj.RobotHold && e.ChangedObject.GetType().Name == "PartMechanismLink" )
			{
				if(e.ChangeType == ProjectObjectChangeType.Modification)
				{
					PreviewSafePlane();
				}
			}
		}

		private void ResetRsWorkObjectCombo()
		{
			// Cleared first so repeated calls do not duplicate entries; the list covers only the
			// current task of the copy.
			m_comWobj.Items.Clear();
			
			List<RsWorkObject> rsWObj = StationEntity.GetAllWorkObjects(_localWobj.Task);
			foreach(RsWorkObject w in rsWObj)
			{
				m_comWobj.Items.Add( w.Name );
			}				
		}		
		
		private void _init()
		{		
			// Init basic
			m_name.Text = _localWobj.Name;
			
			// Init Task and WorkObj
			List<RsTask> tasks = DRAVEVIO.Robotics.Process.Machining.StationEntity.GetAllTasks();
			m_comTask.Items.Clear();
			foreach( RsTask tsk in tasks )
			{
				// Tasks with a null or empty name are left out of the combo.
				if( !String.IsNullOrEmpty( tsk.Name ) )
				m_comTask.Items.Add( tsk.Name );
			}
			m_comTask.SelectedItem = _localWobj.Task.Name;

			// NumericUpDown.Value throws if the stored value lies outside the -100000 to 100000
			// range set in InitializeComponent.
			m_numSafePlaneHeight.Value = (decimal)_localWobj.SafePlaneHeight;
			m_numLengthOfMoveL.Value = (decimal)_localWobj.SafePlaneWithdrawDistance;
		}

		
		/// <remarks>
		/// This will update the sensitivity in the tool window.
		/// </remarks>
		private void _updateSensitivity()
		{
			// rearrage controls on tool window
			m_grpWobj.Location = new Point( m_grpWobj.Location.X, m_grpBasic.Location.Y + m_grpBasic.Size.Height + 3 );
			// Each group is placed 3 pixels below the bottom of the one above it, and the button
			// panel 6 pixels below the last; with the work object group at y 54 and height 79, the
			// safe plane group goes to y 136.
			m_grpSafePlane.Location = new Point ( m_grpSafePlane.Location.X, m_grpWobj.Location.Y + m_grpWobj.Height + 3 );
			m_grpTargetConfig.Location = new Point ( m_grpTargetConfig.Location.X, m_grpSafePlane.Location.Y + m_grpSafePlane.Size.Height + 3 );
			m_panOk.Location = new Point( m_panOk.Location.X, m_grpTargetConfig.Location.Y + m_grpTargetConfig.Size.Height + 6 );
		}

		#region Interface IToolWindowCtrl
        void IToolWindowCtrl.AfterHideToolWindow( ToolWindow tw )
		{
			// Closing the window without OK is treated like Cancel, so a new object is discarded
			// and handlers and UI state are restored.
			m_btnCancel_Click( this, EventArgs.Empty );
		}

		void IToolWindowCtrl.BeforeShowToolWindow( ToolWindow tw )
		{			
		}

		#endregion

		#region Event handlers for UI events

		/// <summary>
		///  Eventhandler for clicking OK button
		/// </summary>
		private void m_btnOK_Click(object sender, EventArgs e)
		{
			// A nonzero code means a failure; the message comes from the error manager and the
			// window stays open.
			int iRt = _checkParam();

			if( iRt != 0 )
			{
				MessageBox.Show("Error: "+MachiningPlus.ErrorsManager.GetTextOfError( iRt ) );
				return ;
			}
			
			if( _targetWobj == null )
			{
				//add new
				_localWobj.Parent.Children.Add( _localWobj );
				
				// The new node shows solvability, is added to the geometry view, is recorded for
				// automated tests and is registered as an undoable change.
				NodeWorkobject node = new NodeWorkobject( _localWobj, NodeSuffixType.ShowSolvability );

				ONT.Instance.GeometryView.Model.Nodes.Add( node );

				// auto test
				DRAVEVIO.Robotics.AutoTest.TestContext.Instance.Record( new CreateWorkObjectAction( node ) );
				
				CreateGroupChange stCreateWobj = new CreateGroupChange("Create WorkObject: " + _localWobj.Name, node );
				MainClass.UndoContext.AddChange( stCreateWobj );
			}
			else
			{
				//modify exist one
				_targetWobj.CopyParam( _localWobj );
				// Parameters are copied into the original, and then the working copy is cut loose
				// from its parent.
				_localWobj.Parent = null;

				// Children other than PointGeometry are marked Modified. Operations under every
				// child, PointGeometry included, are marked too, and each child then refreshes
				// inherited attributes.
				foreach( GeometryGroup child in _targetWobj.Children )
				{
					if( !(child is PointGeometry) )
					{
						child.Status = CAMStatus.Modified;
					}
					foreach( CAMOperation op in child.Children )
					{
						op.Status =  CAMStatus.Modified;
					}

					child.UpdateInheritedAttributes( );
				}
				
				NodeCAM node = ONT.Instance.GeometryView.FindNodeByObject( _targetWobj );
				node.Update();
			}

			// A new delegate for the same method and instance compares equal, so this removes the
			// handler added in the constructor.
			ProjectObject.ProjectObjectChanged -= new ProjectObjectChangedEventHandler( ProjectObject_ProjectObjectChanged );
			
			UIHelper.EnableRibbonAndTree( true );

            UIEnvironment.Windows.Remove( ToolWindowManager.SearchToolWindow( "BtnCreateWobj" ) );

			RemovePreview( );
		}

		private void m_btnCancel_Click(object sender, EventArgs e)
		{
			// Only in create mode is the working copy deleted; in edit mode the original was never
			// touched.
			if( _targetWobj == null )//cancel the create operation
			{
				_localWobj.Delete();
			}

			ProjectObject.ProjectObjectChanged -= new ProjectObjectChangedEventHandler(ProjectObject_ProjectObjectChanged);

			UIHelper.EnableRibbonAndTree( true );

            UIEnvironment.Windows.Remove( ToolWindowManager.SearchToolWindow( "BtnCreateWobj" ) );

			RemovePreview();
		}
	
		private void m_btnTCS_Click(object sender, EventArgs e)
		{
			RsTask rsTask = Station.ActiveStation.ActiveTask;

			RsToolData rsTool = rsTask.ActiveTool;
			// The active work object is used only if it is robot-held; otherwise wobj0 is used. If
			// both it and the active tool are robot-held, error 1105 is shown and no dialog opens.
			RsWorkObject rsWObj = rsTask.ActiveWorkObject.RobotHold ? rsTask.ActiveWorkObject :
				RAHelper.GetWorkObject(rsTask, "wobj0");
			if(rsTool.RobotHold && rsWObj.RobotHold)
			{
				MessageBox.Show(ErrorsManager.GetTextOfError(1105));
				return;
			}

			// The dialog edits the copy's target configuration and calls SaveTargetConfig to apply
			// the result.
			DRAVEVIO.Robotics.AppFx.TargetConfigBridge.ShowTargetConfig( string.Format( "{0}: {1}",
				DRAVEVIO.Robotics.Process.App.Resources.TargetConfiguration, _localWobj.Name ),
				_localWobj.TargetConfig, null, false,
				new DRAVEVIO.Robotics.AppFx.SaveSettings( SaveTargetConfig ), PathGroupType.Normal, _localWobj );
		}

		private void SaveTargetConfig( ref TargetConfigSetting config )
		{
			CAMOperation[] ops = _localWobj.GetAllOperations();

			foreach( CAMOperation op in ops )
			{
				TargetConfigSetting trc = op.TargetConfig;

				// Copies the first three entries of the chosen configuration into each operation's
				// configuration array.
				Array.Copy( config.Config.config, op.TargetConfig.Config.config, 3 );
			}
		}

		private void m_grpBasic_CollapseChanged( CollapsibleGroupBox sender, bool bCollapsed )
		{
			// The collapse handlers all restack the groups so the layout follows the new heights.
			_updateSensitivity();
		}

		private void m_grpWobj_CollapseChanged( CollapsibleGroupBox sender, bool bCollapsed )
		{
			_updateSensitivity();
		}

		private void m_grpSafePlane_CollapseChanged( CollapsibleGroupBox sender, bool bCollapsed )
		{
			_updateSensitivity();
		}	

		private void m_grpTargetConfig_CollapseChanged( CollapsibleGroupBox sender, bool bCollapsed )
		{
			_updateSensitivity();
		}		

		private void m_comTask_SelectedIndexChanged( object sender, EventArgs e )
		{
			string taskName = m_comTask.SelectedItem.ToString();
			// Changing the task rebuilds the work object list. The current work object is kept if
			// it belongs to the new task; otherwise wobj0 is selected, which assumes that name is
			// listed.
			_localWobj.Task = DRAVEVIO.Robotics.Process.Machining.StationEntity.GetTask( taskName );

			// reset workobject combo
			ResetRsWorkObjectCombo();

			// update current workobject
			List<RsWorkObject> rsWObj = StationEntity.GetAllWorkObjects( _localWobj.Task );
			if( rsWObj.Contains( _localWobj.WorkObj ) )
			{
				m_comWobj.SelectedItem = _localWobj.WorkObj.Name;
			}
			else
			{
				m_comWobj.SelectedItem = "wobj0";
			}
		}
		
		private void m_comWobj_SelectedIndexChanged(object sender, EventArgs e)
		{
			string wObjName = m_comWobj.SelectedItem.ToString();
			// The name is resolved within the current task; the Edit button is disabled for wobj0
			// and enabled for any other name.
			_localWobj.WorkObj = DRAVEVIO.Robotics.Process.Machining.StationEntity.GetWorkObject( _localWobj.Task, wObjName );

			//edit button is available when selected wobj is not wobj0.
			if( wObjName == "wobj0" )
			{
				m_btnEdit.Enabled = false;
			}
			else
			{
				m_btnEdit.Enabled = true;
			}

			SelectRsWorkObject( _localWobj.WorkObj );

			// Preview the safe plane.
			PreviewSafePlane( );
		}

		/// <summary>
		/// Select only the corresponding RsWorkObject.
		/// </summary>
		private void SelectRsWorkObject( RsWorkObject wobj )
		{									
			// When the object is not selected yet, only other work objects are dropped from the
			// selection. They are gathered first because removing inside the loop would change the
			// collection being enumerated. Other selected kinds stay.
			if( !Selection.SelectedObjects.Contains( wobj ) )
			{
				List < object > objectsToRemove = new List<object>();
				foreach( object obj in Selection.SelectedObjects )
				{
					if( obj is RsWorkObject )
					{
						objectsToRemove.Add( obj );
					}
				}				
				foreach( object obj in objectsToRemove )
				{
					Selection.SelectedObjects.Remove( obj );
				}				
				Selection.SelectedObjects.Add( wobj );
			}			
		}	
		
		private void m_btnNew_Click(object sender, EventArgs e)
		{
			CommandBarButton rsCmdBarButton = CommandBarButton.FromID("ToolCreateWorkobject");
            // Runs the station's create command; the result reaches this window through the
            // Creation branch of the change handler.
            rsCmdBarButton.Execute();
		}

		private void m_name_TextChanged(object sender, EventArgs e)
		{
			// The name updates on every keystroke and is checked for uniqueness only on OK.
			_localWobj.Name = m_name.Text;
		}
		
		private void m_btnEdit_Click(object sender, EventArgs e)
		{
			// The whole selection is cleared so the edit command acts on this work object alone.
			Selection.SelectedObjects.Clear();
			SelectRsWorkObject( _localWobj.WorkObj );

			CommandBarButton rsCmdBarButton = CommandBarButton.FromID("ToolEditWorkobject");
			rsCmdBarButton.Execute();
		}

		#endregion

		private int _checkParam()
		{
			int iRt = 0;
			// Uniqueness is checked only when creating or renaming, so an unchanged name in edit
			// mode does not clash with itself; a clash returns code 1201.
			if( _targetWobj == null || 
				_targetWobj.Name != _localWobj.Name )//add new process
			{
				//check name
				if ( !SyntaxChecker.IsUniqueCAMName( _localWobj.Name ) )
				{
					iRt = 1201;
				}
			}

			return iRt;
		}

		private void m_numSafePlaneHeight_ValueChanged(object sender, EventArgs e)
		{
			_localWobj.SafePlaneHeight = (double)m_numSafePlaneHeight.Value;
			// The height changes the drawn plane, so the preview is redrawn; the withdraw distance
			// below is stored without redrawing.
			PreviewSafePlane( );
		}

		private void m_numLengthOfMoveL_ValueChanged(object sender, EventArgs e)
		{
			_localWobj.SafePlaneWithdrawDistance = (double)m_numLengthOfMoveL.Value;
		}

		#region Generic Windows Code
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					// Disposes designer components only when called from Dispose, not from a
					// finalizer.
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components;

		// Basic
		private Button m_btnOK;
		private Button m_btnCancel;
		private Panel m_panOk;
		private Button m_btnTCS;
		private Label m_lblTargetConfig;
		private CollapsibleGroupBox m_grpTargetConfig;
		private ComboBox m_comWobj;
		private Button m_btnNew;
		private CollapsibleGroupBox m_grpBasic;
		private TextBox m_name;
		private Label m_lblName;
		private Button m_btnEdit;
		private ComboBox m_comTask;
		private Label m_lblTask;
		private CollapsibleGroupBox m_grpSafePlane;
		private Label m_lblSafePlaneHeight;
		/// <summary>
		/// Both numeric boxes are limited to the range -100000 to 100000 in InitializeComponent.
		/// </summary>
		private NumericUpDown m_numSafePlaneHeight;
		private NumericUpDown m_numLengthOfMoveL;
		private Label m_lblSafePlaneLengthOfWithdraw;
		private CollapsibleGroupBox m_grpWobj;

		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			m_btnOK = new System.Windows.Forms.Button();
			m_btnCancel = new System.Windows.Forms.Button();
			m_panOk = new System.Windows.Forms.Panel();
			m_grpSafePlane = new CollapsibleGroupBox();
			m_numLengthOfMoveL = new System.Windows.Forms.NumericUpDown();
			m_lblSafePlaneLengthOfWithdraw = new System.Windows.Forms.Label();
			m_numSafePlaneHeight = new System.Windows.Forms.NumericUpDown();
			m_lblSafePlaneHeight = new System.Windows.Forms.Label();
			m_grpBasic = new CollapsibleGroupBox();
			m_name = new System.Windows.Forms.TextBox();
			m_lblName = new System.Windows.Forms.Label();
			m_grpTargetConfig = new CollapsibleGroupBox();
			m_btnTCS = new System.Windows.Forms.Button();
			m_lblTargetConfig = new System.Windows.Forms.Label();
			m_grpWobj = new CollapsibleGroupBox();
			m_comTask = new System.Windows.Forms.ComboBox();
			m_lblTask = new System.Windows.Forms.Label();
			m_btnEdit = new System.Windows.Forms.Button();
			m_btnNew = new System.Windows.Forms.Button();
			m_comWobj = new System.Windows.Forms.ComboBox();
			m_panOk.SuspendLayout();
			m_grpSafePlane.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(m_numLengthOfMoveL)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(m_numSafePlaneHeight)).BeginInit();
			m_grpBasic.SuspendLayout();
			m_grpTargetConfig.SuspendLayout();
			m_grpWobj.SuspendLayout();
			this.SuspendLayout();
			// 
			// m_btnOK
			// 
			m_btnOK.Location = new System.Drawing.Point(3, 3);
			m_btnOK.Name = "m_btnOK";
			m_btnOK.Size = new System.Drawing.Size(75, 23);
			m_btnOK.TabIndex = 8;
			m_btnOK.Text = "OK";
			m_btnOK.UseVisualStyleBackColor = true;
			m_btnOK.Click += new System.EventHandler(m_btnOK_Click);
			// 
			// m_btnCancel
			// 
			m_btnCancel.Location = new System.Drawing.Point(84, 3);
			m_btnCancel.Name = "m_btnCancel";
			m_btnCancel.Size = new System.Drawing.Size(75, 23);
			m_btnCancel.TabIndex = 9;
			m_btnCancel.Text = "Cancel";
			m_btnCancel.UseVisualStyleBackColor = true;
			m_btnCancel.Click += new System.EventHandler(m_btnCancel_Click);
			// 
			// m_panOk
			// 
			m_panOk.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			m_panOk.Controls.Add(m_btnCancel);
			m_panOk.Controls.Add(m_btnOK);
			m_panOk.Location = new System.Drawing.Point(118, 280);
			m_panOk.Name = "m_panOk";
			m_panOk.Size = new System.Drawing.Size(163, 29);
			m_panOk.TabIndex = 0;
			// 
			// m_grpSafePlane
			// 
			m_grpSafePlane.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
			m_grpSafePlane.Collapsed = false;
			m_grpSafePlane.CollapseHeight = 22;
			m_grpSafePlane.Controls.Add(m_numLengthOfMoveL);
			m_grpSafePlane.Controls.Add(m_numSafePlaneHeight);
			m_grpSafePlane.Controls.Add(m_lblSafePlaneLengthOfWithdraw);
			m_grpSafePlane.Controls.Add(m_lblSafePlaneHeight);
			m_grpSafePlane.Location = new System.Drawing.Point(0, 133);
			m_grpSafePlane.Name = "m_grpSafePlane";
			m_grpSafePlane.Size = new System.Drawing.Size(284, 76);
			m_grpSafePlane.TabIndex = 21;
			m_grpSafePlane.TabStop = false;
			m_grpSafePlane.Text = "Safe Plane";
			m_grpSafePlane.CollapseChanged += new CollapsibleGroupBox.OnCollapseChanged(m_grpSafePlane_CollapseChanged);
			// 
			// m_numLengthOfMoveL
			// 
			m_numLengthOfMoveL.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			m_numLengthOfMoveL.Location = new System.Drawing.Point(141, 47);
			m_numLengthOfMoveL.Maximum = new decimal(new int[] {
            100000,
            0,
            0,
            0});
			m_numLengthOfMoveL.Minimum = new decimal(new int[] {
            100000,
            0,
            0,
            -2147483648});
			m_numLengthOfMoveL.Name = "m_numLengthOfMoveL";
			m_numLengthOfMoveL.Size = new System.Drawing.Size(135, 20);
			m_numLengthOfMoveL.TabIndex = 3;
			m_numLengthOfMoveL.ValueChanged += new System.EventHandler(m_numLengthOfMoveL_ValueChanged);
			// 
			// m_lblSafePlaneLengthOfWithdraw
			// 
			m_lblSafePlaneLengthOfWithdraw.Location = new System.Drawing.Point(8, 50);
			m_lblSafePlaneLengthOfWithdraw.Name = "m_lblSafePlaneLengthOfWithdraw";
			m_lblSafePlaneLengthOfWithdraw.Size = new System.Drawing.Size(154, 13);
			m_lblSafePlaneLengthOfWithdraw.TabIndex = 2;
			m_lblSafePlaneLengthOfWithdraw.Text = " Length of MoveL (mm)";
			// 
			// m_numSafePlaneHeight
			// 
			m_numSafePlaneHeight.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			m_numSafePlaneHeight.Location = new System.Drawing.Point(142, 21);
			m_numSafePlaneHeight.Maximum = new decimal(new int[] {
            100000,
            0,
            0,
            0});
			m_numSafePlaneHeight.Minimum = new decimal(new int[] {
            100000,
            0,
            0,
            -2147483648});
			m_numSafePlaneHeight.Name = "m_numSafePlaneHeight";
			m_numSafePlaneHeight.Size = new System.Drawing.Size(135, 20);
			m_numSafePlaneHeight.TabIndex = 1;
			m_numSafePlaneHeight.ValueChanged += new System.EventHandler(m_numSafePlaneHeight_ValueChanged);
			// 
			// m_lblSafePlaneHeight
			// 
			m_lblSafePlaneHeight.Location = new System.Drawing.Point(9, 24);
			m_lblSafePlaneHeight.Name = "m_lblSafePlaneHeight";
			m_lblSafePlaneHeight.Size = new System.Drawing.Size(153, 13);
			m_lblSafePlaneHeight.TabIndex = 0;
			m_lblSafePlaneHeight.Text = "Safe plane height (mm) ";
			// 
			// m_grpBasic
			// 
			m_grpBasic.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
			m_grpBasic.Collapsed = false;
			m_grpBasic.CollapseHeight = 22;
			m_grpBasic.Controls.Add(m_name);
			m_grpBasic.Controls.Add(m_lblName);
			m_grpBasic.Location = new System.Drawing.Point(0, -1);
			m_grpBasic.Name = "m_grpBasic";
			m_grpBasic.Size = new System.Drawing.Size(284, 54);
			m_grpBasic.TabIndex = 20;
			m_grpBasic.TabStop = false;
			m_grpBasic.Text = "Basic";
			m_grpBasic.CollapseChanged += new CollapsibleGroupBox.OnCollapseChanged(m_grpBasic_CollapseChanged);
			// 
			// m_name
			// 
			m_name.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			m_name.Location = new System.Drawing.Point(142, 21);
			m_name.Name = "m_name";
			m_name.Size = new System.Drawing.Size(135, 20);
			m_name.TabIndex = 23;
			m_name.TextChanged += new System.EventHandler(m_name_TextChanged);
			// 
			// m_lblName
			// 
			m_lblName.Location = new System.Drawing.Point(9, 24);
			m_lblName.Name = "m_lblName";
			m_lblName.Size = new System.Drawing.Size(35, 13);
			m_lblName.TabIndex = 0;
			m_lblName.Text = "Name:";
			// 
			// m_grpTargetConfig
			// 
			m_grpTargetConfig.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
			m_grpTargetConfig.Collapsed = false;
			m_grpTargetConfig.CollapseHeight = 22;
			m_grpTargetConfig.Controls.Add(m_btnTCS);
			m_grpTargetConfig.Controls.Add(m_lblTargetConfig);
			m_grpTargetConfig.Location = new System.Drawing.Point(0, 215);
			m_grpTargetConfig.Name = "m_grpTargetConfig";
			m_grpTargetConfig.Size = new System.Drawing.Size(284, 59);
			m_grpTargetConfig.TabIndex = 19;
			m_grpTargetConfig.TabStop = false;
			m_grpTargetConfig.Text = "Target";
			m_grpTargetConfig.CollapseChanged += new CollapsibleGroupBox.OnCollapseChanged(m_grpTargetConfig_CollapseChanged);
			// 
			// m_btnTCS
			// 
			m_btnTCS.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			m_btnTCS.Image = global::DRAVEVIO.Robotics.MachiningPlus.Resources.toolsetup_32;
			m_btnTCS.Location = new System.Drawing.Point(245, 17);
			m_btnTCS.Name = "m_btnTCS";
			m_btnTCS.Size = new System.Drawing.Size(32, 32);
			m_btnTCS.TabIndex = 18;
			m_btnTCS.UseVisualStyleBackColor = true;
			m_btnTCS.Click += new System.EventHandler(m_btnTCS_Click);
			// 
			// m_lblTargetConfig
			// 
			m_lblTargetConfig.AutoSize = true;
			m_lblTargetConfig.Location = new System.Drawing.Point(7, 27);
			m_lblTargetConfig.Name = "m_lblTargetConfig";
			m_lblTargetConfig.Size = new System.Drawing.Size(103, 13);
			m_lblTargetConfig.TabIndex = 17;
			m_lblTargetConfig.Text = "Target Configuration";
			// 
			// m_grpWobj
			// 
			m_grpWobj.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
			m_grpWobj.Collapsed = false;
			m_grpWobj.CollapseHeight = 22;
			m_grpWobj.Controls.Add(m_comTask);
			m_grpWobj.Controls.Add(m_lblTask);
			m_grpWobj.Controls.Add(m_btnEdit);
			m_grpWobj.Controls.Add(m_btnNew);
			m_grpWobj.Controls.Add(m_comWobj);
			m_grpWobj.Location = new System.Drawing.Point(0, 54);
			m_grpWobj.Name = "m_grpWobj";
			m_grpWobj.Size = new System.Drawing.Size(284, 79);
			m_grpWobj.TabIndex = 7;
			m_grpWobj.TabStop = false;
			m_grpWobj.Text = "WorkObject";
			m_grpWobj.CollapseChanged += new CollapsibleGroupBox.OnCollapseChanged(m_grpWobj_CollapseChanged);
			// 
			// m_comTask
			// 
			m_comTask.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			m_comTask.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			m_comTask.FormattingEnabled = true;
			m_comTask.Location = new System.Drawing.Point(142, 19);
			m_comTask.Name = "m_comTask";
			m_comTask.Size = new System.Drawing.Size(135, 21);
			m_comTask.TabIndex = 24;
			m_comTask.SelectedIndexChanged += new System.EventHandler(m_comTask_SelectedIndexChanged);
			// 
			// m_lblTask
			// 
			m_lblTask.AutoSize = true;
			m_lblTask.Location = new System.Drawing.Point(11, 24);
			m_lblTask.Name = "m_lblTask";
			m_lblTask.Size = new System.Drawing.Size(31, 13);
			m_lblTask.TabIndex = 23;
			m_lblTask.Text = "Task";
			// 
			// m_btnEdit
			// 
			m_btnEdit.Location = new System.Drawing.Point(68, 48);
			m_btnEdit.Name = "m_btnEdit";
			m_btnEdit.Size = new System.Drawing.Size(54, 23);
			m_btnEdit.TabIndex = 22;
			m_btnEdit.Text = "Edit";
			m_btnEdit.UseVisualStyleBackColor = true;
			m_btnEdit.Click += new System.EventHandler(m_btnEdit_Click);
			// 
			// m_btnNew
			// 
			m_btnNew.Location = new System.Drawing.Point(10, 48);
			m_btnNew.Name = "m_btnNew";
			m_btnNew.Size = new System.Drawing.Size(54, 23);
			m_btnNew.TabIndex = 21;
			m_btnNew.Text = "New";
			m_btnNew.UseVisualStyleBackColor = true;
			m_btnNew.Click += new System.EventHandler(m_btnNew_Click);
			// 
			// m_comWobj
			// 
			m_comWobj.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			m_comWobj.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			m_comWobj.FormattingEnabled = true;
			m_comWobj.Location = new System.Drawing.Point(142, 50);
			m_comWobj.Name = "m_comWobj";
			m_comWobj.Size = new System.Drawing.Size(135, 21);
			m_comWobj.TabIndex = 20;
			m_comWobj.SelectedIndexChanged += new System.EventHandler(m_comWobj_SelectedIndexChanged);
			// 
			// UICAMWorkobject
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(m_grpSafePlane);
			this.Controls.Add(m_grpBasic);
			this.Controls.Add(m_grpTargetConfig);
			this.Controls.Add(m_panOk);
			this.Controls.Add(m_grpWobj);
			this.Name = "UICAMWorkobject";
			this.Size = new System.Drawing.Size(284, 317);
			m_panOk.ResumeLayout(false);
			m_grpSafePlane.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(m_numLengthOfMoveL)).EndInit();
			((System.ComponentModel.ISupportInitialize)(m_numSafePlaneHeight)).EndInit();
			m_grpBasic.ResumeLayout(false);
			m_grpBasic.PerformLayout();
			m_grpTargetConfig.ResumeLayout(false);
			m_grpTargetConfig.PerformLayout();
			m_grpWobj.ResumeLayout(false);
			m_grpWobj.PerformLayout();
			this.ResumeLayout(false);

		}
		#endregion
        #endregion
        #endregion
    }
}
