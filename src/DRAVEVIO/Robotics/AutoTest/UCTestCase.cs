using System;
using System.Windows.Forms;
using DRAVEVIO.Robotics.Process.UIControls;
using DRAVEVIO.Robotics.RobotStudio.Environment;

namespace DRAVEVIO.Robotics.AutoTest
{
    /// <summary>
    /// The recording window. Shown, it starts recording the test case that the explorer has just
    /// made and lists each action recorded into it. Save stores the case under its name and
    /// folder; hiding the window ends the recording, saved or not, and tells the delegate.
    /// </summary>
    public class UCTestCase : UserControl, IToolWindowCtrl
    {
        /// <summary>
        /// The id the explorer adds this window under.
        /// </summary>
        private const string kToolWindowId = "MachiningRecordTestCase";

        /// <summary>
        /// One shared instance serves every recording. The explorer adds this same control each
        /// time, so fields and list contents carry over between recordings.
        /// </summary>
        private static UCTestCase _instance;

        private Label lblName;
        private TextBox txtName;
        private Label lblFolder;
        private TextBox txtFolder;
        private ListBox lstActions;
        private Button btnSave;
        private Button btnCancel;

        private UCTestCase()
        {
            InitializeComponent();
        }

        public static UCTestCase Instance
        {
            get
            {
                // Created on first access and reused after that. The constructor is private, so
                // this is the only way to get the control.
                if (_instance == null)
                    _instance = new UCTestCase();
                return _instance;
            }
        }

        public UCTestCaseDelegate Delegate
        {
            get; set;
        }

        /// <summary>
        /// The folder under TestContext.TestCasesDir that the case is saved in.
        /// </summary>
        public String Folder
        {
            get { return txtFolder.Text; }
        }

        public void AddAction(RAction action)
        {
            // Only the action's Id is listed, so the list holds the ids and not the action
            // objects.
            lstActions.Items.Add(action.Id);
        }

        #region IToolWindowCtrl

        /// <summary>
        /// The case starts under its default name, which is also its folder until changed.
        /// </summary>
        void IToolWindowCtrl.BeforeShowToolWindow(ToolWindow tw)
        {
            // StartRecord runs before TestCase.Name is read. The name shown is taken only once
            // recording has been started.
            TestContext.Instance.StartRecord();
            txtName.Text = TestContext.Instance.TestCase.Name;
            txtFolder.Text = txtName.Text;
            // The list is cleared on every show because the shared instance still holds the
            // actions of the previous recording.
            lstActions.Items.Clear();
        }

        void IToolWindowCtrl.AfterHideToolWindow(ToolWindow tw)
        {
            TestContext.Instance.StopRecord();
            // Delegate may be unset. Closing then only stops the recording.
            if (Delegate != null)
            {
                Delegate.OnClose();
            }
        }

        #endregion

        private void btnSave_Click(object sender, EventArgs e)
        {
            // A true result means the name is already taken. The window stays open so another name
            // can be entered.
            if (TestContext.Instance.CheckTestCaseName(txtName.Text))
            {
                MessageBox.Show(String.Format("A test case named {0} already exists.", txtName.Text), Resources.AutoTest);
                return;
            }
            TestContext.Instance.SaveTestCase(txtName.Text, txtFolder.Text);
            // Hiding runs AfterHideToolWindow, so recording stops after the case has been saved.
            ToolWindowManager.Hide(kToolWindowId);
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            ToolWindowManager.Hide(kToolWindowId);
        }

        private void InitializeComponent()
        {
            this.lblName = new System.Windows.Forms.Label();
            this.txtName = new System.Windows.Forms.TextBox();
            this.lblFolder = new System.Windows.Forms.Label();
            this.txtFolder = new System.Windows.Forms.TextBox();
            this.lstActions = new System.Windows.Forms.ListBox();
            this.btnSave = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // lblName
            // 
            this.lblName.AutoSize = true;
            this.lblName.Location = new System.Drawing.Point(4, 7);
            this.lblName.Name = "lblName";
            this.lblName.TabIndex = 0;
            this.lblName.Text = "Name";
            // 
            // txtName
            // 
            this.txtName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.txtName.Location = new System.Drawing.Point(60, 4);
            this.txtName.Name = "txtName";
            this.txtName.Size = new System.Drawing.Size(176, 20);
            this.txtName.TabIndex = 1;
            // 
            // lblFolder
            // 
            this.lblFolder.AutoSize = true;
            this.lblFolder.Location = new System.Drawing.Point(4, 33);
            this.lblFolder.Name = "lblFolder";
            this.lblFolder.TabIndex = 2;
            this.lblFolder.Text = "Folder";
            // 
            // txtFolder
            // 
            this.txtFolder.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.txtFolder.Location = new System.Drawing.Point(60, 30);
            this.txtFolder.Name = "txtFolder";
            this.txtFolder.Size = new System.Drawing.Size(176, 20);
            this.txtFolder.TabIndex = 3;
            // 
            // lstActions
            // 
            this.lstActions.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.lstActions.Location = new System.Drawing.Point(4, 58);
            this.lstActions.Name = "lstActions";
            this.lstActions.Size = new System.Drawing.Size(232, 200);
            this.lstActions.TabIndex = 4;
            // 
            // btnSave
            // 
            this.btnSave.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnSave.Location = new System.Drawing.Point(80, 266);
            this.btnSave.Name = "btnSave";
            this.btnSave.Size = new System.Drawing.Size(75, 23);
            this.btnSave.TabIndex = 5;
            this.btnSave.Text = "Save";
            this.btnSave.UseVisualStyleBackColor = true;
            this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnCancel.Location = new System.Drawing.Point(161, 266);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 6;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // UCTestCase
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnSave);
            this.Controls.Add(this.lstActions);
            this.Controls.Add(this.txtFolder);
            this.Controls.Add(this.lblFolder);
            this.Controls.Add(this.txtName);
            this.Controls.Add(this.lblName);
            this.Name = "UCTestCase";
            this.Size = new System.Drawing.Size(240, 295);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
