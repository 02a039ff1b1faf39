using System;
using System.Drawing;
using System.Windows.Forms;

namespace GarreRen.AllaRa
{
	/// <summary>
	/// 複数のドロップダウンリストを横に並べたプロフィール項目です(保険区分)。
	/// </summary>
	public class PartitionInput : ProfileControl
	{
		private ComboBox[] _cbs = new ComboBox[0];
		public event EventHandler SelectedIndexChanged;

		public PartitionInput()
		{
		}

		/// <summary>
		/// iCount 個のドロップダウンリストを作り直します。
		/// </summary>
		public void CreateComboBox(int iCount)
		{
			this.Panel.Controls.Clear();
			this._cbs = new ComboBox[iCount];
			for (int i = 0; i < iCount; i++)
			{
				ComboBox cb = new ComboBox();
				cb.DropDownStyle = ComboBoxStyle.DropDownList;
				cb.ImeMode = ImeMode.Disable;
				cb.SelectedIndexChanged += new EventHandler(this.cb_SelectedIndexChanged);
				this._cbs[i] = cb;
			}
			// Added only after the array is full, because each AddControl lays out all combos.
			foreach (ComboBox cb in this._cbs)
				this.AddControl(cb);
		}

		/// <summary>
		/// Replaces the items of combo iIndex and selects iSelected (-1 when out of range).
		/// </summary>
		public void AddList(int iIndex, int iSelected, string[] items, string strToolTip)
		{
			ComboBox cb = this._cbs[iIndex];
			cb.Items.Clear();
			cb.Items.AddRange(items);
			cb.SelectedIndex = (0 <= iSelected && iSelected < items.Length) ? iSelected : -1;
			this.SetToolTip(cb, strToolTip);
		}

		public ComboBox GetComboBox(int iIndex)
		{
			return this._cbs[iIndex];
		}

		/// <summary>
		/// Binds combo iIndex's strProperty to pi.Value; a null pi removes the binding and the choice.
		/// </summary>
		public void BindProfileItem(int iIndex, ProfileItem pi, string strProperty)
		{
			Bind(this._cbs[iIndex], pi, strProperty);
		}

		public override void EndEdit()
		{
			foreach (ComboBox cb in this._cbs)
			{
				foreach (Binding b in cb.DataBindings)
					b.WriteValue();
			}
		}

		/// <summary>
		/// The combos share the panel width equally, each centred vertically.
		/// </summary>
		protected override void LayoutPanel()
		{
			if (this._cbs.Length == 0)
			{
				base.LayoutPanel();
				return;
			}
			Size sz = this.Panel.ClientSize;
			int w = sz.Width / this._cbs.Length;
			for (int i = 0; i < this._cbs.Length; i++)
			{
				ComboBox cb = this._cbs[i];
				int x = i * w;
				// The last combo takes the remainder.
				int width = (i == this._cbs.Length - 1) ? sz.Width - x : w;
				cb.SetBounds(x, (sz.Height - cb.Height) / 2, width, cb.Height);
			}
		}

		private void cb_SelectedIndexChanged(object sender, EventArgs e)
		{
			if (this.SelectedIndexChanged != null)
				this.SelectedIndexChanged(this, e);
		}
	}
}
