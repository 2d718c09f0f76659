/*
 * A tool-window user control that lists the parts of the active station in a drop-down and lets
 * the user check or heal the geometry of the chosen part. The parts are looked up again by name
 * when the user clicks a button. Check runs Body.Check on every body and writes one log line
 * saying whether any body reported a problem. Heal builds a new part from healed copies of the
 * bodies, attaches it, gives it the original's placement and name, and removes the original.
 * Cancel hides the window, and once it is hidden the window is removed from the UI environment.
 */
using System;
using System.Windows.Forms;
using DRAVEVIO.Robotics.RobotStudio.Stations;
using DRAVEVIO.Robotics.MachiningApplication;
using DRAVEVIO.Robotics.RobotStudio;
using DRAVEVIO.Robotics.Process.UIControls;
using DRAVEVIO.Robotics.RobotStudio.Environment;
using DRAVEVIO.Robotics.Process.App;
using AppResources = DRAVEVIO.Robotics.Process.App.Resources;


namespace DRAVEVIO.Robotics.MachiningPlus
{
	/// <summary>
	/// Summary description for UCCheckHealGeometry.
	/// </summary>
	public class UCCheckHealGeometry : System.Windows.Forms.UserControl, IToolWindowCtrl
	{
    /// <summary> 
    /// Required designer variable.
    /// </summary>
    private System.ComponentModel.IContainer components = null;
    private System.Windows.Forms.ComboBox m_comboPart;
    private System.Windows.Forms.Button m_btnCheck;
    private System.Windows.Forms.Button m_btnHeal;
    private System.Windows.Forms.Button m_btnCancel;
    private System.Windows.Forms.Label m_lblSelectPart;
		
    /// <summary>
		/// Constructor for UCCheckHealGeometry. 
    /// </summary>
    public UCCheckHealGeometry()
    {
			// InitializeComponent has to run first because it creates the controls whose designer
			// captions are then replaced with resource strings.
			InitializeComponent();
			m_lblSelectPart.Text = DRAVEVIO.Robotics.Process.App.Resources.SelectPart;
			m_btnCheck.Text = DRAVEVIO.Robotics.Process.App.Resources.Check;
			m_btnHeal.Text = DRAVEVIO.Robotics.Process.App.Resources.Heal;
			m_btnCancel.Text = DRAVEVIO.Robotics.Process.App.Resources.Cancel;
			// OnInit is only called here, so the list shows the station's parts as they were when
			// the control was built.
			OnInit();
    }

    private void OnInit()
		{
      try
      {
        m_comboPart.Items.Clear();
        Station station = Station.ActiveStation; ;

        // Only Part components are listed, and only by Name, because the button handlers use that
        // name as the key to find the part again.
        foreach(GraphicComponent graphicComponent in station.GraphicComponents)
        {
          if(graphicComponent is Part)
          {
            m_comboPart.Items.Add(graphicComponent.Name);
          }
        }

        if(m_comboPart.Items.Count > 0)
        {
          // Selecting the first entry makes Text non-empty; with no parts Text stays empty and
          // both buttons show a warning instead.
          m_comboPart.SelectedIndex = 0;
        }
      }
      catch
      {
        // An exception while reading the station leaves the list empty rather than partly filled.
        m_comboPart.Items.Clear();
      }
    }

    /// <summary> 
    /// Clean up any resources being used.
    /// </summary>
    protected override void Dispose( bool disposing )
    {
      if( disposing )
      {
        if (components != null) 
        {
          components.Dispose();
        }
      }
      base.Dispose( disposing );
    }

		#region Component Designer generated code
    /// <summary> 
    /// Required method for Designer support - do not modify 
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
			this.m_comboPart = new System.Windows.Forms.ComboBox();
			this.m_btnCheck = new System.Windows.Forms.Button();
			this.m_btnHeal = new System.Windows.Forms.Button();
			this.m_btnCancel = new System.Windows.Forms.Button();
			this.m_lblSelectPart = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// m_comboPart
			// 
			this.m_comboPart.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.m_comboPart.FormattingEnabled = true;
			this.m_comboPart.Location = new System.Drawing.Point(103, 23);
			this.m_comboPart.Name = "m_comboPart";
			this.m_comboPart.Size = new System.Drawing.Size(156, 21);
			this.m_comboPart.TabIndex = 0;
			// 
			// m_btnCheck
			// 
			this.m_btnCheck.Location = new System.Drawing.Point(22, 59);
			this.m_btnCheck.Name = "m_btnCheck";
			this.m_btnCheck.Size = new System.Drawing.Size(75, 23);
			this.m_btnCheck.TabIndex = 1;
			this.m_btnCheck.Text = "Check";
			this.m_btnCheck.UseVisualStyleBackColor = true;
			this.m_btnCheck.Click += new System.EventHandler(this.m_btnCheck_Click);
			// 
			// m_btnHeal
			// 
			this.m_btnHeal.Location = new System.Drawing.Point(103, 59);
			this.m_btnHeal.Name = "m_btnHeal";
			this.m_btnHeal.Size = new System.Drawing.Size(75, 23);
			this.m_btnHeal.TabIndex = 2;
			this.m_btnHeal.Text = "Heal";
			this.m_btnHeal.UseVisualStyleBackColor = true;
			this.m_btnHeal.Click += new System.EventHandler(this.m_btnHeal_Click);
			// 
			// m_btnCancel
			// 
			this.m_btnCancel.Location = new System.Drawing.Point(184, 59);
			this.m_btnCancel.Name = "m_btnCancel";
			this.m_btnCancel.Size = new System.Drawing.Size(75, 23);
			this.m_btnCancel.TabIndex = 3;
			this.m_btnCancel.Text = "Cancel";
			this.m_btnCancel.UseVisualStyleBackColor = true;
			this.m_btnCancel.Click += new System.EventHandler(this.m_btnCancel_Click);
			// 
			// m_lblSelectPart
			// 
			this.m_lblSelectPart.AutoSize = true;
			this.m_lblSelectPart.Location = new System.Drawing.Point(29, 27);
			this.m_lblSelectPart.Name = "m_lblSelectPart";
			this.m_lblSelectPart.Size = new System.Drawing.Size(59, 13);
			this.m_lblSelectPart.TabIndex = 4;
			this.m_lblSelectPart.Text = "Select Part";
			// 
			// UCCheckHealGeometry
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.m_lblSelectPart);
			this.Controls.Add(this.m_btnCancel);
			this.Controls.Add(this.m_btnHeal);
			this.Controls.Add(this.m_btnCheck);
			this.Controls.Add(this.m_comboPart);
			this.Name = "UCCheckHealGeometry";
			this.Size = new System.Drawing.Size(277, 100);
			this.ResumeLayout(false);
			this.PerformLayout();

    }
		#endregion

    private void m_btnCheck_Click(object sender, System.EventArgs e)
    {
      try
      {
        if(m_comboPart.Text == null || m_comboPart.Text == "")
        {
          MessageBox.Show("Please select a part first.", "Check Part", MessageBoxButtons.OK, MessageBoxIcon.Warning);
          return;
        }

        bool foundError = false;
        System.Windows.Forms.Cursor.Current = Cursors.WaitCursor;
        Station station = Station.ActiveStation; ;
        Part part = station.GraphicComponents[m_comboPart.Text] as Part;

        foreach(Body body in part.Bodies)
        {
          // A positive count from Check marks the part as faulty, and the loop still checks every
          // remaining body.
          if (body.Check() > 0)
          {
            foundError = true;
          }
        }

        System.Windows.Forms.Cursor.Current = Cursors.Default;

        if (foundError)
        {
          Logger.AddMessage("Error found in part:" + m_comboPart.Text + ", please heal it.");
        }
        else
        {
          Logger.AddMessage("No error found in part:" + m_comboPart.Text + ".");
        }
      }
      catch
      {
      }
    }

    private void m_btnHeal_Click(object sender, System.EventArgs e)
    {
      try
      {
        if(m_comboPart.Text == null || m_comboPart.Text == "")
        {
          MessageBox.Show(AppResources.PleaseSelectAPartFirst, AppResources.CheckHealModel, MessageBoxButtons.OK, MessageBoxIcon.Warning);
          return;
        }

        // Answering No aborts the heal before the station is touched.
        if (MessageBox.Show(AppResources.HealPartOperationPrompt, AppResources.CheckHealModel, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
          return;

        try
        {
          System.Windows.Forms.Cursor.Current = Cursors.WaitCursor;
          Station station = Station.ActiveStation; ;
          Part curPart = station.GraphicComponents[m_comboPart.Text] as Part;
          // The original part is not changed; the healed bodies go into this new part.
          Part curPartHealed=new Part();

          foreach(Body curBody in curPart.Bodies)
          {
            curPartHealed.Bodies.Add(Body.Heal(curBody));
          }

          // The healed part is attached and given the original's global matrix so it sits in the
          // same place before the original is removed.
          RSHelper.AttachGraphicComponent(curPartHealed);
          curPartHealed.Transform.GlobalMatrix = curPart.Transform.GlobalMatrix;

          // The name is saved before removal and assigned only after it, so the healed part takes
          // the name once the original is gone.
          string name = curPart.Name;
          station.GraphicComponents.Remove(curPart);

          curPartHealed.Name = name;

          MessageBox.Show(AppResources.HealPart + ": " + m_comboPart.Text + " " + AppResources.Successful);
          Logger.AddMessage(AppResources.HealPart + ": " + m_comboPart.Text + " " + AppResources.Successful);

          System.Windows.Forms.Cursor.Current = Cursors.Default;
        }
        catch(Exception ex)
        {
          // A failure during healing is logged as a warning, and the outer finally still resets
          // the cursor.
          RALogger.Warning(ex.Message);
        }
      }
      catch
      {
      }
      finally
      {
        // Resetting the cursor here covers every exit, including the early returns.
        System.Windows.Forms.Cursor.Current = Cursors.Default;
      }
    }

    private void m_btnCancel_Click(object sender, System.EventArgs e)
    {
      // The key has to match the one the tool window was registered under.
      ToolWindowManager.Hide("BtnCheckHealGeom");
    }

    #region IToolWindowCtrl 成员

    void IToolWindowCtrl.AfterHideToolWindow(DRAVEVIO.Robotics.RobotStudio.Environment.ToolWindow tw)
    {
      // After the window is hidden it is taken out of the environment's window collection.
      UIEnvironment.Windows.Remove(tw);
    }

    void IToolWindowCtrl.BeforeShowToolWindow(DRAVEVIO.Robotics.RobotStudio.Environment.ToolWindow tw)
    {
    }

    #endregion
  }
}
