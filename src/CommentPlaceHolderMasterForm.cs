/*
 * Lets the user add, edit and delete comment placeholders on a private list of copies, and hands
 * that list to the CommentMaster only when OK is pressed. The constructor copies each placeholder
 * into _al. SetList rebuilds the list box from _al by index, and each button handler changes _al
 * and then calls SetList again. Cancel closes the form without assigning anything to _cm.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;

namespace GarreRen.AllaRa
{
	/// <summary>
	/// コメントのプレースホルダーの一覧です。写しを編集し、OK で CommentMaster に戻します
	/// (保存は呼び出し側)。一件の編集は EditPlaceHolerForm です。
	/// </summary>
	public class CommentPlaceHolderMasterForm : StandardForm
	{
		private ListBox _lb;
		private Button _btnAdd;
		private Button _btnEdit;
		private Button _btnDelete;
		private Button _btnOK;
		private Button _btnCancel;
		private CommentMaster _cm;
		/// <summary>
		/// The working copies. List box row i always shows _al[i], so every change to _al must be
		/// followed by SetList to keep the indices aligned.
		/// </summary>
		private ArrayList _al = new ArrayList();

		public CommentPlaceHolderMasterForm(CommentMaster cm)
		{
			InitializeComponent();
			this._cm = cm;
			if (cm.PlaceHolders != null)
			{
				foreach (CommentPlaceHolder cph in cm.PlaceHolders)
				{
					this._al.Add(new CommentPlaceHolder(cph));
				}
			}
			this.SetList();
		}

		private void SetList()
		{
			this._lb.Items.Clear();
			foreach (CommentPlaceHolder cph in this._al)
			{
				this._lb.Items.Add(cph.Name + "  " + cph.PlaceHolder);
			}
		}

		private bool Edit(CommentPlaceHolder cph)
		{
			EditPlaceHolerForm f = new EditPlaceHolerForm();
			f.PlaceHolder = cph;
			return DialogResult.OK == f.ShowDialog();
		}

		private void _btnAdd_Click(object sender, EventArgs e)
		{
			CommentPlaceHolder cph = new CommentPlaceHolder();
			// The new placeholder is added only when the dialog returns OK, so a cancelled add
			// leaves the list as it was.
			if (this.Edit(cph))
			{
				this._al.Add(cph);
				this.SetList();
			}
		}

		private void _btnEdit_Click(object sender, EventArgs e)
		{
			// Double-clicking the list also runs this handler. With nothing selected,
			// SelectedIndex is -1 and nothing happens.
			if (this._lb.SelectedIndex >= 0 && this.Edit((CommentPlaceHolder)this._al[this._lb.SelectedIndex]))
			{
				this.SetList();
			}
		}

		private void _btnDelete_Click(object sender, EventArgs e)
		{
			if (this._lb.SelectedIndex >= 0)
			{
				this._al.RemoveAt(this._lb.SelectedIndex);
				this.SetList();
			}
		}

		private void _btnOK_Click(object sender, EventArgs e)
		{
			// The master receives this ArrayList itself. Setting DialogResult is what closes the
			// form.
			this._cm.PlaceHolders = this._al;
			this.DialogResult = DialogResult.OK;
		}

		private Button NewButton(string strText, int x, AnchorStyles anchor, EventHandler eh)
		{
			Button btn = new Button();
			btn.Anchor = anchor;
			// Every button is placed at y = 306 near the bottom of the 340-high client area, and
			// its Anchor keeps it there when the form is resized.
			btn.Location = new Point(x, 306);
			btn.Size = new Size(75, 27);
			btn.Text = strText;
			if (eh != null)
			{
				btn.Click += eh;
			}
			this.Controls.Add(btn);
			return btn;
		}

		private void InitializeComponent()
		{
			this._lb = new ListBox();
			this.SuspendLayout();
			this.ClientSize = new Size(420, 340);
			this._lb.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			this._lb.IntegralHeight = false;
			this._lb.Location = new Point(8, 8);
			this._lb.Size = new Size(404, 290);
			this._lb.DoubleClick += new EventHandler(this._btnEdit_Click);
			this.Controls.Add(this._lb);
			AnchorStyles bl = AnchorStyles.Bottom | AnchorStyles.Left;
			AnchorStyles br = AnchorStyles.Bottom | AnchorStyles.Right;
			this._btnAdd = this.NewButton("追加", 8, bl, new EventHandler(this._btnAdd_Click));
			this._btnEdit = this.NewButton("編集", 89, bl, new EventHandler(this._btnEdit_Click));
			this._btnDelete = this.NewButton("削除", 170, bl, new EventHandler(this._btnDelete_Click));
			this._btnOK = this.NewButton("OK", 256, br, new EventHandler(this._btnOK_Click));
			this._btnCancel = this.NewButton("キャンセル", 337, br, null);
			this._btnCancel.DialogResult = DialogResult.Cancel;
			this.CancelButton = this._btnCancel;
			this.MinimizeBox = false;
			this.Name = "CommentPlaceHolderMasterForm";
			this.StartPosition = FormStartPosition.CenterScreen;
			this.Text = "プレースホルダー";
			this.ResumeLayout(false);
		}
	}
}
