using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace DRAVEVIO.Robotics.Process.UIControls
{
    /// <summary>
    /// Custom Button, handles key/mouse flags and notifies parent of drag interaction
    /// </summary>
    [ToolboxItem(true)]
    class MyButton : Button
    {
        internal bool m_bForward;
        private Timer m_Timer;

        /// <summary>
        /// Constructor
        /// </summary>
        public MyButton()
        {
            this.SetStyle(ControlStyles.Selectable, false);
            m_Timer = new Timer();
            m_Timer.Tick += new EventHandler(TimerEventProcessor);
        }

        /// <summary>
        /// Timer event handler, used to repeat increment while mouse/key is down
        /// </summary>
        private void TimerEventProcessor(Object myObject,
                                              EventArgs myEventArgs)
        {
            // Assumes the button always sits directly inside a SliderEx; any other parent throws
            // an invalid cast.
            SliderEx parent = (SliderEx)this.Parent;

            // if user is editing, disable any changes and return
            if (parent.m_bEditMode)
            {
                m_Timer.Stop();
                return;
            }
            
            // Shift chooses the large step; fine tuning replaces both steps with the fine step and
            // ten times it.
            double delta = (Control.ModifierKeys & Keys.Shift) == Keys.Shift ? parent.m_largeDelta : parent.m_smallDelta;

            // fine tuning works ...
            if (parent.m_bFineTune)
            {
                delta = (Control.ModifierKeys & Keys.Shift) == Keys.Shift ? parent.m_fineTuneDelta*10 : parent.m_fineTuneDelta;
            }

            parent.Value += m_bForward ? delta : -delta ;
            // After the first 300 ms delay, the repeat speeds up to every 40 ms while the button
            // is held.
            m_Timer.Interval = 40;
        }

        /// <summary>
        /// Callback method - called when the user presses a key
        /// </summary>
        /// <param name="e">KeyEventArgs object containing event information</param>
        protected override void OnKeyDown(KeyEventArgs e)
        {
            // handle key input        
            if (e.KeyCode == Keys.Space)
            {
                MoveSlider();
            }

            base.OnKeyDown(e);
        }

        /// <summary>
        /// Callback method - called when the user presses a key
        /// </summary>
        /// <param name="e">KeyPressEventArgs object containing event information</param>
        protected override void OnKeyPress(KeyPressEventArgs e)
        {
            char ch = e.KeyChar;

            // if a valid character is pressed, activate the TextBox control ...
            if (ValidChars.activateChars.IndexOf(ch) != -1)
            {
                // activate the TextBox control ...
                ((SliderEx)this.Parent).DisplayEditBox(ch.ToString());
            }

            base.OnKeyPress(e);
        }

        /// <summary>
        /// Moves the slider ...
        /// </summary>
        private void MoveSlider()
        {
            SliderEx parent = (SliderEx)this.Parent;

            // if the control is in edit mode ... return
            if (parent.m_bEditMode) return;

            double delta = (Control.ModifierKeys & Keys.Shift)
                                            == Keys.Shift ? parent.m_largeDelta : parent.m_smallDelta;

            // fine tuning works ...
            if (parent.m_bFineTune)
            {
                delta = (Control.ModifierKeys & Keys.Shift)
                                                == Keys.Shift ? parent.m_fineTuneDelta*10 : parent.m_fineTuneDelta;
            }

            parent.Value += m_bForward ? delta : -delta;

        }


        /// <summary>
        /// callback. called when the user presses a mouse button
        /// </summary>
        /// <param name="e">MouseEventArgs object containing event information </param>
        protected override void OnMouseDown(MouseEventArgs e)
        {
            ((SliderEx)this.Parent).OnBeginDrag();

            //bring parent into focus ...
            this.Parent.Focus();

            base.OnMouseDown(e);

            // One step is taken at once on press, and the timer then provides the held repeat.
            MoveSlider();

            // start timer
            m_Timer.Interval = 300;
            m_Timer.Start();
        }

        /// <summary>
        /// callback. called when the user releases a mouse button
        /// </summary>
        /// <param name="e">MouseEventArgs object containing event information </param>
        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            m_Timer.Stop();
            ((SliderEx)this.Parent).OnEndDrag();
        }

        /// <summary>
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // MyButton
            // 
            this.ResumeLayout(false);

        }
    } // class MyButton
}
