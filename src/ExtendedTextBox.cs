/*
 * Text box that reads the IME's result reading string after each composition message and passes it
 * to PhoneticChangedEvent, but only while a handler is attached. It goes through the Windows IMM
 * API in imm32.dll and releases the input context after each read.
 */
using System;
using System.Text;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.Drawing.Design;


namespace GarreRen.AllaRa
{
    public class ExtendedTextBox : TextBox
    {
        private const int  GCS_RESULTREADSTR = 0x200;
        private const int WM_IME_COMPOSITION = 0x010f;

        /// <summary>
        /// A public delegate field, not an event. When it is null, WndProc skips every IME query.
        /// </summary>
        public PhoneticChangedEventHandler PhoneticChangedEvent;

        [DllImport("imm32.dll")]
        static extern IntPtr ImmGetContext(IntPtr hwnd);

        [DllImport("imm32.dll")]
        static extern int ImmReleaseContext(IntPtr hwnd, IntPtr himc);

        [DllImport("imm32.dll")]
        static extern int ImmGetCompositionString(
            IntPtr himc, int dw, StringBuilder lpv, int dw2);

        [DllImport("imm32.dll")]
        static extern int ImmGetCompositionString(
            IntPtr himc, int dw, int lpv, int dw2);

        protected override void WndProc(ref System.Windows.Forms.Message m)
        {
            // Base handling runs first, so the text box has already processed the composition
            // before the reading is fetched.
            base.WndProc(ref m);

            if (PhoneticChangedEvent != null && m.Msg == WM_IME_COMPOSITION)
            {
                IntPtr hIme = System.IntPtr.Zero;
                int len = 0;
                
                //IMEのハンドルを取得する
                hIme = ImmGetContext(this.Handle);
                //Yomiの長さを取得する
                len = ImmGetCompositionString(hIme, GCS_RESULTREADSTR, 0, 0);
                // The earlier call with a zero buffer and size only asks for the length. When that
                // length is zero nothing is read or raised, but the context is still released
                // below.
                if (0 < len)
                {
                    StringBuilder sb = new StringBuilder(len);
                    // The second call fills the builder, and its return value sets Length so the
                    // string ends where the written data ends.
                    sb.Length = ImmGetCompositionString(
                        hIme, GCS_RESULTREADSTR, sb, sb.Capacity);
                    string str = sb.ToString();

                    ExtendedTextBoxEventArgs e = new ExtendedTextBoxEventArgs(str);
                    PhoneticChangedEvent(this, e);
                }
                ImmReleaseContext(this.Handle, hIme);
            }
        }
    }

    /// <summary>
    /// Carries the fetched reading string to PhoneticChangedEvent handlers.
    /// </summary>
    public class ExtendedTextBoxEventArgs : EventArgs
    {
        string text = "";
        public ExtendedTextBoxEventArgs(string str) {
            text = str;
        }
        public string Text {
            get {
                return text;
            }
        }
    }



}
