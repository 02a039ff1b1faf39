using System;
using System.Collections.Generic;
using System.Drawing;
using System.Text;
using System.Windows.Forms;

namespace GarreRen.AllaRa
{
	/// <summary>
	/// コメント文中のプレースホルダー(CommentPlaceHolder)ごとに選択欄を作り、選んだ値で文を組み立てるコントロールです。
	/// </summary>
	public class CommentBuilder : System.Windows.Forms.UserControl
	{
		private System.ComponentModel.IContainer components = null;
		private FlowLayoutPanel _flp;
		private List<ComboBox> _cbs = new List<ComboBox>();
		private string _strText = "";
		private TextBox _tb = null;

		public CommentBuilder()
		{
			InitializeComponent();
		}

		/// <summary>
		/// Builds one labelled combo per placeholder found in strText and returns the text with
		/// each placeholder replaced by its default. Changing a combo rewrites tb.Text.
		/// </summary>
		public string CreateControl(string strText, TextBox tb)
		{
			this.Clear();
			this._strText = strText == null ? "" : strText;

			Graphics g = this.CreateGraphics();
			CommentPlaceHolder cph;
			int ich = 0;
			int ichFound;
			while ((ichFound = IndexOfPlaceHolder(this._strText, ich, out cph)) >= 0)
			{
				Label la = new Label();
				la.AutoSize = true;
				la.Margin = new Padding(3, 6, 0, 0);
				la.Text = cph.Name;

				ComboBox cb = new ComboBox();
				cb.DropDownStyle = cph.AllowEdit ? ComboBoxStyle.DropDown : ComboBoxStyle.DropDownList;
				cb.Items.AddRange(cph.GetLines());
				cb.Width = Math.Max(60, cph.GetLongestItemWidth(g, this.Font) + SystemInformation.VerticalScrollBarWidth + 8);
				if (cph.AllowEdit)
					cb.Text = cph.Default;
				else
					cb.SelectedItem = cph.Default;
				cb.TextChanged += new EventHandler(this.cb_Changed);
				cb.SelectedIndexChanged += new EventHandler(this.cb_Changed);

				this._cbs.Add(cb);
				this._flp.Controls.Add(la);
				this._flp.Controls.Add(cb);
				ich = ichFound + cph.PlaceHolder.Length;
			}
			g.Dispose();
			// Set last, so the combos' own change events during setup do not write to tb.
			this._tb = tb;
			return Translate(this._strText, this._cbs);
		}

		/// <summary>
		/// 選択欄をすべて取り除きます。
		/// </summary>
		public void Clear()
		{
			this._tb = null;
			this._cbs.Clear();
			while (this._flp.Controls.Count > 0)
				this._flp.Controls[0].Dispose();
		}

		/// <summary>
		/// プレースホルダーをそれぞれの既定値で置き換えた文字列を返します。
		/// </summary>
		public static string GetTranslatedString(string str)
		{
			return Translate(str == null ? "" : str, null);
		}

		/// <summary>
		/// Replaces placeholders left to right, the n-th by the n-th combo's text, or by its default
		/// when no combos are given.
		/// </summary>
		private static string Translate(string strText, List<ComboBox> cbs)
		{
			StringBuilder sb = new StringBuilder();
			CommentPlaceHolder cph;
			int ich = 0;
			int ichFound;
			int n = 0;
			while ((ichFound = IndexOfPlaceHolder(strText, ich, out cph)) >= 0)
			{
				sb.Append(strText, ich, ichFound - ich);
				sb.Append(cbs == null ? cph.Default : cbs[n++].Text);
				ich = ichFound + cph.PlaceHolder.Length;
			}
			sb.Append(strText, ich, strText.Length - ich);
			return sb.ToString();
		}

		/// <summary>
		/// The earliest placeholder at or after ichStart; on a tie the first one in the master
		/// wins. Returns -1 when none is found.
		/// </summary>
		private static int IndexOfPlaceHolder(string str, int ichStart, out CommentPlaceHolder cphOut)
		{
			cphOut = null;
			int ichRet = -1;
			foreach (CommentPlaceHolder cph in MasterBase.Master.Comment.PlaceHolders)
			{
				// An empty placeholder would match everywhere and never advance.
				if (string.IsNullOrEmpty(cph.PlaceHolder))
					continue;
				int ich = str.IndexOf(cph.PlaceHolder, ichStart);
				if (ich >= 0 && (ichRet < 0 || ich < ichRet))
				{
					cphOut = cph;
					ichRet = ich;
				}
			}
			return ichRet;
		}

		private void cb_Changed(object sender, EventArgs e)
		{
			if (this._tb != null)
				this._tb.Text = Translate(this._strText, this._cbs);
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region コンポーネント デザイナで生成されたコード
		private void InitializeComponent()
		{
			this._flp = new System.Windows.Forms.FlowLayoutPanel();
			this.SuspendLayout();
			// 
			// _flp
			// 
			this._flp.AutoScroll = true;
			this._flp.Dock = System.Windows.Forms.DockStyle.Fill;
			this._flp.Location = new System.Drawing.Point(0, 0);
			this._flp.Name = "_flp";
			this._flp.Size = new System.Drawing.Size(405, 70);
			this._flp.TabIndex = 0;
			// 
			// CommentBuilder
			// 
			this.Controls.Add(this._flp);
			this.Name = "CommentBuilder";
			this.Size = new System.Drawing.Size(405, 70);
			this.ResumeLayout(false);
		}
		#endregion
	}
}
