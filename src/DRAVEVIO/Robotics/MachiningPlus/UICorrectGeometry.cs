/*
 * Shows a panel where the user picks a visible graphic component, a reference system, a
 * translation with Euler rotation and a name, and turns them into a corrected copy of the geometry
 * group given to the constructor. The constructor builds the designer controls, adds the position
 * and orientation inputs, then lists the candidate components. Pressing OK runs MoveThenClone,
 * which passes the GetOffset result to GeomCorrection. PushNodeTag then adds the copy to its
 * parent, the geometry tree and the undo history, and the tool window closes.
 */
using DRAVEVIO.Robotics.Math;
using Aga.Controls.Tree;
using DRAVEVIO.Robotics.MachiningApplication;
using DRAVEVIO.Robotics.Process.App;
using DRAVEVIO.Robotics.Process.UIControls;
using DRAVEVIO.Robotics.RobotStudio;
using DRAVEVIO.Robotics.RobotStudio.Environment;
using DRAVEVIO.Robotics.RobotStudio.Stations;
using DRAVEVIO.Robotics.RobotStudio.Stations.Forms;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;

namespace DRAVEVIO.Robotics.MachiningPlus
{
  public class UICorrectGeometry : UserControl
  {
    private PositionControl pc;
    private OrientationControl oc;
    private GeometryGroup ResGroup;
    private IContainer components;
    private GroupBox graphiccomponent_groupbox;
    private Label label1;
    private ComboBox modelComboBox;
    private GroupBox OffsetGroupBox;
    private Button button1;
    private Button button2;
    private GroupBox GeometryInfoGroupBox;
    private TextBox GeometryNmaetextBox;
    private Label label2;
    private ComboBox RefSysComboBox;

    /// <summary>
    /// InitPositionTool must run after InitializeComponent, since it reads RefSysComboBox's size
    /// and position and adds controls to OffsetGroupBox, both created there.
    /// </summary>
    public UICorrectGeometry(GeometryGroup resGroup)
    {
      this.ResGroup = resGroup;
      this.InitializeComponent();
      this.InitPositionTool();
      this.FillModelComboBox();
    }

    public void FillModelComboBox()
    {
      GraphicComponentCollection graphicComponents = Station.ActiveStation.GraphicComponents;
      List<GraphicComponent> list = new List<GraphicComponent>();
      foreach (GraphicComponent component in graphicComponents)
      {
        // Mechanisms, the component named GeomCorrection.ContainerName, and anything hidden in
        // either the UI or the scene are left out.
        if (!(component is Mechanism) && !(component.Name == GeomCorrection.ContainerName) && (component.UIVisible && component.Visible))
          list.Add(component);
      }
      this.modelComboBox.DataSource = (object)list.ToList<GraphicComponent>();
    }

    public void InitPositionTool()
    {
      // The combo box holds the enum names as strings, which MoveThenClone turns back into RefSys
      // with Enum.Parse.
      this.RefSysComboBox.DataSource = (object)Enum.GetNames(typeof(RefSys));
      this.pc = new PositionControl();
      this.pc.Width = this.RefSysComboBox.Width;
      this.pc.Height = this.RefSysComboBox.Height;
      this.oc = new OrientationControl();
      this.oc.Width = this.RefSysComboBox.Width;
      this.oc.Height = this.RefSysComboBox.Height;
      this.OffsetGroupBox.Controls.Add((Control)this.pc);
      this.pc.Location = new System.Drawing.Point(this.RefSysComboBox.Location.X, this.RefSysComboBox.Location.Y + 20);
      this.OffsetGroupBox.Controls.Add((Control)this.oc);
      // With the combo box at Y = 21 and 24 high, pc sits at 41 and oc at 41 + 10 + 24 = 75.
      this.oc.Location = new System.Drawing.Point(this.RefSysComboBox.Location.X, this.RefSysComboBox.Location.Y + 20 + 10 + this.pc.Height);
      this.pc.Show();
      this.oc.Show();
    }

    /// <summary>
    /// The group is added to its parent's children only if it is missing, but a new tree node is
    /// built under the parent's node on each call; the parent must already have a node in the
    /// geometry view.
    /// </summary>
    public void PushNodeTag(GeometryGroup gg)
    {
      if (!((CAMGroup)gg).Parent.Children.Contains((CAMObject)gg))
        ((CAMGroup)gg).Parent.Children.Add((CAMObject)gg);
      NodeCAM parentTagNode = ONT.Instance.GeometryView.FindNodeByObject((CAMObject)((CAMGroup)gg).Parent);
      NodeGeometryGroup nodeTrack = new NodeGeometryGroup(gg, NodeSuffixType.ShowSolvability);
      parentTagNode.Nodes.Add((Node)nodeTrack);
      this.AddChildNodes(nodeTrack, gg);
      CreateGroupChange createGroupChange = new CreateGroupChange(DRAVEVIO.Robotics.Process.App.Resources.CreateGeometry + ": " + ((CAMObject)gg).Name, nodeTrack);
      MainClass.UndoContext.AddChange((RAUndoChange)createGroupChange);
    }

    /// <summary>
    /// Adds one operation node for each direct child of the group; deeper descendants are not
    /// walked here.
    /// </summary>
    private void AddChildNodes(NodeGeometryGroup node, GeometryGroup gg)
    {
      foreach (CAMObject child in gg.Children)
      {
        NodeCAM childNode = (NodeCAM)null;
        childNode = (NodeCAM)new NodeOperation(child as CAMOperation, NodeSuffixType.ShowSolvability);
        node.Nodes.Add((Node)childNode);
      }
    }

    public GeometryGroup MoveThenClone()
    {
      // The as cast leaves model null when nothing is selected, and GetOffset then uses the
      // identity frame for the model.
      GraphicComponent model = this.modelComboBox.SelectedItem as GraphicComponent;
      RefSys selectEnum = (RefSys)Enum.Parse(typeof(RefSys), this.RefSysComboBox.SelectedItem.ToString());
      Vector3 t = new Vector3((double)this.pc.Value.x, (double)this.pc.Value.y, (double)this.pc.Value.z);
      Vector3 r = new Vector3((double)this.oc.Value.x, (double)this.oc.Value.y, (double)this.oc.Value.z);
      ModelOffset offset = this.GetOffset(model, selectEnum, t, r);
      GeomCorrection geometryCorrection = new GeomCorrection(this.ResGroup, offset, this.GeometryNmaetextBox.Text);
      geometryCorrection.Refresh();
      return geometryCorrection.CloneGroup;
    }

    private ModelOffset GetOffset(
      GraphicComponent model,
      RefSys selectEnum,
      Vector3 t,
      Vector3 r)
    {
      // t and the Euler ZYX angles r are given in the chosen reference system. GeomCorrection
      // applies the offset in the model's frame, so it is carried into that frame. For example,
      // World with t = (10, 0, 5) moves the geometry 10 along the world's x and 5 along its z.
      Matrix4 modelFrame = model == null ? Matrix4.Identity : model.Transform.GlobalMatrix;
      // Identity stands for World and for any value not matched below.
      Matrix4 refFrame = Matrix4.Identity;
      if (selectEnum == RefSys.Local)
        refFrame = modelFrame;
      else if (selectEnum == RefSys.Wobj)
        refFrame = this.ResGroup.WobjFrame;
      else if (selectEnum == RefSys.Tool)
        refFrame = Station.ActiveStation.ActiveTask.ActiveTool.Frame.GlobalMatrix;
      // For Local, refFrame equals modelFrame, so the product reduces to new Matrix4(t, r) applied
      // as is.
      Matrix4 offset = modelFrame.Inverse() * refFrame * new Matrix4(t, r) * refFrame.Inverse() * modelFrame;
      return new ModelOffset(model, offset);
    }

    /// <summary>
    /// Order matters: the clone is built first, then added to the tree and undo history, and only
    /// then is the window removed.
    /// </summary>
    private void button1_Click(object sender, EventArgs e)
    {
      GeometryGroup group = this.MoveThenClone();
      this.PushNodeTag(group);
      ToolWindowManager.Remove("BtnModelMoveThenClone");
    }

    protected override void Dispose(bool disposing)
    {
      if (disposing && this.components != null)
        this.components.Dispose();
      base.Dispose(disposing);
    }

    /// <summary>
    /// Designer layout; pc and oc are not created here, so OffsetGroupBox holds only RefSysComboBox
    /// until InitPositionTool runs.
    /// </summary>
    private void InitializeComponent()
    {
      this.graphiccomponent_groupbox = new GroupBox();
      this.label1 = new Label();
      this.modelComboBox = new ComboBox();
      this.OffsetGroupBox = new GroupBox();
      this.RefSysComboBox = new ComboBox();
      this.button1 = new Button();
      this.button2 = new Button();
      this.GeometryInfoGroupBox = new GroupBox();
      this.GeometryNmaetextBox = new TextBox();
      this.label2 = new Label();
      this.graphiccomponent_groupbox.SuspendLayout();
      this.OffsetGroupBox.SuspendLayout();
      this.GeometryInfoGroupBox.SuspendLayout();
      this.SuspendLayout();
      this.graphiccomponent_groupbox.Controls.Add((Control)this.label1);
      this.graphiccomponent_groupbox.Controls.Add((Control)this.modelComboBox);
      this.graphiccomponent_groupbox.Location = new System.Drawing.Point(1, 8);
      this.graphiccomponent_groupbox.Name = "graphiccomponent_groupbox";
      this.graphiccomponent_groupbox.Size = new System.Drawing.Size(317, 89);
      this.graphiccomponent_groupbox.TabIndex = 0;
      this.graphiccomponent_groupbox.TabStop = false;
      this.graphiccomponent_groupbox.Text = "Graphic Component";
      this.label1.AutoSize = true;
      this.label1.Location = new System.Drawing.Point(18, 37);
      this.label1.Name = "label1";
      this.label1.Size = new System.Drawing.Size(34, 17);
      this.label1.TabIndex = 1;
      this.label1.Text = "Item";
      this.modelComboBox.FormattingEnabled = true;
      this.modelComboBox.Location = new System.Drawing.Point(111, 34);
      this.modelComboBox.Name = "modelComboBox";
      this.modelComboBox.Size = new System.Drawing.Size(188, 24);
      this.modelComboBox.TabIndex = 0;
      this.OffsetGroupBox.Controls.Add((Control)this.RefSysComboBox);
      this.OffsetGroupBox.Location = new System.Drawing.Point(3, 206);
      this.OffsetGroupBox.Name = "OffsetGroupBox";
      this.OffsetGroupBox.Size = new System.Drawing.Size(309, 170);
      this.OffsetGroupBox.TabIndex = 2;
      this.OffsetGroupBox.TabStop = false;
      this.OffsetGroupBox.Text = "Offset";
      this.RefSysComboBox.FormattingEnabled = true;
      this.RefSysComboBox.Location = new System.Drawing.Point(109, 21);
      this.RefSysComboBox.Name = "RefSysComboBox";
      this.RefSysComboBox.Size = new System.Drawing.Size(188, 24);
      this.RefSysComboBox.TabIndex = 4;
      this.button1.Location = new System.Drawing.Point(100, 392);
      this.button1.Name = "button1";
      this.button1.Size = new System.Drawing.Size(80, 37);
      this.button1.TabIndex = 0;
      this.button1.Text = "OK";
      this.button1.UseVisualStyleBackColor = true;
      this.button1.Click += new EventHandler(this.button1_Click);
      this.button2.Location = new System.Drawing.Point(200, 392);
      this.button2.Name = "button2";
      this.button2.Size = new System.Drawing.Size(78, 37);
      this.button2.TabIndex = 3;
      this.button2.Text = "Cancel";
      this.button2.UseVisualStyleBackColor = true;
      this.GeometryInfoGroupBox.Controls.Add((Control)this.GeometryNmaetextBox);
      this.GeometryInfoGroupBox.Controls.Add((Control)this.label2);
      this.GeometryInfoGroupBox.Location = new System.Drawing.Point(3, 103);
      this.GeometryInfoGroupBox.Name = "GeometryInfoGroupBox";
      this.GeometryInfoGroupBox.Size = new System.Drawing.Size(316, 85);
      this.GeometryInfoGroupBox.TabIndex = 0;
      this.GeometryInfoGroupBox.TabStop = false;
      this.GeometryInfoGroupBox.Text = "Information";
      this.GeometryNmaetextBox.Location = new System.Drawing.Point(109, 42);
      this.GeometryNmaetextBox.Name = "GeometryNmaetextBox";
      this.GeometryNmaetextBox.Size = new System.Drawing.Size(188, 22);
      this.GeometryNmaetextBox.TabIndex = 1;
      this.label2.AutoSize = true;
      this.label2.Location = new System.Drawing.Point(16, 45);
      this.label2.Name = "label2";
      this.label2.Size = new System.Drawing.Size(45, 17);
      this.label2.TabIndex = 0;
      this.label2.Text = "Name";
      this.AutoScaleDimensions = new System.Drawing.SizeF(8f, 16f);
      this.AutoScaleMode = AutoScaleMode.Font;
      this.AutoScroll = true;
      this.Controls.Add((Control)this.GeometryInfoGroupBox);
      this.Controls.Add((Control)this.button2);
      this.Controls.Add((Control)this.button1);
      this.Controls.Add((Control)this.OffsetGroupBox);
      this.Controls.Add((Control)this.graphiccomponent_groupbox);
      this.Margin = new Padding(4);
      this.Name = "UICorrectGeometry";
      this.Size = new System.Drawing.Size(320, 512);
      this.graphiccomponent_groupbox.ResumeLayout(false);
      this.graphiccomponent_groupbox.PerformLayout();
      this.OffsetGroupBox.ResumeLayout(false);
      this.GeometryInfoGroupBox.ResumeLayout(false);
      this.GeometryInfoGroupBox.PerformLayout();
      this.ResumeLayout(false);
    }
  }
}
