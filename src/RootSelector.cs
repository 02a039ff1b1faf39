using System;
using System.Windows.Forms;

namespace GarreRen.AllaRa
{
	/// <summary>
	/// 根管数の選択欄です。項目は "1"～"4" (SelectedIndex = 根管数 - 1) で、"n根管" と表示します。
	/// </summary>
	public class RootSelector : ComboBox
	{
		public RootSelector()
		{
			this.DropDownStyle = ComboBoxStyle.DropDownList;
			this.FormattingEnabled = true;
			// The items are the root counts as strings, so SelectedItem = tp.Tag.ToString() selects
			// the count the treatment piece carries.
			this.Items.AddRange(new object[] { "1", "2", "3", "4" });
		}

		protected override void OnFormat(ListControlConvertEventArgs e)
		{
			base.OnFormat(e);
			e.Value = e.ListItem + "根管";
		}
	}
}
