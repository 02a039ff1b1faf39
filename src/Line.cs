/*
 * Draws one black, 1-pixel line with an arrowhead across the control's client area. The
 * LineDirection property chooses which way the line runs. Setting that property repaints the
 * control, and every paint builds a new pen, draws the line, and disposes the pen.
 */
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace GarreRen.AllaRa
{
    public class Line : UserControl
    {
        private System.ComponentModel.Container components = null;

        public Line()
        {
            // この呼び出しは、Windows.Forms フォーム デザイナで必要とされます。
            InitializeComponent();
        }

        /// <summary> 
        /// 使用されているリソースに後処理を実行します。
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

        #region コンポーネント デザイナで生成されたコード 
        /// <summary> 
        /// デザイナ サポートに必要なメソッドです。このメソッドの内容を 
        /// コード エディタで変更しないでください。
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
        }
        #endregion

        LineDirection _ld;
        public LineDirection LineDirection
        {
            get
            {
                return _ld;
            }
            set
            {
                _ld = value;
                // Invalidate makes a change of direction show on the next paint.
                Invalidate();
            }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            Pen p = new Pen(Color.Black, 1);
            // The arrowhead goes on the second point of each DrawLine. So Vertical points down,
            // Horizontal points right, RightDiagonal points down-right, and LeftDiagonal points
            // down-left.
            p.EndCap = LineCap.ArrowAnchor;
            // A value other than the four cases draws nothing.
            switch (_ld)
            {
                case LineDirection.Vertical:
                    // The line sits in the horizontal middle; a width of 21 gives x = 10.
                    int x = this.ClientRectangle.X + this.ClientRectangle.Width / 2;
                    e.Graphics.DrawLine(p, x, this.ClientRectangle.Y, x, this.ClientRectangle.Y + this.ClientRectangle.Height);
                    break;
                case LineDirection.Horizontal:
                    int y = this.ClientRectangle.Y + this.ClientRectangle.Height / 2;
                    e.Graphics.DrawLine(p, this.ClientRectangle.X, y, this.ClientRectangle.X + this.ClientRectangle.Width, y);
                    break;
                case LineDirection.RightDiagonal:
                    // RightDiagonal runs from the top-left to the bottom-right, with its ends
                    // pulled one pixel inward vertically.
                    e.Graphics.DrawLine(p,
                                        this.ClientRectangle.X,
                                        this.ClientRectangle.Y + 1,
                                        this.ClientRectangle.X + this.ClientRectangle.Width,
                                        this.ClientRectangle.Y + this.ClientRectangle.Height - 1);
                    break;
                case LineDirection.LeftDiagonal:
                    e.Graphics.DrawLine(p,
                                        this.ClientRectangle.X + this.ClientRectangle.Width,
                                        this.ClientRectangle.Y,
                                        this.ClientRectangle.X,
                                        this.ClientRectangle.Y + this.ClientRectangle.Height);
                    break;
            }
            p.Dispose();
        }
    }
}
