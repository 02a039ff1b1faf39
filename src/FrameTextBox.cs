/*
 * A TextBox that, once a handler is attached to EnterCompleteEvent, catches Return and Escape
 * key-down messages before normal key handling and passes the key to that handler; other keys,
 * other messages, and the case with no handler get default preprocessing.
 */
using System;
using System.Windows.Forms;

namespace GarreRen.AllaRa
{
    public class FrameTextBoxEventArgs: EventArgs
    {
        public Keys KeyData;
        public FrameTextBoxEventArgs(Keys key)
        {
            this.KeyData = key;
        }
    }

    public class FrameTextBox : System.Windows.Forms.TextBox
    {
        public EnterCompleteEventHandler EnterCompleteEvent;

        const int WM_KEYDOWN = 0x0100;
        public override bool PreProcessMessage(ref System.Windows.Forms.Message msg)
        {
            if (EnterCompleteEvent != null)
            {
                if ( msg.Msg == WM_KEYDOWN)
                {
                    Keys key = (Keys)msg.WParam.ToInt32();
                    if (key == Keys.Return || key == Keys.Escape)
                    {
                        FrameTextBoxEventArgs e = new FrameTextBoxEventArgs(key);
                        EnterCompleteEvent(this, e);
                        // Returning true without calling the base skips the default handling of
                        // Return and Escape, so the form's accept or cancel buttons never see
                        // these keys.
                        return true;
                    }
                }
            }
            return base.PreProcessMessage(ref msg);
        }

    }
}
