/*
 * A row of toggle buttons, one per face in _faces, plus a clear button. A face click recomputes
 * the combined surface from the current list, stores it as a single item with SetSurface, then
 * reassigns SurfaceList so every button's checked state follows the list before ClickEvent is
 * raised. The Tooth setter only enables or disables buttons, based on the tooth's shape and jaw.
 * The list assigned through SurfaceList is edited in place, so the caller sees the changes.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace GarreRen.AllaRa
{
	/// <summary>
	/// 歯面 (窩洞面) を選ぶボタンの列です。押した面を SurfaceList に加え、ClickEvent を起こします。
	/// </summary>
	public class ToothSurfaceSelector : UserControl
	{
		/// <summary>
		/// This array order is the on-screen order, and each button's Tag holds its face.
		/// </summary>
		private static readonly ToothSurface[] _faces = { ToothSurface.O, ToothSurface.I, ToothSurface.M, ToothSurface.D, ToothSurface.B, ToothSurface.L, ToothSurface.P };

		#region Fields
		public ClickEventHandler ClickEvent;
		public ClickEventHandler ClearEvent;
		private bool _bFaceOnce;
		private ToothSite _ts;
		private ToothSurfaceCollection _tss = new ToothSurfaceCollection();
		private ToothSurface _tsfCurrent = ToothSurface.None;
		private CheckBox[] _acb = new CheckBox[_faces.Length];
		private Button _btnClear = new Button();
		#endregion

		#region Properties
		/// <summary>
		/// 対象の歯。前歯は切縁 (I)、臼歯は咬合面 (O)、上顎は口蓋側 (P)、下顎は舌側 (L) を選べます。
		/// </summary>
		public ToothSite Tooth
		{
			get { return this._ts; }
			set
			{
				this._ts = value;
				foreach (CheckBox cb in this._acb)
				{
					ToothSurface tsf = (ToothSurface)cb.Tag;
					bool bEnabled = true;
					// With no tooth set, every face is enabled.
					if (value != null)
					{
						if (tsf == ToothSurface.I || tsf == ToothSurface.O)
							bEnabled = (tsf == ToothSurface.I) == (value.ToothShape == ToothShapes.FourParts);
						else if (tsf == ToothSurface.P || tsf == ToothSurface.L)
							bEnabled = (tsf == ToothSurface.P) == value.IsUpper;
					}
					cb.Enabled = bEnabled;
				}
			}
		}
		public ToothSurfaceCollection SurfaceList
		{
			get { return this._tss; }
			set
			{
				this._tss = value != null ? value : new ToothSurfaceCollection();
				ToothSurface tsf = this._tss.GetSurface();
				foreach (CheckBox cb in this._acb)
					cb.Checked = (tsf & (ToothSurface)cb.Tag) != 0;
			}
		}
		#endregion

		/// <param name="bFaceOnce">true のとき一度に一面だけ選べます (内舌面用)</param>
		public ToothSurfaceSelector(bool bFaceOnce)
		{
			this._bFaceOnce = bFaceOnce;
			this.SuspendLayout();
			this._btnClear.Dock = DockStyle.Right;
			this._btnClear.Width = 56;
			this._btnClear.Text = "クリア";
			this._btnClear.Click += new EventHandler(this._btnClear_Click);
			this.Controls.Add(this._btnClear);
			// Docked left in reverse, so the buttons read O, I, M, D, B, L, P from the left.
			for (int i = _faces.Length - 1; i >= 0; i--)
			{
				CheckBox cb = new CheckBox();
				cb.Appearance = Appearance.Button;
				cb.TextAlign = ContentAlignment.MiddleCenter;
				cb.Dock = DockStyle.Left;
				cb.Width = 32;
				cb.Tag = _faces[i];
				cb.Text = _faces[i].ToString();
				cb.Click += new EventHandler(this.Face_Click);
				// Storing at index i keeps _acb in _faces order even though the buttons are added
				// in reverse.
				this._acb[i] = cb;
				this.Controls.Add(cb);
			}
			this.Height = 28;
			this.ResumeLayout(false);
		}

		/// <summary>
		/// 最後に押された面
		/// </summary>
		public ToothSurface GetCurrentFace()
		{
			return this._tsfCurrent;
		}

		public void SetSurfaceList(ToothSurfaceCollection tss)
		{
			this.SurfaceList = tss;
		}

		private void Face_Click(object sender, EventArgs e)
		{
			CheckBox cb = (CheckBox)sender;
			this._tsfCurrent = (ToothSurface)cb.Tag;
			ToothSurface tsf = this._tss.GetSurface();
			if (this._bFaceOnce)
				tsf = cb.Checked ? this._tsfCurrent : ToothSurface.None;
			else
				tsf = cb.Checked ? (tsf | this._tsfCurrent) : (tsf & ~this._tsfCurrent);
			this._tss.SetSurface(tsf);
			// Re-assigning refreshes every button, so in FaceOnce mode the other faces pop out.
			this.SurfaceList = this._tss;
			if (this.ClickEvent != null)
				this.ClickEvent(this, e);
		}

		private void _btnClear_Click(object sender, EventArgs e)
		{
			// The list is cleared in place and then reassigned so all buttons pop out.
			this._tss.Clear();
			this._tsfCurrent = ToothSurface.None;
			this.SurfaceList = this._tss;
			if (this.ClearEvent != null)
				this.ClearEvent(this, e);
		}
	}
}
