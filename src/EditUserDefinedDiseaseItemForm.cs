/*
 * A dialog that edits one user-defined disease item in place. The constructor stores the item, a
 * list view of existing items and a master. OnLoad fills the group combo and copies the item into
 * the boxes. When the user confirms, OnClosing validates the input and cancels the close on any
 * error, and OnClosed writes the boxes back into the same item only when the result is OK. The
 * ministry code box is checked when focus leaves it, and its name fields are looked up from the
 * government master after typing or after a choice in the picker.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using GarreRen.AllaRa.GovernmentMaster;

namespace GarreRen.AllaRa
{
	/// <summary>
	/// UserDefinedDiseaseItemForm の概要の説明です。
	/// </summary>
	public class EditUserDefinedDiseaseItemForm : StandardForm
	{
		private System.Windows.Forms.Button _btnCancel;
		private System.Windows.Forms.Button _btnOK;

		private System.ComponentModel.IContainer components;

		DiseaseItem _di;
		private System.Windows.Forms.TextBox _tbCodeNumber;
		private System.Windows.Forms.TextBox _tbBaseName;
		private System.Windows.Forms.Label _laBaseName;
		private System.Windows.Forms.TextBox _tbRezeptName;
		private System.Windows.Forms.Label _laRezeptName;
		private System.Windows.Forms.Label _laCodeNumber;
		/// <summary>
		/// These are the existing items; when null, the numeric, minimum and duplicate code checks
		/// in OnClosing are skipped.
		/// </summary>
		private System.Windows.Forms.ListView _lv;
		private System.Windows.Forms.TextBox _tbGovernmentCode;
		private System.Windows.Forms.Label _laGovernmentCode;
		private System.Windows.Forms.TextBox _tbGovernmentName;
		private System.Windows.Forms.Label _laGovernmentName;
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.TextBox _tbGovernmentShortName;
		private System.Windows.Forms.Label _laGovernmentShortName;
		private System.Windows.Forms.TextBox _tbKarteName;
		private System.Windows.Forms.Label _laKarteName;
		private System.Windows.Forms.Label _la;
		private System.Windows.Forms.ComboBox _com;
		private System.Windows.Forms.Button _btnMasterPicker;
		private DiseaseMaster _dm;

		/// <summary>
		/// Matches text ending in one or more digits; it gates int.Parse in the range check.
		/// </summary>
		Regex _reg=new Regex("[0-9]+$");

		public EditUserDefinedDiseaseItemForm( DiseaseMaster dm, DiseaseItem di, System.Windows.Forms.ListView lv)
		{
			//
			// Windows フォーム デザイナ サポートに必要です。
			//
			InitializeComponent();

			_di = di;
			_lv = lv;
			_dm=dm;

			this.Text = "傷病名項目編集";
		}

		protected override void OnLoad(System.EventArgs e)
		{
			base.OnLoad(e);

			System.Collections.ArrayList list = MasterBase.CurrentActivityMaster.DiseaseGroupMaster.GetList();
			// The empty first entry lets an item with no group be shown and saved as "".
			_com.Items.Add("");
			foreach (DiseaseGroup dg in list)
			{
				_com.Items.Add(dg.Name);
			}

			// This runs after the combo is filled so that SelectedItem can find the item's group
			// name among the items.
			FromDiseaseItem(_di);	// セットします。
		}

		private void FromDiseaseItem(DiseaseItem di)
		{
			_tbCodeNumber.Text = di.CodeNumber.ToString();	// テキストボックスにコードを設定します。
			_tbBaseName.Text = di.BaseName;			// テキストボックスに傷病名を設定します。
			_tbRezeptName.Text = di.RezeptName;		// テキストボックスにレセプト名を設定します。
			_tbKarteName.Text = di.KarteName;
			// Pads to seven digits, so 123 is shown as "0000123" and 0 as "0000000".
			_tbGovernmentCode.Text = di.GovernmentMasterCode.ToString("0000000");

			_com.SelectedItem = di.ActivityDiseaseGroup;
			SetGovernmentMasterName();
		}

		private int GetValue(TextBox tb)
		{
			int val;
			// Empty or non-numeric text yields 0, so a cleared ministry code is stored as 0.
			if (int.TryParse(tb.Text, out val))
				return val;
			return 0;
		}

		private void ToDiseaseItem(DiseaseItem di)
		{
			di.CodeNumber = GetValue(_tbCodeNumber);
			di.BaseName = _tbBaseName.Text;
			di.RezeptName = _tbRezeptName.Text;
			di.KarteName = _tbKarteName.Text;
			di.GovernmentMasterCode = GetValue(_tbGovernmentCode);
			di.ActivityDiseaseGroup = _com.SelectedItem == null ? "" : _com.SelectedItem.ToString();
		}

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

		private void InitializeComponent()
		{
			this._laCodeNumber = new System.Windows.Forms.Label();
			this._tbCodeNumber = new System.Windows.Forms.TextBox();
			this._btnCancel = new System.Windows.Forms.Button();
			this._btnOK = new System.Windows.Forms.Button();
			this._tbBaseName = new System.Windows.Forms.TextBox();
			this._laBaseName = new System.Windows.Forms.Label();
			this._tbRezeptName = new System.Windows.Forms.TextBox();
			this._laRezeptName = new System.Windows.Forms.Label();
			this._tbGovernmentCode = new System.Windows.Forms.TextBox();
			this._laGovernmentCode = new System.Windows.Forms.Label();
			this._tbGovernmentName = new System.Windows.Forms.TextBox();
			this._laGovernmentName = new System.Windows.Forms.Label();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this._btnMasterPicker = new System.Windows.Forms.Button();
			this._tbGovernmentShortName = new System.Windows.Forms.TextBox();
			this._laGovernmentShortName = new System.Windows.Forms.Label();
			this._tbKarteName = new System.Windows.Forms.TextBox();
			this._laKarteName = new System.Windows.Forms.Label();
			this._la = new System.Windows.Forms.Label();
			this._com = new System.Windows.Forms.ComboBox();
			this.groupBox1.SuspendLayout();
			this.SuspendLayout();
			// 
			// _laCodeNumber
			// 
			this._laCodeNumber.AutoSize = true;
			this._laCodeNumber.Location = new System.Drawing.Point(8, 11);
			this._laCodeNumber.Name = "_laCodeNumber";
			this._laCodeNumber.Size = new System.Drawing.Size(91, 18);
			this._laCodeNumber.TabIndex = 0;
			this._laCodeNumber.Text = "コード番号(&C):";
			this._laCodeNumber.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// _tbCodeNumber
			// 
			this._tbCodeNumber.ImeMode = System.Windows.Forms.ImeMode.Disable;
			this._tbCodeNumber.Location = new System.Drawing.Point(137, 8);
			this._tbCodeNumber.Name = "_tbCodeNumber";
			this._tbCodeNumber.Size = new System.Drawing.Size(104, 25);
			this._tbCodeNumber.TabIndex = 1;
			this._tbCodeNumber.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this._tbCodeNumber.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this._tb_KeyPress);
			// 
			// _btnCancel
			// 
			this._btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right));
			this._btnCancel.AutoSize = true;
			this._btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this._btnCancel.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._btnCancel.Location = new System.Drawing.Point(438, 307);
			this._btnCancel.Name = "_btnCancel";
			this._btnCancel.Size = new System.Drawing.Size(82, 27);
			this._btnCancel.TabIndex = 12;
			this._btnCancel.Text = "キャンセル";
			// 
			// _btnOK
			// 
			this._btnOK.Anchor = ((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right));
			this._btnOK.AutoSize = true;
			this._btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this._btnOK.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._btnOK.Location = new System.Drawing.Point(357, 307);
			this._btnOK.Name = "_btnOK";
			this._btnOK.Size = new System.Drawing.Size(75, 27);
			this._btnOK.TabIndex = 11;
			this._btnOK.Text = "OK";
			// 
			// _tbBaseName
			// 
			this._tbBaseName.ImeMode = System.Windows.Forms.ImeMode.On;
			this._tbBaseName.Location = new System.Drawing.Point(137, 169);
			this._tbBaseName.Name = "_tbBaseName";
			this._tbBaseName.Size = new System.Drawing.Size(383, 25);
			this._tbBaseName.TabIndex = 4;
			// 
			// _laBaseName
			// 
			this._laBaseName.AutoSize = true;
			this._laBaseName.Location = new System.Drawing.Point(8, 172);
			this._laBaseName.Name = "_laBaseName";
			this._laBaseName.Size = new System.Drawing.Size(79, 18);
			this._laBaseName.TabIndex = 3;
			this._laBaseName.Text = "基本名称(&B):";
			this._laBaseName.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// _tbRezeptName
			// 
			this._tbRezeptName.ImeMode = System.Windows.Forms.ImeMode.On;
			this._tbRezeptName.Location = new System.Drawing.Point(137, 201);
			this._tbRezeptName.Name = "_tbRezeptName";
			this._tbRezeptName.Size = new System.Drawing.Size(383, 25);
			this._tbRezeptName.TabIndex = 6;
			// 
			// _laRezeptName
			// 
			this._laRezeptName.AutoSize = true;
			this._laRezeptName.Location = new System.Drawing.Point(8, 204);
			this._laRezeptName.Name = "_laRezeptName";
			this._laRezeptName.Size = new System.Drawing.Size(103, 18);
			this._laRezeptName.TabIndex = 5;
			this._laRezeptName.Text = "レセプト名称(&Z):";
			this._laRezeptName.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// _tbGovernmentCode
			// 
			this._tbGovernmentCode.ImeMode = System.Windows.Forms.ImeMode.Disable;
			this._tbGovernmentCode.Location = new System.Drawing.Point(132, 18);
			this._tbGovernmentCode.Name = "_tbGovernmentCode";
			this._tbGovernmentCode.Size = new System.Drawing.Size(104, 25);
			this._tbGovernmentCode.TabIndex = 1;
			this._tbGovernmentCode.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this._tbGovernmentCode.Validated += new System.EventHandler(this._tbGovernmentCode_Validated);
			this._tbGovernmentCode.Validating += new System.ComponentModel.CancelEventHandler(this._tbUniversalCode_Validating);
			// 
			// _laGovernmentCode
			// 
			this._laGovernmentCode.AutoSize = true;
			this._laGovernmentCode.Location = new System.Drawing.Point(11, 21);
			this._laGovernmentCode.Name = "_laGovernmentCode";
			this._laGovernmentCode.Size = new System.Drawing.Size(103, 18);
			this._laGovernmentCode.TabIndex = 0;
			this._laGovernmentCode.Text = "傷病名コード(&X):";
			this._laGovernmentCode.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// _tbGovernmentName
			// 
			this._tbGovernmentName.ImeMode = System.Windows.Forms.ImeMode.On;
			this._tbGovernmentName.Location = new System.Drawing.Point(132, 49);
			this._tbGovernmentName.Name = "_tbGovernmentName";
			this._tbGovernmentName.ReadOnly = true;
			this._tbGovernmentName.Size = new System.Drawing.Size(374, 25);
			this._tbGovernmentName.TabIndex = 4;
			this._tbGovernmentName.TabStop = false;
			// 
			// _laGovernmentName
			// 
			this._laGovernmentName.AutoSize = true;
			this._laGovernmentName.Location = new System.Drawing.Point(12, 48);
			this._laGovernmentName.Name = "_laGovernmentName";
			this._laGovernmentName.Size = new System.Drawing.Size(37, 18);
			this._laGovernmentName.TabIndex = 3;
			this._laGovernmentName.Text = "名称:";
			this._laGovernmentName.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this._btnMasterPicker);
			this.groupBox1.Controls.Add(this._tbGovernmentShortName);
			this.groupBox1.Controls.Add(this._laGovernmentShortName);
			this.groupBox1.Controls.Add(this._laGovernmentCode);
			this.groupBox1.Controls.Add(this._tbGovernmentName);
			this.groupBox1.Controls.Add(this._tbGovernmentCode);
			this.groupBox1.Controls.Add(this._laGovernmentName);
			this.groupBox1.Location = new System.Drawing.Point(4, 39);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(512, 118);
			this.groupBox1.TabIndex = 2;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = "厚生労働省";
			// 
			// _btnMasterPicker
			// 
			this._btnMasterPicker.AutoSize = true;
			this._btnMasterPicker.Location = new System.Drawing.Point(242, 16);
			this._btnMasterPicker.Name = "_btnMasterPicker";
			this._btnMasterPicker.Size = new System.Drawing.Size(119, 28);
			this._btnMasterPicker.TabIndex = 2;
			this._btnMasterPicker.Text = "マスター選択(&P)...";
			this._btnMasterPicker.UseVisualStyleBackColor = true;
			this._btnMasterPicker.Click += new System.EventHandler(this._btnMasterPicker_Click);
			// 
			// _tbGovernmentShortName
			// 
			this._tbGovernmentShortName.ImeMode = System.Windows.Forms.ImeMode.On;
			this._tbGovernmentShortName.Location = new System.Drawing.Point(132, 80);
			this._tbGovernmentShortName.Name = "_tbGovernmentShortName";
			this._tbGovernmentShortName.ReadOnly = true;
			this._tbGovernmentShortName.Size = new System.Drawing.Size(374, 25);
			this._tbGovernmentShortName.TabIndex = 6;
			this._tbGovernmentShortName.TabStop = false;
			// 
			// _laGovernmentShortName
			// 
			this._laGovernmentShortName.AutoSize = true;
			this._laGovernmentShortName.Location = new System.Drawing.Point(12, 79);
			this._laGovernmentShortName.Name = "_laGovernmentShortName";
			this._laGovernmentShortName.Size = new System.Drawing.Size(37, 18);
			this._laGovernmentShortName.TabIndex = 5;
			this._laGovernmentShortName.Text = "略称:";
			this._laGovernmentShortName.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// _tbKarteName
			// 
			this._tbKarteName.ImeMode = System.Windows.Forms.ImeMode.On;
			this._tbKarteName.Location = new System.Drawing.Point(137, 232);
			this._tbKarteName.Name = "_tbKarteName";
			this._tbKarteName.Size = new System.Drawing.Size(383, 25);
			this._tbKarteName.TabIndex = 8;
			// 
			// _laKarteName
			// 
			this._laKarteName.AutoSize = true;
			this._laKarteName.Location = new System.Drawing.Point(8, 235);
			this._laKarteName.Name = "_laKarteName";
			this._laKarteName.Size = new System.Drawing.Size(91, 18);
			this._laKarteName.TabIndex = 7;
			this._laKarteName.Text = "カルテ名称(&K):";
			this._laKarteName.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// _la
			// 
			this._la.AutoSize = true;
			this._la.Location = new System.Drawing.Point(8, 270);
			this._la.Name = "_la";
			this._la.Size = new System.Drawing.Size(212, 18);
			this._la.TabIndex = 9;
			this._la.Text = "アクティビティー傷病名グループ(&G):";
			this._la.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// _com
			// 
			this._com.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this._com.FormattingEnabled = true;
			this._com.Location = new System.Drawing.Point(240, 267);
			this._com.Name = "_com";
			this._com.Size = new System.Drawing.Size(280, 26);
			this._com.TabIndex = 10;
			// 
			// EditUserDefinedDiseaseItemForm
			// 
			this.AcceptButton = this._btnOK;
			this.CancelButton = this._btnCancel;
			this.ClientSize = new System.Drawing.Size(537, 343);
			this.Controls.Add(this._com);
			this.Controls.Add(this._la);
			this.Controls.Add(this._tbKarteName);
			this.Controls.Add(this._laKarteName);
			this.Controls.Add(this.groupBox1);
			this.Controls.Add(this._tbRezeptName);
			this.Controls.Add(this._tbBaseName);
			this.Controls.Add(this._tbCodeNumber);
			this.Controls.Add(this._laRezeptName);
			this.Controls.Add(this._laBaseName);
			this.Controls.Add(this._btnOK);
			this.Controls.Add(this._btnCancel);
			this.Controls.Add(this._laCodeNumber);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "EditUserDefinedDiseaseItemForm";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "傷病名項目編集";
			this.groupBox1.ResumeLayout(false);
			this.groupBox1.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();

		}

		protected override void OnClosed(EventArgs e)
		{
			base.OnClosed (e);

			if (this.DialogResult == DialogResult.OK)
			{
				// OnClosing cancels the close on any validation error, so this write-back only
				// sees input that passed those checks.
				ToDiseaseItem(_di);
			}
		}

		protected override void OnClosing(CancelEventArgs e)
		{
			if (this.DialogResult == DialogResult.OK)
			{
				string message = "";
				bool error = false;
				TextBox tbTmp = null;

				// 候補のコードをチェックします。

				if (_lv != null)
				{
					int codeNumber;
				
					if (int.TryParse(_tbCodeNumber.Text, out codeNumber))
					{
						if (codeNumber < 2001)
						{
							error = true;
							message = "コード番号は2001以上を入力して下さい。";
							tbTmp = _tbCodeNumber;
						}
						else
						{
							// The entered text is compared with each row's second-column text, and
							// the loop stops at the first match.
							foreach (ListViewItem lvi in _lv.Items)
							{
								// コードが重複している場合は、エラーを返します。

								if (lvi.SubItems[1].Text == _tbCodeNumber.Text)
								{
									error = true;
									message = "コード番号 \"" + _tbCodeNumber.Text + "\" は既に登録されています。違う番号を割り当てて下さい。";
									tbTmp = _tbCodeNumber;
									break;
								}
							}
						}
					}
					else
					{
						error = true;
						message = "コード番号は数字を入力して下さい。";
						tbTmp = _tbCodeNumber;
					}
				}

				// Checks in this block can overwrite each other, so the last failing one decides
				// the message and the box that gets focus.
				if (!error)
				{
					if ("" == _tbCodeNumber.Text)
					{
						message = "コード番号を入力して下さい。";
						error = true;
						tbTmp = _tbCodeNumber;
					}
					else if ("" == _tbBaseName.Text)
					{
						message = "名称を入力して下さい。";
						error = true;
						tbTmp = _tbBaseName;
					}

					
					if (_reg.IsMatch(_tbCodeNumber.Text))
					{
						int code = int.Parse(_tbCodeNumber.Text);
						// For example, "2001" matches the pattern, parses to 2001 and is then
						// tested with the master's InRange.
						if (!_dm.InRange(code))
						{
							message = "傷病名のコード番号が範囲以外です。";
							error = true;
							tbTmp = _tbCodeNumber;
						}
					}
				}

				if (error)
				{
					MessageBox.Show(message, Global.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Hand);
					// Setting Cancel keeps the dialog open, and base.OnClosing is not called on
					// this path.
					e.Cancel = true;
					tbTmp.Focus();
					return;
				}
			}
			base.OnClosing (e);
		}

		private void _tb_KeyPress(object sender, KeyPressEventArgs e)
		{
			// Only digits and backspace reach the box; every other typed character is swallowed.
			if (e.KeyChar < '0' || e.KeyChar > '9')
			{
				if (e.KeyChar != '\b')
				{
					e.Handled = true;
				}
			}
		}

		/// <summary>
		/// チェックを行います。
		/// </summary>
		private void _tbUniversalCode_Validating(object sender, CancelEventArgs e)
		{
			// '0'、''ならばチェックしない

			if (_tbGovernmentCode.Text == "0" || _tbGovernmentCode.Text == "")
			{
				// "0" and "" mean no ministry code, so they pass without the length check.
				return;
			}

			if (_tbGovernmentCode.Text.Length != 7)
			{
				System.Windows.Forms.MessageBox.Show("傷病名コードは必ず半角数字7桁で入力してください。", "エラー",
					System.Windows.Forms.MessageBoxButtons.OK,
					System.Windows.Forms.MessageBoxIcon.Hand);

				// Cancelling keeps focus in the box until seven characters are entered or the box
				// is set to "0" or cleared.
				e.Cancel = true;
			}
		}

		/// <summary>
		/// 名称をセットします。
		/// </summary>
		private void _tbGovernmentCode_Validated(object sender, EventArgs e)
		{
			SetGovernmentMasterName();
		}


		/// <summary>
		/// 厚生労働省傷病名マスタ名称を検索してセットします。
		/// </summary>
		private void SetGovernmentMasterName()
		{
			// The text is left-padded with zeros to seven characters before lookup, so "123" is
			// looked up as "0000123".
			GovernmentMaster.ContentRecord record=
				GovernmentMaster.GovernmentMasterBase.GetDiseaseMasterDef().GetContentRecord(_tbGovernmentCode.Text.PadLeft(7,'0'));

			_tbGovernmentName.Text=record.GetContentString(GovernmentMaster.DiseaseField.Name);
			_tbGovernmentShortName.Text=record.GetContentString(GovernmentMaster.DiseaseField.DentalShortName);
		}

		/// <summary>
		/// 傷病名マスター検索画面を開いて、選ばれたcodeをセットします。
		/// </summary>
		private void _btnMasterPicker_Click(object sender, EventArgs e)
		{
			Cursor=Cursors.WaitCursor;

			GovernmentDiseaseMasterPicker picker=GovernmentMaster.GovernmentMasterBase.GetGovernmentDiseaseMasterPickerInstance();
			DialogResult result=picker.ShowDialog();
			
			Cursor=Cursors.Default;

			if(DialogResult.OK==result)
			{
				string code=picker.GetSelectedCode();
				// codeがnullだったときは何もしない。

				if (!string.IsNullOrEmpty(code))
				{
					// 傷病名マスタにおいて有効なCodeが選ばれたときだけコードを書き換える

					_tbGovernmentCode.Text=picker.GetSelectedCode();
					this.SetGovernmentMasterName();
				
					// The picked short name becomes the base name, and the Karte and Rezept names
					// are cleared.
					_tbBaseName.Text = _tbGovernmentShortName.Text;
					_tbKarteName.Text = "";
					_tbRezeptName.Text = "";
				}
			}
		}
	
	}
}
