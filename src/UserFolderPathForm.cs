/*
 * Shows a fixed-size dialog for choosing the folder where user files are kept. The constructor
 * fills a read-only text box from PointerFolder.GetFolder(). The browse button and the reset
 * button only change that box. OK then saves a non-empty path, or deletes the stored setting when
 * the box is empty. Cancel closes the dialog without calling PointerFolder, so the stored value
 * stays as it was.
 */
namespace GarreRen.AllaRa
{
  using System;
  using System.Windows.Forms;
  using System.Text.RegularExpressions;
  using System.Drawing;
  
  /// <summary>
  /// ユーザファイル保存先指定画面。
  /// </summary>
  public class UserFolderPathForm : StandardForm
  {
    /// <summary>
    /// 数字判定 正規表現クラス
    /// </summary>
    Regex reg = new Regex("[0-9]+$");


    #region Windows フォーム デザイナで生成されたコード 

    /// <summary>
    /// 必要なデザイナ変数です。
    /// </summary>
    private System.Windows.Forms.Button _btnCancel;	
    private System.Windows.Forms.Button _btnOK;
    private System.ComponentModel.IContainer components;
    private System.Windows.Forms.Button _btnShowFolderBowserMaster;
    /// <summary>
    /// Read-only, so the browse and reset buttons are the only ways to change its text.
    /// </summary>
    private System.Windows.Forms.TextBox _tbUserFolderPath;
    private System.Windows.Forms.Button _btnReset;
    private System.Windows.Forms.GroupBox _gbMaster;

    /// <summary>
    /// コンストラクタ
    /// </summary>
    public UserFolderPathForm()
    {

      //
      // Windows フォーム デザイナ サポートに必要です。
      //
      InitializeComponent();
      //保存先フォルダ取得処理
      _tbUserFolderPath.Text = PointerFolder.GetFolder();
    }
	
    /// <summary>
    /// 使用されているリソースに後始末をします。
    /// </summary>

    protected override void Dispose( bool disposing)
    {
      if( disposing ){
        if(components != null){
          components.Dispose();
        }
      }
      base.Dispose(disposing);
    }

    /// <summary>
    /// デザイナ サポートに必要なメソッドです。このメソッドの内容を
    /// コード エディタで変更しないでください。
    /// </summary>
    private void InitializeComponent()
    {
      _btnCancel = new System.Windows.Forms.Button();
      _btnOK = new System.Windows.Forms.Button();
      _tbUserFolderPath = new System.Windows.Forms.TextBox();
      _btnReset = new System.Windows.Forms.Button();
      _btnShowFolderBowserMaster = new System.Windows.Forms.Button();
      _gbMaster = new System.Windows.Forms.GroupBox();
      _gbMaster.SuspendLayout();
      this.SuspendLayout();
      //
      // _btnCancel
      //
      _btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right))));
      _btnCancel.AutoSize = true;
      _btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
      _btnCancel.FlatStyle = System.Windows.Forms.FlatStyle.System;
      _btnCancel.Location = new System.Drawing.Point(361, 111);
      _btnCancel.Name = "_btnCancel";
      _btnCancel.Size = new System.Drawing.Size(82, 27);
      _btnCancel.TabIndex = 2;
      _btnCancel.Text = "キャンセル";
      //
      // _btnOK
      //
      _btnOK.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right))));
      _btnOK.AutoSize = true;
      _btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
      _btnOK.FlatStyle = System.Windows.Forms.FlatStyle.System;
      _btnOK.Location = new System.Drawing.Point(280, 111);
      _btnOK.Name = "_btnOK";
      _btnOK.Size = new System.Drawing.Size(75, 27);
      _btnOK.TabIndex = 1;
      _btnOK.Text = "OK";
      _btnOK.Click += new System.EventHandler(_btnOK_Click);
      //
      // _tbUserFolderPath
      //
      _tbUserFolderPath.Location = new System.Drawing.Point(11, 25);
      _tbUserFolderPath.Name = "_tbUserFolderPath";
      _tbUserFolderPath.ReadOnly = true;
      _tbUserFolderPath.Size = new System.Drawing.Size(321, 25);
      _tbUserFolderPath.TabIndex = 0;
      //
      // _btnReset
      //
      _btnReset.AutoSize = true;
      _btnReset.FlatStyle = System.Windows.Forms.FlatStyle.System;
      _btnReset.Location = new System.Drawing.Point(338, 56);
      _btnReset.Name = "_btnReset";
      _btnReset.Size = new System.Drawing.Size(88, 27);
      _btnReset.TabIndex = 2;
      _btnReset.Text = "リセット(&R)";
      _btnReset.Click += new System.EventHandler(_btnReset_Click);
      //
      // _btnShowFolderBowserMaster
      //
      _btnShowFolderBowserMaster.AutoSize = true;
      _btnShowFolderBowserMaster.FlatStyle = System.Windows.Forms.FlatStyle.System;
      _btnShowFolderBowserMaster.Location = new System.Drawing.Point(338, 23);
      _btnShowFolderBowserMaster.Name = "_btnShowFolderBowserMaster";
      _btnShowFolderBowserMaster.Size = new System.Drawing.Size(89, 27);
      _btnShowFolderBowserMaster.TabIndex = 1;
      _btnShowFolderBowserMaster.Text = "参照(&B)...";
      _btnShowFolderBowserMaster.Click += new System.EventHandler(_btnShowFolderBowserMaster_Click);
      //
      // _gbMaster
      //
      _gbMaster.Controls.Add(_btnReset);
      _gbMaster.Controls.Add(_btnShowFolderBowserMaster);
      _gbMaster.Controls.Add(_tbUserFolderPath);
      _gbMaster.Location = new System.Drawing.Point(2, 12);
      _gbMaster.Name = "_gbMaster";
      _gbMaster.Size = new System.Drawing.Size(441, 89);
      _gbMaster.TabIndex = 0;
      _gbMaster.TabStop = false;
      _gbMaster.Text = "ユーザファイルの参照先";
      //
      // UserFolderPathForm
      //
      AcceptButton = _btnOK;
      CancelButton = _btnCancel;
      ClientSize = new System.Drawing.Size(455, 150);
      Controls.Add(_gbMaster);
      Controls.Add(_btnOK);
      Controls.Add(_btnCancel);
      FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
      MaximizeBox = false;
      MinimizeBox = false;
      Name = "UserFolderPathForm";
      StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
      Text = "ユーザファイルの参照先";
      _gbMaster.ResumeLayout(false);
      _gbMaster.PerformLayout();
      this.ResumeLayout(false);
      this.PerformLayout();

    }

    #endregion

    #region フォームコントロール

    // OKボタン押下
    private void _btnOK_Click(object sender, System.EventArgs e)
    {
      // An empty box, for example after Reset, removes the stored folder instead of saving an
      // empty path.
      if (_tbUserFolderPath.Text.Length > 0)
      {
        PointerFolder.SetFolder(_tbUserFolderPath.Text);
      }
      else
      {
        PointerFolder.Delete();
      }
    }

    // フォルダ選択
    private void _btnShowFolderBowserMaster_Click(object sender, System.EventArgs e)
    {
      FolderBrowserDialog iDialog = new FolderBrowserDialog();
      iDialog.ShowNewFolderButton = true;

      // If the browser is cancelled, the current text is kept.
      if (DialogResult.OK == iDialog.ShowDialog())
      {
        Button iBtn = (Button)sender;

        //マスタ参照先
        if (iBtn.Equals(_btnShowFolderBowserMaster))
        {
          _tbUserFolderPath.Text = iDialog.SelectedPath;
        }
      }
    }

    // リセット処理
    private void _btnReset_Click(object sender, System.EventArgs e)
    {
      // This only clears the box; nothing is stored until OK is pressed.
      _tbUserFolderPath.Text = "";
    }

    #endregion 

  }
}
