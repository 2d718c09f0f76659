/*
 * Lets the user pick a main cutting tool from the CAM setup's tool root and enter an overlap
 * percentage, then turns them into a distance. On load, the combo box is filled with the tool-root
 * children that are CAMTool objects, skipping side-machining tools and the None tool. If no tool
 * qualifies, the form closes at once. On OK, a ratio within [0, 100) gives the selected tool's tip
 * diameter times (1 - ratio/100), which is passed to ClickOK subscribers before the form closes.
 * The static Ratio carries the last used ratio over to the next instance.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using DRAVEVIO.Robotics.RobotStudio.Stations.Forms;
using DRAVEVIO.Robotics.RobotStudio;
using DRAVEVIO.Robotics.MachiningApplication;
using DRAVEVIO.Robotics.Process.App;
using AppResources = DRAVEVIO.Robotics.Process.App.Resources;

namespace DRAVEVIO.Robotics.MachiningPlus
{
    public partial class FormOverlapCalc : System.Windows.Forms.Form
    {
        #region Membar
        /// <summary>
        /// Static, so every instance of the form shares it and starts its text box at this value;
        /// it is only written by overlappingCalculation.
        /// </summary>
        static public double Ratio = 50; //Set initial value = 50%
        #endregion
        #region Event
        /// <summary>
        /// Backing delegate for ClickOK, invoked with the computed overlap distance.
        /// </summary>
        private OnClickOK _onClickOK;
        public event OnClickOK ClickOK
        {
            add
            {
                OnClickOK _onClickOK_prev;
                OnClickOK _onClickOK_orig;
                // Lock-free add: the loop repeats until CompareExchange confirms no other thread
                // replaced _onClickOK between the read and the write.
                do
                {
                    _onClickOK_prev = _onClickOK;
                    OnClickOK _onClickOK_new = (OnClickOK)Delegate.Combine(_onClickOK_prev, value);
                    _onClickOK_orig = System.Threading.Interlocked.CompareExchange<OnClickOK>(ref _onClickOK, _onClickOK_new, _onClickOK_prev);
                }
                while (_onClickOK_orig != _onClickOK_prev);
            }
            remove
            {
                OnClickOK _onClickOK_prev;
                OnClickOK _onClickOK_orig;
                // Same retry loop as add; removing a handler that was never added leaves the list
                // as it was.
                do
                {
                    _onClickOK_prev = _onClickOK;
                    OnClickOK _onClickOK_new = (OnClickOK)Delegate.Remove(_onClickOK_prev, value);
                    _onClickOK_orig = System.Threading.Interlocked.CompareExchange<OnClickOK>(ref _onClickOK, _onClickOK_new, _onClickOK_prev);
                }
                while (_onClickOK_orig != _onClickOK_prev);
            }
        }
        #endregion
        /// <summary>
        /// Constructor
        /// </summary>
        public FormOverlapCalc()
        {
            InitializeComponent();
        }
        /// <summary>
        /// Loading Event of Overlap Calculation form. All tools are added.
        /// </summary>
        private void FormOverlapCalc_Load(object sender, EventArgs e)
        {
            // Children are CAMObject, so only those that cast to CAMTool are kept.
            List<CAMObject> camTool = CAMSetup.Instance.ToolRoot.Children;
            List<CAMTool> camToolList = new List<CAMTool>();

            for (int i = 0; i < camTool.Count; i++)
            {
                CAMTool tool = camTool[i] as CAMTool;

                if (tool != null)
                {
                    camToolList.Add(tool);
                }    
            }

            this.m_comboSel.DropDownStyle = ComboBoxStyle.DropDownList;
            this.m_comboSel.Items.Clear();

            // Items hold the CAMTool objects themselves, so overlappingCalculation can match
            // SelectedItem against the tool list by reference.
            for (int i = 0; i < camToolList.Count; i++)
            {
                //Only the main tool can be used for calculation.
                if (!camToolList[i].SideMachining && !(camToolList[i] is None))
                {
                        this.m_comboSel.Items.Add(camToolList[i]);
                }
            }

            m_lbRatio.Text = AppResources.OverlappingRatio;
            m_numericTextBoxRatio.Value = Ratio;

            m_btnOK.Text = AppResources.OK;
            m_btnCancel.Text = AppResources.Cancel;

            if (m_comboSel.Items.Count > 0)
            {
                m_comboSel.SelectedIndex = 0;
            }
            else
            {
                // With no eligible tool there is nothing to calculate, so the form closes and the
                // user is told why.
                this.Close();
                MessageBox.Show(AppResources.NoValidToolForCalculatingOverlappingRatio);
            }
            
        }
        ///<summary>
        ///Calculate the overlapping diameter.
        ///</summary>
        ///<param name="ratio">overlapping ratio</param>
        ///<returns>
        ///result of overlapping calculation
        ///</returns>
        private double overlappingCalculation(double ratio)
        {
            // Stays 0 if the selected item no longer matches any tool under the tool root.
            double result = 0;
            List<CAMObject> camTool = CAMSetup.Instance.ToolRoot.Children;
            List<CAMTool> camToolList = new List<CAMTool>();

            for (int i = 0; i < camTool.Count; i++)
            {
                CAMTool tool = camTool[i] as CAMTool;

                if (tool != null)
                {
                    camToolList.Add(tool);
                }
            }

            for (int i = 0; i < camToolList.Count; i++)
            {
                if (camToolList[i] == this.m_comboSel.SelectedItem)
                {
                    // Example: tip diameter 10 with ratio 50 gives 10 * (1 - 0.5) = 5; ratio 25
                    // gives 7.5.
                    result = camToolList[i].TipDiameter * (1 - ratio / 100);
                }
            }
            Ratio = ratio;
            return result;
        }
        /// <summary>
        /// OK Button Click Event.
        /// </summary>
        private void m_btnOK_Click(object sender, EventArgs e)
        {
            // The text box's own limits are far wider, so the valid range [0, 100) is checked
            // here; returning keeps the form open for correction.
            if (m_numericTextBoxRatio.Value >= 100 || m_numericTextBoxRatio.Value < 0)
            {
                MessageBox.Show(AppResources.InvalidOverlappingRatio);
                return;
            }

            // With no subscriber the calculation is skipped, so Ratio is not updated either.
            if (_onClickOK != null)
            {
                _onClickOK(overlappingCalculation(m_numericTextBoxRatio.Value));
            }
            this.Close();
        }
        /// <summary>
        /// Cancel Button Click Event.
        /// </summary>
        private void m_btnCancel_Click(object sender, EventArgs e)
        {
            // Cancel raises no event and leaves Ratio unchanged.
            Close();
        }
    }
}
