/*
 * Shows a check item's codes in a list box and lets the user add or delete them. The main
 * constructor turns each code in the item's TreatmentList into a MasterInfo with code, name and
 * score as of Global.Now. The add buttons do the same for picks from a treatment or medicine
 * dialog. Every add and delete touches the list box and TreatmentList at the same position, so the
 * two stay index-aligned.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

namespace GarreRen.AllaRa
{
   public class CheckItemUI : System.Windows.Forms.UserControl
   {
      private System.ComponentModel.IContainer components;
      private Button _btnDelete;
      private Button _btnAddTreatment;
      private ListBox _lb;

      private Button _btnAddMedicine;
      public CheckItem CheckItem { get; set; }

      public CheckItemUI( CheckItem ci, bool bVisibleMedicineButton )
      {
         this.InitializeComponent();
         this.CheckItem = ci;
         // The designer hides this button, so only this flag makes it visible.
         _btnAddMedicine.Visible = bVisibleMedicineButton;

         // Medicine rows are fetched once, before the loop, and reused for every code.
         MedicineRecordCollection mrArray = MasterBase.Master.MedicineMaster.GetMedicineRow( Global.Now, true );

         foreach ( int i in ci.TreatmentList )
         {
            MasterInfo mi = new MasterInfo();
            // Codes greater than MEDICINENUMBER are looked up as medicines, and the rest as
            // treatments.
            if ( SystemLiteral.MEDICINENUMBER < i )
            {
               // If no row matches, mi keeps its default values but is still added, so positions
               // stay aligned. If several rows match, the last one wins.
               foreach ( MedicineRecordBase mr in mrArray )
               {
                  if ( i == mr.CodeNumber )
                  {
                     mi.CodeNumber = mr.CodeNumber;
                     mi.Text = mr.Text;
                     mi.Score = mr.GetScore( Global.Now );
                  }
               }
            }
            else
            {
               TreatmentItem ti = MasterBase.Master.Treatment.GetTreatmentItem( i );
               mi.CodeNumber = ti.CodeNumber;
               mi.Text = ti.GetName( Global.Now, MasterName.Base );
               mi.Score = ti.GetScore( Global.Now, AdditionalType.None );
            }
            // Entries are added in TreatmentList order, which delete relies on.
            _lb.Items.Add( mi );
         }

      }

      public CheckItemUI()
      {
         this.InitializeComponent();
      }


      private void _btnAddTreatment_Click(object sender, EventArgs e)
      {
         TreatmentViewForm f = new TreatmentViewForm( Global.Now, true, false );
         if ( DialogResult.OK == f.ShowDialog() )
         {
            foreach ( TreatmentItem ti in f.SelectedTreatmentItemList )
            {
               MasterInfo mi = new MasterInfo();
               mi.CodeNumber = ti.CodeNumber;
               mi.Text = ti.GetName( Global.Now, MasterName.Base );
               mi.Score = ti.GetScore( Global.Now,AdditionalType.None );
               _lb.Items.Add( mi );
               // The code is appended in the same order as the list box entry.
               this.CheckItem.TreatmentList.Add(mi.CodeNumber);
            }
         }
      }

      private void _btnDelete_Click( object sender, EventArgs e )
      {
         // SelectedIndex is -1 when nothing is selected, so nothing is removed.
         if(0 <= _lb.SelectedIndex )
         {
            int n = _lb.SelectedIndex;
            _lb.Items.RemoveAt( n );
            // The same index removes the matching code, because both lists share positions.
            this.CheckItem.TreatmentList.RemoveAt( n );
         }
      }

      private void _btnAddMedicine_Click( object sender, EventArgs e )
      {
         MedicineSelector f = new MedicineSelector( MedicineClassify.None, false, true, Global.Now, null );
         if ( DialogResult.OK == f.ShowDialog() )
         {
            MedicineRecordBaseCollection coll = f.GetCheckedItems();
            foreach ( MedicineRecordBase mr in coll )
            {
               MasterInfo mi = new MasterInfo();
               mi.CodeNumber = mr.CodeNumber;
               mi.Text = mr.Text;
               mi.Score = mr.GetScore( Global.Now );
               _lb.Items.Add( mi );
               // Medicine codes go into the same TreatmentList as treatment codes.
               this.CheckItem.TreatmentList.Add( mi.CodeNumber );
            }
         }

      }

      /// <summary>
      /// 使用されているリソースに後処理を実行します。
      /// </summary>
      /// <param name="disposing">マネージ リソースが破棄される場合 true、破棄されない場合は false です。</param>
      protected override void Dispose( bool disposing )
      {
         if ( disposing && (components != null) )
         {
            components.Dispose();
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
         this._btnDelete = new System.Windows.Forms.Button();
         this._btnAddTreatment = new System.Windows.Forms.Button();
         this._lb = new System.Windows.Forms.ListBox();
         this._btnAddMedicine = new System.Windows.Forms.Button();
         this.SuspendLayout();
         // 
         // _btnDelete
         // 
         this._btnDelete.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
         this._btnDelete.Location = new System.Drawing.Point(340, 68);
         this._btnDelete.Name = "_btnDelete";
         this._btnDelete.Size = new System.Drawing.Size(75, 23);
         this._btnDelete.TabIndex = 3;
         this._btnDelete.Text = "削除";
         this._btnDelete.UseVisualStyleBackColor = true;
         this._btnDelete.Click += new System.EventHandler(this._btnDelete_Click);
         // 
         // _btnAddTreatment
         // 
         this._btnAddTreatment.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
         this._btnAddTreatment.Location = new System.Drawing.Point(340, 3);
         this._btnAddTreatment.Name = "_btnAddTreatment";
         this._btnAddTreatment.Size = new System.Drawing.Size(75, 23);
         this._btnAddTreatment.TabIndex = 1;
         this._btnAddTreatment.Text = "処置追加...";
         this._btnAddTreatment.UseVisualStyleBackColor = true;
         this._btnAddTreatment.Click += new System.EventHandler(this._btnAddTreatment_Click);
         // 
         // _lb
         // 
         this._lb.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                     | System.Windows.Forms.AnchorStyles.Right)));
         this._lb.FormattingEnabled = true;
         this._lb.ItemHeight = 12;
         this._lb.Location = new System.Drawing.Point(3, 3);
         this._lb.Name = "_lb";
         this._lb.Size = new System.Drawing.Size(331, 100);
         this._lb.TabIndex = 0;
         // 
         // _btnAddMedicine
         // 
         this._btnAddMedicine.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
         this._btnAddMedicine.Location = new System.Drawing.Point(340, 32);
         this._btnAddMedicine.Name = "_btnAddMedicine";
         this._btnAddMedicine.Size = new System.Drawing.Size(75, 23);
         this._btnAddMedicine.TabIndex = 2;
         this._btnAddMedicine.Text = "薬剤追加...";
         this._btnAddMedicine.UseVisualStyleBackColor = true;
         this._btnAddMedicine.Visible = false;
         this._btnAddMedicine.Click += new System.EventHandler(this._btnAddMedicine_Click);
         // 
         // CheckItemUI
         // 
         this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
         this.BackColor = System.Drawing.SystemColors.Info;
         this.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
         this.Controls.Add(this._btnAddMedicine);
         this.Controls.Add(this._btnDelete);
         this.Controls.Add(this._btnAddTreatment);
         this.Controls.Add(this._lb);
         this.ForeColor = System.Drawing.SystemColors.InfoText;
         this.Name = "CheckItemUI";
         this.Size = new System.Drawing.Size(428, 140);
         this.ResumeLayout(false);

      }

      #endregion

   }
}
