using System;
using System.Windows.Forms;

namespace DRAVEVIO.Robotics.Process.UIControls
{
    /// <summary>
    /// Custom TextBox. handles user text entry and manipulates value flags
    /// </summary>
    class MyTextBox : TextBox
    {
        public bool m_bCancelled;
        public ErrorProvider m_errorProvider;
        private bool m_bPressedBackKey;

        /// <summary>
        /// constructor
        /// </summary>
        public MyTextBox()
        {
            m_bCancelled = false;
            m_bPressedBackKey = false;
            m_errorProvider = new ErrorProvider();
            

        }

        /// <summary>
        /// pre-processes keys before they are passed to the control ...
        /// </summary>
        /// <param name="msg">The keyboard message to be pre-processed</param>
        /// <returns>true if the message has been handled or false otherwise</returns>
        public override bool PreProcessMessage(ref Message msg)
        {
            // if key has been pressed ...
            if (msg.Msg == 0x0100)
            {
                // get a pointer to the key being pressed ...
                Keys nKey = (Keys)msg.WParam.ToInt32();

                // if Enter has been pressed ...
                if ((nKey == Keys.Return) || (nKey == Keys.Enter))
                {
                    // give back the focus to the parent ...
                    Parent.Parent.Focus();

                    // let caller know as much ...
                    return true;
                }
                // if the ESC key has been pressed ...
                else if (nKey == Keys.Escape)
                {
                    // Marks the edit as abandoned for whoever reads this flag when focus leaves.
                    m_bCancelled = true;
                    Parent.Parent.Focus();

                    // let caller know as much ...
                    return true;
                }
            }

            // default behavior
            return base.PreProcessMessage(ref msg);
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Down || e.KeyCode == Keys.Up)
            {
                // Up and Down move focus to the previous or next sibling of the slider, wrapping
                // around.
                Parent.Parent.SelectNextControl(Parent, e.KeyCode == Keys.Down, true, false, true);
            }

            // default behaviour
            base.OnKeyDown(e);

            if (e.KeyCode == Keys.Back)
            {
                // Backspace has no entry in the allowed list, so this flag lets the following
                // KeyPress through.
                m_bPressedBackKey = true;
            }
        }

        protected override void OnKeyUp(KeyEventArgs e)
        {

            base.OnKeyUp(e);
        }

        protected override void OnGotFocus(EventArgs e)
        {
            base.OnGotFocus(e);
            // All the text is selected on entry, so the first keystroke replaces the old value.
            Select(0, this.Text.Length);
        }

        protected override void OnKeyPress(KeyPressEventArgs e)
        {
            char ch = e.KeyChar;

            // validate key press and mark as handled if invalid ...
            if ((ValidChars.validateChars.IndexOf(ch) == -1) && !m_bPressedBackKey)
            {
                e.Handled = true;
            }

            m_bPressedBackKey = false;
            
            base.OnKeyPress(e);
        }

    } // MyTextBox
}
