/*
 * Preferences page with two drop-downs, one for the default path optimizer and one for the default
 * axis range. The constructor fills both lists from the application resources and selects the
 * entries stored in a MachiningPreferences object. Save writes the chosen texts back to such an
 * object. Values are matched and stored by their displayed text, so a stored value is found again
 * only if it equals one of the resource strings.
 */
#region

using System.ComponentModel;
using System.Windows.Forms;
using DRAVEVIO.Robotics.MachiningApplication;
using DRAVEVIO.Robotics.Process.App;
using AppResources = DRAVEVIO.Robotics.Process.App.Resources;

#endregion

namespace DRAVEVIO.Robotics.MachiningPlus
{
    public class UCPathOptimizerPref : UserControl, IUCContentOption
    {
        private IContainer components;
        private GroupBox m_grpPathOptimizer;
        private Label labelDefaultAxisRange;
        private Label labelDefaultPathOptmizer;
        private ComboBox boxDefaultAxisRange;
        private ComboBox boxDefaultOptimizer;

        #region Constructor

        public UCPathOptimizerPref(MachiningPreferences prefs)
        {
            InitializeComponent();
            Init(prefs);

            // Label texts come from resources after Init, replacing the text the designer set.
            labelDefaultPathOptmizer.Text = AppResources.DefaultPathOptmizer;
            labelDefaultAxisRange.Text = AppResources.DefaultAxisRange;
        }

        #endregion

        #region Private functions

        private void Init(MachiningPreferences prefs)
        {
            // Init default optimizer combo box:
            {
                // The designer's items are replaced with resource strings, and the stored
                // preference is compared against these.
                boxDefaultOptimizer.Items.Clear();

                boxDefaultOptimizer.Items.Add(AppResources.ManualOptimizer);
                boxDefaultOptimizer.Items.Add(AppResources.AutomaticOptimizer);

                int selectedIndex;
                if (string.IsNullOrEmpty(prefs.PathOptmizerDefaultPathOptimzer))
                {
                    selectedIndex = 0;
                }
                else
                {
                    selectedIndex = boxDefaultOptimizer.Items.IndexOf(prefs.PathOptmizerDefaultPathOptimzer);
                }

                // An empty preference or one matching no item text falls back to the first item,
                // ManualOptimizer.
                if (selectedIndex < 0)
                {
                    selectedIndex = 0;
                }

                boxDefaultOptimizer.SelectedIndex = selectedIndex;
            }

            // Init default axis range combo box:
            {
                boxDefaultAxisRange.Items.Clear();

                boxDefaultAxisRange.Items.Add(AppResources.AxisRange180);
                boxDefaultAxisRange.Items.Add(AppResources.AxisRange360);

                int selectedIndex;
                if (string.IsNullOrEmpty(prefs.PathOptimizerDefaultAxisRange))
                {
                    selectedIndex = 0;
                }
                else
                {
                    selectedIndex = boxDefaultAxisRange.Items.IndexOf(prefs.PathOptimizerDefaultAxisRange);
                }

                // Same fallback: empty or unknown values select AxisRange180.
                if (selectedIndex < 0)
                {
                    selectedIndex = 0;
                }

                boxDefaultAxisRange.SelectedIndex = selectedIndex;
            }
        }

        public void Save(MachiningPreferences prefs)
        {
            // The items are strings, so the selected text is saved as is; with nothing selected
            // the preference becomes null.
            prefs.PathOptmizerDefaultPathOptimzer = boxDefaultOptimizer.SelectedItem as string;
            prefs.PathOptimizerDefaultAxisRange = boxDefaultAxisRange.SelectedItem as string;
        }

        #endregion

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                components?.Dispose();
            }

            base.Dispose(disposing);
        }

        #region Component Designer generated code

        private void InitializeComponent()
        {
            this.m_grpPathOptimizer = new System.Windows.Forms.GroupBox();
            this.boxDefaultAxisRange = new System.Windows.Forms.ComboBox();
            this.boxDefaultOptimizer = new System.Windows.Forms.ComboBox();
            this.labelDefaultAxisRange = new System.Windows.Forms.Label();
            this.labelDefaultPathOptmizer = new System.Windows.Forms.Label();
            this.m_grpPathOptimizer.SuspendLayout();
            this.SuspendLayout();
            // 
            // m_grpPathOptimizer
            // 
            this.m_grpPathOptimizer.Controls.Add(this.boxDefaultAxisRange);
            this.m_grpPathOptimizer.Controls.Add(this.boxDefaultOptimizer);
            this.m_grpPathOptimizer.Controls.Add(this.labelDefaultAxisRange);
            this.m_grpPathOptimizer.Controls.Add(this.labelDefaultPathOptmizer);
            this.m_grpPathOptimizer.Dock = System.Windows.Forms.DockStyle.Top;
            this.m_grpPathOptimizer.Location = new System.Drawing.Point(0, 0);
            this.m_grpPathOptimizer.Name = "m_grpPathOptimizer";
            this.m_grpPathOptimizer.Size = new System.Drawing.Size(516, 106);
            this.m_grpPathOptimizer.TabIndex = 2;
            this.m_grpPathOptimizer.TabStop = false;
            this.m_grpPathOptimizer.Text = "Path Optimizer";
            // 
            // boxDefaultAxisRange
            // 
            this.boxDefaultAxisRange.FormattingEnabled = true;
            this.boxDefaultAxisRange.Items.AddRange(new object[] {
            "+180 to -180",
            "+360 to -360"});
            this.boxDefaultAxisRange.Location = new System.Drawing.Point(376, 63);
            this.boxDefaultAxisRange.Name = "boxDefaultAxisRange";
            this.boxDefaultAxisRange.Size = new System.Drawing.Size(121, 21);
            this.boxDefaultAxisRange.TabIndex = 7;
            // 
            // boxDefaultOptimizer
            // 
            this.boxDefaultOptimizer.FormattingEnabled = true;
            this.boxDefaultOptimizer.Items.AddRange(new object[] {
            "Automatic Optimizer",
            "Manual Optimizer"});
            this.boxDefaultOptimizer.Location = new System.Drawing.Point(376, 29);
            this.boxDefaultOptimizer.Name = "boxDefaultOptimizer";
            this.boxDefaultOptimizer.Size = new System.Drawing.Size(121, 21);
            this.boxDefaultOptimizer.TabIndex = 6;
            // 
            // labelDefaultAxisRange
            // 
            this.labelDefaultAxisRange.AutoSize = true;
            this.labelDefaultAxisRange.Location = new System.Drawing.Point(6, 66);
            this.labelDefaultAxisRange.Name = "labelDefaultAxisRange";
            this.labelDefaultAxisRange.Size = new System.Drawing.Size(98, 13);
            this.labelDefaultAxisRange.TabIndex = 4;
            this.labelDefaultAxisRange.Text = "Default Axis Range";
            // 
            // labelDefaultPathOptmizer
            // 
            this.labelDefaultPathOptmizer.AutoSize = true;
            this.labelDefaultPathOptmizer.Location = new System.Drawing.Point(6, 32);
            this.labelDefaultPathOptmizer.Name = "labelDefaultPathOptmizer";
            this.labelDefaultPathOptmizer.Size = new System.Drawing.Size(110, 13);
            this.labelDefaultPathOptmizer.TabIndex = 0;
            this.labelDefaultPathOptmizer.Text = "Default Path Optmizer";
            // 
            // UCPathOptimizerPref
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.m_grpPathOptimizer);
            this.Name = "UCPathOptimizerPref";
            this.Size = new System.Drawing.Size(516, 343);
            this.m_grpPathOptimizer.ResumeLayout(false);
            this.m_grpPathOptimizer.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion
    }
}
