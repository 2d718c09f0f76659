/*
 * Shows three safe-plane preferences as numeric spinners: the default safe plane height, the
 * default MoveL length along the tool axis and the safe path interpolation distance. The
 * constructor fills the spinners from a MachiningPreferences object, and Save writes their values
 * back to the object it is given. Edits stay only in the spinners until Save is called.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DRAVEVIO.Robotics.MachiningApplication;
using DRAVEVIO.Robotics.Process.App;
using AppResources = DRAVEVIO.Robotics.Process.App.Resources;

namespace DRAVEVIO.Robotics.MachiningPlus
{
    /// <summary>
    /// Option page for the safe plane preferences
    /// </summary>
    public class UCSafePlanePrefs : UserControl, IUCContentOption
    {
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="prefs">The machining preferences to show</param>
        public UCSafePlanePrefs(MachiningPreferences prefs)
        {
            // InitializeComponent must run first because it creates the controls that the next
            // lines relabel; the resource strings replace the designer's default English texts.
            InitializeComponent();
            m_grpSafePlane.Text = AppResources.SafePlane;
            m_lblDefaultSafePlaneHeight.Text = AppResources.SafePlaneDefaultHeight;
            m_lblDefaultLengthOfWithdraw.Text = AppResources.SafePlaneDefaultLengthOfWithdraw;
            m_lblInterpolationDistance.Text = AppResources.SafePathMaxDistanceInInterpolation;
            Init(prefs);
        }

        #region Private Methods

        private void Init(MachiningPreferences prefs)
        {
            // The designer gives each spinner a Maximum of 100000 and leaves the default Minimum
            // of 0. NumericUpDown throws ArgumentOutOfRangeException when Value is set outside
            // that range, so stored preferences must lie between 0 and 100000.
            _numSafePlaneHeight.Value = (decimal)((double)prefs.SafePlaneDefaultHeight);
            _numLengthMoveL.Value = (decimal)((double)prefs.SafePlaneDefaultLengthOfMoveL);
            _numInterpolationDistance.Value = (decimal)((double)prefs.SafePathInterpolationDistance);
        }
        #endregion

        /// <summary>
        /// Save the UI setting to the prefs
        /// </summary>
        /// <param name="prefs">The machining preferences to update</param>
        public void Save(MachiningPreferences prefs)
        {
            // Each spinner value is converted back to double and written to the same preference
            // that Init read it from.
            prefs.SafePlaneDefaultHeight = (double)_numSafePlaneHeight.Value;
            prefs.SafePlaneDefaultLengthOfMoveL = (double)_numLengthMoveL.Value;
            prefs.SafePathInterpolationDistance = (double)_numInterpolationDistance.Value;
        }

        /// <summary>
        ///  Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.m_grpSafePlane = new System.Windows.Forms.GroupBox();
            this._numLengthMoveL = new System.Windows.Forms.NumericUpDown();
            this.m_lblDefaultLengthOfWithdraw = new System.Windows.Forms.Label();
            this._numInterpolationDistance = new System.Windows.Forms.NumericUpDown();
            this.m_lblInterpolationDistance = new System.Windows.Forms.Label();
            this._numSafePlaneHeight = new System.Windows.Forms.NumericUpDown();
            this.m_lblDefaultSafePlaneHeight = new System.Windows.Forms.Label();
            this.m_grpSafePlane.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._numLengthMoveL)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._numInterpolationDistance)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._numSafePlaneHeight)).BeginInit();
            this.SuspendLayout();
            // 
            // m_grpSafePlane
            // 
            this.m_grpSafePlane.Controls.Add(this._numLengthMoveL);
            this.m_grpSafePlane.Controls.Add(this.m_lblDefaultLengthOfWithdraw);
            this.m_grpSafePlane.Controls.Add(this._numInterpolationDistance);
            this.m_grpSafePlane.Controls.Add(this.m_lblInterpolationDistance);
            this.m_grpSafePlane.Controls.Add(this._numSafePlaneHeight);
            this.m_grpSafePlane.Controls.Add(this.m_lblDefaultSafePlaneHeight);
            this.m_grpSafePlane.Dock = System.Windows.Forms.DockStyle.Top;
            this.m_grpSafePlane.Location = new System.Drawing.Point(0, 0);
            this.m_grpSafePlane.Name = "m_grpSafePlane";
            this.m_grpSafePlane.Size = new System.Drawing.Size(516, 110);
            this.m_grpSafePlane.TabIndex = 1;
            this.m_grpSafePlane.TabStop = false;
            this.m_grpSafePlane.Text = "Safe Plane";
            // 
            // _numLengthMoveL
            // 
            this._numLengthMoveL.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this._numLengthMoveL.Location = new System.Drawing.Point(377, 53);
            this._numLengthMoveL.Maximum = new decimal(new int[] {
            100000,
            0,
            0,
            0});
            this._numLengthMoveL.Name = "_numLengthMoveL";
            this._numLengthMoveL.Size = new System.Drawing.Size(120, 20);
            this._numLengthMoveL.TabIndex = 5;
            // 
            // m_lblDefaultLengthOfWithdraw
            // 
            this.m_lblDefaultLengthOfWithdraw.AutoSize = true;
            this.m_lblDefaultLengthOfWithdraw.Location = new System.Drawing.Point(6, 55);
            this.m_lblDefaultLengthOfWithdraw.Name = "m_lblDefaultLengthOfWithdraw";
            this.m_lblDefaultLengthOfWithdraw.Size = new System.Drawing.Size(234, 13);
            this.m_lblDefaultLengthOfWithdraw.TabIndex = 4;
            this.m_lblDefaultLengthOfWithdraw.Text = "Default length of MoveL along the tool axis (mm)";
            // 
            // _numInterpolationDistance
            // 
            this._numInterpolationDistance.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this._numInterpolationDistance.Location = new System.Drawing.Point(377, 77);
            this._numInterpolationDistance.Maximum = new decimal(new int[] {
            100000,
            0,
            0,
            0});
            this._numInterpolationDistance.Name = "_numInterpolationDistance";
            this._numInterpolationDistance.Size = new System.Drawing.Size(120, 20);
            this._numInterpolationDistance.TabIndex = 3;
            // 
            // m_lblInterpolationDistance
            // 
            this.m_lblInterpolationDistance.AutoSize = true;
            this.m_lblInterpolationDistance.Location = new System.Drawing.Point(6, 78);
            this.m_lblInterpolationDistance.Name = "m_lblInterpolationDistance";
            this.m_lblInterpolationDistance.Size = new System.Drawing.Size(229, 13);
            this.m_lblInterpolationDistance.TabIndex = 2;
            this.m_lblInterpolationDistance.Text = "Safe path interpolation setting (target distance) ";
            // 
            // _numSafePlaneHeight
            // 
            this._numSafePlaneHeight.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this._numSafePlaneHeight.Location = new System.Drawing.Point(377, 28);
            this._numSafePlaneHeight.Maximum = new decimal(new int[] {
            100000,
            0,
            0,
            0});
            this._numSafePlaneHeight.Name = "_numSafePlaneHeight";
            this._numSafePlaneHeight.Size = new System.Drawing.Size(120, 20);
            this._numSafePlaneHeight.TabIndex = 1;
            // 
            // m_lblDefaultSafePlaneHeight
            // 
            this.m_lblDefaultSafePlaneHeight.AutoSize = true;
            this.m_lblDefaultSafePlaneHeight.Location = new System.Drawing.Point(6, 29);
            this.m_lblDefaultSafePlaneHeight.Name = "m_lblDefaultSafePlaneHeight";
            this.m_lblDefaultSafePlaneHeight.Size = new System.Drawing.Size(150, 13);
            this.m_lblDefaultSafePlaneHeight.TabIndex = 0;
            this.m_lblDefaultSafePlaneHeight.Text = "Default safe plane height (mm)";
            // 
            // UCSafePlanePrefs
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.m_grpSafePlane);
            this.Name = "UCSafePlanePrefs";
            this.Size = new System.Drawing.Size(516, 343);
            this.m_grpSafePlane.ResumeLayout(false);
            this.m_grpSafePlane.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this._numLengthMoveL)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._numInterpolationDistance)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._numSafePlaneHeight)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        #region private fileds

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private GroupBox m_grpSafePlane;
        private Label m_lblDefaultSafePlaneHeight;
        private NumericUpDown _numInterpolationDistance;
        private Label m_lblInterpolationDistance;
        private NumericUpDown _numSafePlaneHeight;
        private NumericUpDown _numLengthMoveL;
        private Label m_lblDefaultLengthOfWithdraw;

        #endregion
    }
}
