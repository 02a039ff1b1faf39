/*
 * Shows one button per treatment activity candidate that passes a chain of filters, and reports
 * the user's choice back through the Clicked and UnsetCharge delegates. Callers set CureDate, and
 * optionally ShowArtificialSet and ArtificialSetData, before calling SetActivityCandidate, because
 * both the master lookup and the date checks read those fields. Each button's Tag holds a
 * ChainActivityPack that pairs the diagnosis with the candidate description. btn_Click reads that
 * pack back, records ActivityName, checks the waiting period through GetCureDate and then raises
 * Clicked.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Data.OleDb;

namespace GarreRen.AllaRa
{
	/// <summary>
	/// 診療行為の候補をボタンで表示するコントロール
	/// </summary>
	public class ActivitySelector : System.Windows.Forms.UserControl
	{
		private System.ComponentModel.Container components;
		public ClickEventHandler	Clicked = null;
		public ClickEventHandler	UnsetCharge = null;
		string	_strActivityName = "";
		DateTime	_dtCure = new DateTime();
		bool	_bShowArtificialSet;
		ArtificialSetData _asd;

		public string ActivityName
		{
			get { return _strActivityName; }
		}

		public bool ShowArtificialSet
		{
			get{ return _bShowArtificialSet; }
			set{ _bShowArtificialSet = value; }
		}

		public ArtificialSetData ArtificialSetData
		{
			get{ return _asd; }
			set{ _asd = value; }
		}

		public DateTime CureDate
		{
			set{ _dtCure = value; }
		}

		public ActivitySelector()
		{
			// この呼び出しはデザイナで必要です。
			InitializeComponent();
		}

		/// <summary>
		/// 使用されているリソースに後処理を実行します。
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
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
			this.AutoScroll = true;
			this.DockPadding.All = 2;
			this.Name = "ActivitySelector";
		}

		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);
		}

		public void Reset()
		{
			_strActivityName = "";
		}

		public void SetActivityCandidate( DiagnosisUnit di, string strActivity, bool bShowAll, bool bHouseCall )
		{
            Activity    act = MasterBase.GetActivityMaster(_dtCure);
            ArrayList al = act.CollectActivityCandidate(strActivity, bHouseCall);
            SetActivityCandidate(di, al, bShowAll);
		}



		public void SetActivityCandidate( DiagnosisUnit di, ArrayList al, bool bShowAll )
		{
			// 生成する
			this.SuspendLayout();
			this.Controls.Clear();

			ActivityPack	ap = null;

			for( int n = al.Count - 1; n >= 0; n-- )
			{
				ChainActivityDescription	cad = (ChainActivityDescription)al[n];
				string	strActivity = cad.ActivityName;

				Activity	actmst = MasterBase.GetActivityMaster(_dtCure);

				// An empty activity name leaves ap null, so the check further down drops that
				// entry and no button is made for it.
				ap = null;
				// アクティビティー名が空の場合は、指定なしを表す
				if( "" != strActivity )
				{
					ap = actmst.GetActivityPack( strActivity );
					if( (ap == null) ||
						(!bShowAll && !ap.Visible) )
					{
						continue;
					}

					if( !bShowAll )
					{
						ActivityResult	ar = actmst.Collect( di, ap, _dtCure, false, false, AdditionalType.None, false, null );
						if( (ar == null) || !ar.ContainPrimaryTreatment() )
						{
							continue;
						}

						// Extraction candidates are dropped when the last site's disease group is
						// C or Pul, unless the diagnosis has exactly one site holding exactly one
						// tooth of type T8.
						if( (ap.ActivityName == "抜歯") ||
							(ap.ActivityName == "難抜歯")	)
						{
							if( di.Sites.Count > 0 )
							{
								SiteUnit	su = (SiteUnit)di.Sites[di.Sites.Count-1];
								if( ( su.DiseaseUnitList.GetGroupText() == "C" ||
									 su.DiseaseUnitList.GetGroupText() == "Pul" ) &&
									( (di.Sites.Count != 1) || (su.Teeth.Count != 1) || (((ToothSite)su.Teeth[0]).ToothType != ToothTypes.T8) )	)
								{
									continue;
								}
							}
						}
					}

					// ヘミセクションの対象歯かどうかのチェック
					if( ap.IsHemisectionActivity( actmst ) )
					{
						// Hemisection needs a single tooth on the first site, of type T6 or T7
						// with more than two roots; a T7 with three roots passes, a T6 with two is
						// skipped.
						if( di.Sites.Count == 0 || ((SiteUnit)di.Sites[0]).Teeth.Count != 1 )
						{
							continue;
						}
						ToothSite	ts = (ToothSite)((SiteUnit)di.Sites[0]).Teeth[0];
						if( (ts.ToothType != ToothTypes.T6 && ts.ToothType != ToothTypes.T7) || ts.Roots <= 2 )
						{
							continue;
						}
					}
				}

				if( ap == null )
				{
					continue;
				}

				// Since && binds tighter than ||, this reads: show all, or (artificial-set mode
				// off or the pack sets one) and (no set data, or a name matching the set data, or
				// a pack that sets none). With ShowArtificialSet on and set data present, only the
				// matching artificial-set pack passes.
				if( bShowAll || (!_bShowArtificialSet || ap.SetArtificialSet) && ((_asd == null) || ap.ActivityName == _asd.ActivityName || !ap.SetArtificialSet) )
				{
					if( bShowAll || di == null || actmst.AllowActivity( di, strActivity ) )
					{
						ChainActivityPack	cap = new ChainActivityPack( di, cad );
						// Unless the pack ignores the activity name, at least one site must carry
						// one of the pack's disease codes; the inner break only ends the search
						// within that site.
						if( !ap.IgnoreActivityName && !bShowAll && di != null && di.Sites.Count > 0 )
						{
							bool	bFind = false;
							foreach( SiteUnit su in di.Sites )
							{
								ArrayList	alDisease = ap.GetDiseaseList();
								foreach( int nDisease in alDisease )
								{
									if( su.DiseaseUnitList.Contain( nDisease ) )
									{
										bFind = true;
										break;
									}
								}
							}
							if( !bFind )
								continue;
						}

						Button	btn = new Button();
						btn.Text = ap.GetActivityName();

						bool	bDuplicate = false;

						// まず、新たにボタンテキストが重複してないかチェックする
						foreach( Button btnExist in this.Controls )
						{
							if( btn.Text == btnExist.Text )
							{
								bDuplicate = true;
								break;
							}
						}
						if( !bDuplicate )
						{
							btn.Dock = DockStyle.Top;
							btn.BackColor = SystemColors.Info;
							btn.AutoSize = true;
							btn.Click += new EventHandler(btn_Click);
							btn.Tag = cap;
							btn.TabIndex = n;

							// 診療行為日が決まっているなら、日付を表示する
							if( _asd != null && strActivity == _asd.ActivityName )
							{
								// Zero ticks means no set date is recorded; the "m" format gives
								// month and day, and the height is doubled for the second line.
								if( _asd.SetDate.Ticks > 0 )
								{
									btn.Text += "\r\n" + _asd.SetDate.ToString( "m" ) + " セット予定";
									btn.Height *= 2;
								}
							}
							this.Controls.Add( btn );
						}
					}
				}
			}

			// 特殊な場合の治療
			if( _asd != null && _asd.SetDate < _dtCure )
			{
				Button	btn = new Button();
				btn.Text = "未来院請求";
				btn.Dock = DockStyle.Top;
				btn.BackColor = SystemColors.Info;
				btn.Click += new EventHandler(Unset_Click);
				btn.Tag = _asd;
				this.Controls.Add( btn );
			}

			this.ResumeLayout();
		}

		/// <summary>
		/// 一番最後のコントロールが Button なら、そのボタンを Click する
		/// </summary>
		public void PerformLaunch()
		{
			// The last control in the collection is the unset button when one was added, otherwise
			// the last candidate button created.
			if( this.Controls.Count > 0 && this.Controls[this.Controls.Count-1].GetType() == typeof( Button ) )
			{
				( (Button)this.Controls[this.Controls.Count-1] ).PerformClick();
			}
		}

		/// <summary>
		/// Gives the earliest chargeable date: the diagnosis date advanced by Duration in the given
		/// unit, e.g. the 10th with Duration 7 and Unit Day gives the 17th; otherwise it stays at
		/// zero ticks.
		/// </summary>
		DateTime GetCureDate( ChainActivityPack cap )
		{
			DateTime	dtCure = new DateTime();
			if( cap.Description.Duration > 0 )
			{
				switch( (ChainActivityDurationUnit)cap.Description.Unit )
				{
				case ChainActivityDurationUnit.Day:
					dtCure = cap.Diagnosis.CureDate.AddDays( cap.Description.Duration );
					break;
				case ChainActivityDurationUnit.Month:
					dtCure = cap.Diagnosis.CureDate.AddMonths( cap.Description.Duration );
					break;
				case ChainActivityDurationUnit.Year:
					dtCure = cap.Diagnosis.CureDate.AddYears( cap.Description.Duration );
					break;
				}
			}
			return dtCure;
		}

		class ChainActivityPack
		{
			public ChainActivityDescription	Description;
			public DiagnosisUnit			Diagnosis;

			public ChainActivityPack( DiagnosisUnit di, ChainActivityDescription cad )
			{
				Description = cad;
				Diagnosis = di;
			}
		}

		/// <summary>
		/// クリックイベントを処理する
		/// </summary>
		private void btn_Click(object sender, EventArgs e)
		{
			Button	btn = (Button)sender;
			if( btn.Tag != null && btn.Tag.GetType() == typeof( ChainActivityPack ) )
			{
				_strActivityName = ((ChainActivityPack)btn.Tag).Description.ActivityName;
				// Cuts the name at the first CRLF, so "A\r\nB" becomes "A"; the name stays set
				// even when the date check below refuses the click.
				int	nIdx = _strActivityName.IndexOf( "\r\n" );
				if( nIdx >= 0 )
					_strActivityName = _strActivityName.Substring( 0, nIdx );

				ChainActivityPack	cap = (ChainActivityPack)btn.Tag;
				// 特定診療行為により、現在の診療日から算定可能かどうかを判断する
				if( cap.Description.Duration > 0 )
				{
					DateTime	dtCure = GetCureDate( cap );
					if( _dtCure.Date < dtCure.Date )
					{
						string	str = "この治療行為は " + Util.DateStringFromObject( dtCure, "d" ) + " 以降算定できます。診療日を変更してから再度選択して下さい。";
						MessageBox.Show( str, Global.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Stop );
						return;
					}
				}
			}
			if( Clicked != null )
				Clicked( sender, e );
		}

		private void Unset_Click(object sender, EventArgs e)
		{
			Button	btn = (Button)sender;
			_strActivityName = "";
			if( UnsetCharge != null )
				UnsetCharge( sender, e );
		}
	}
}
