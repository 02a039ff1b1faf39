using System;
using System.Collections;
using System.Diagnostics;
using System.Windows.Forms;
using System.IO;
using System.Reflection;
using System.Runtime.Serialization.Formatters.Binary;

namespace GarreRen.AllaRa
{
	/// <summary>
	/// アクティビティ関連のクラス
	/// </summary>
	public class Activity
	{
		/// <summary>
		/// アクティビティ収集時の戻り値
		/// </summary>
		private enum AssumptionResult{ OK, NO }

		/// <summary>
		/// 窩洞数のタイプ
		/// </summary>
		private enum CavityType { None, Simple, Complex }
		
		/// <summary>
		/// アクティビティ収集用固定パラメータ構造体
		/// </summary>
		public struct CollectFixedParam
		{
			private Karte _karte;

			/// <summary>
			/// 治療と考えられるカルテクラス
			/// </summary>
			public Karte Karte{ get{ return _karte; } set{ _karte = value; } }
			
			private string _strActivityName;

			/// <summary>
			/// アクティビティ名
			/// </summary>
			public string ActivityName{ get{ return _strActivityName; } set{ _strActivityName = value; } }
			
			private AdditionalType _at;

			/// <summary>
			/// 都道府県による加算
			/// </summary>
			public AdditionalType AdditionalType{ get{ return _at; } set{ _at = value; } }
		
			private bool _bAll;

			/// <summary>
			/// 制約違反の治療も算定する
			/// </summary>
			public bool All{ get{ return _bAll; } set{ _bAll = value; } }

			private bool _bReplace;

			/// <summary>
			/// 自動アクティビティ変更中
			/// </summary>
			public bool Replace{ get{ return _bReplace; } set{ _bReplace = value; } }
			
			private SiteUnit _targetSiteUnit;

			/// <summary>
			/// 治療対象の部位
			/// </summary>
			public SiteUnit TargetSiteUnit{ get{ return _targetSiteUnit; } set{ _targetSiteUnit = value; } }
			
			private ArrayList _alResultTreatmentList;

			/// <summary>
			/// 導き出された治療
			/// </summary>
			public ArrayList ResultTreatmentList{ get{ return _alResultTreatmentList; } set{ _alResultTreatmentList = value; } }
			
			private DiagnosisUnit _targetDiagnosisUnit;
			
			/// <summary>
			/// 整合性チェック用の初診単位(自動治療表示のみ)
			/// </summary>
			public DiagnosisUnit TargetDiagnosisUnit{ get{ return _targetDiagnosisUnit; } set{ _targetDiagnosisUnit = value; } }

			private object _oTag;
			public object Tag{ get{ return _oTag; } set{ _oTag = value; } }
		}

		#region メンバー変数
		/// <summary>
		/// アクティビティの順番をあらわす変数
		/// </summary>
		private ActivityDisplayOrderList _orderlist = new ActivityDisplayOrderList();
	
		/// <summary>
		/// 病名グループ
		/// </summary>
		private DiseaseGroupMaster _dgm = new DiseaseGroupMaster();
		public DiseaseGroupMaster DiseaseGroupMaster{ get{ return _dgm; } }

		/// <summary>
		/// 変更履歴
		/// </summary>
		private RevisionHistory _rh;
		public RevisionHistory RevisionHistory{ get{ return _rh; } }

		/// <summary>
		/// Activityの束
		/// </summary>
		private Hashtable _htPack = new Hashtable();
		
		/// <summary>
		/// Activityファイル読み込み語のパス
		/// </summary>
		private string _strUnifiedFileName = "";

		/// <summary>
		/// ユーザー定義Activityファイル読み込み語のパス
		/// </summary>
		private string _strUserDefinedFileName = "";

		/// <summary>
		/// Pアクティビティの一覧
		/// </summary>
		private Hashtable _htPActivity = new Hashtable();

		/// <summary>
		/// 診療行為記述の束
		/// </summary>
		private Hashtable _htCd = new Hashtable();

		/// <summary>
		/// 患者データ
		/// </summary>
		private PatientData _pd;

		/// <summary>
		/// 病名が複数のときのインデックス値
		/// </summary>
		private int _iDiseaseUnit;

		/// <summary>
		/// アクティビティ収集用固定パラメータ情報
		/// </summary>
		private CollectFixedParam _cfp;

		// アクティビティ(初診)の収集に必要
		/// <summary>
		/// アクティビティ治療日
		/// </summary>
		private DateTime _dtCure;
		#endregion

		#region コンストラクタ
		/// <summary>
		/// コンストラクタ
		/// </summary>
		public Activity( RevisionHistory rh )
		{
			_rh = rh;
		}
		#endregion
		
		public void BuildOrderList()
		{
			_orderlist = LoadOrderList();
			ArrayList alActive = GetActivityList();
			ArrayList alAll = new ArrayList();

			// 整合性が崩れていないか？
			int i;
			ActivityPack ap ;
			for( i = 0 ; i < alActive.Count ; i ++ )
			{
				ap = alActive[i] as ActivityPack;
				ap.SortOrder = i+1;
				alAll.Add( ap );
			}
	
			// 並べ替え	
			bool bSort = false;
			foreach( ActivityDisplayOrder ado in this._orderlist.List )
			{
				ActivityPack activePack = null;
				object obj = null;
				activePack = GetActivityPackObject( alActive , ado.ActivityName ) as ActivityPack;
				obj = GetActivityPackObject( alAll , ado.ActivityName );
				if( activePack != null )
				{
					activePack.Visible = ado.Visible;
					// 先に外してから入れる (入れてから外すと下へ移したものが一つ上に残る)
					alAll.Remove( obj );
					alAll.Insert( Math.Min( ado.Order - 1 , alAll.Count ) , new ActivityPack(activePack) );

					// 並び変わったので、再度整合性を取る
					bSort = true;
				}
			}
			
			if( bSort )
			{
				for( i = 0 ; i < alAll.Count ; i ++ )
				{
					ap = alAll[i] as ActivityPack;
					ap.SortOrder = i+1;
					this.SetActivityPack( ap );
				}
			}
		}

		private object GetActivityPackObject( ArrayList al , string strActivityName )
		{
			for( int i = 0 ; i < al.Count ; i ++ )
			{			
				if( (al[i] as ActivityPack).ActivityName == strActivityName )
				{
					return al[i];
				}
			}
			return null;
		}

		public static ActivityDisplayOrderList LoadOrderList()
		{
			if( System.IO.File.Exists( UserDefinedFolder.OrderList ) )
			{
				try
				{
					using( System.IO.FileStream fs = new System.IO.FileStream( UserDefinedFolder.OrderList , System.IO.FileMode.Open , System.IO.FileAccess.Read ) )
					{
						ActivityDisplayOrderList storage = null ;
						System.Type[] rgType = {
							typeof(ActivityDisplayOrder)
						};
						System.Xml.Serialization.XmlSerializer serializer = new System.Xml.Serialization.XmlSerializer( typeof(ActivityDisplayOrderList) , rgType );
						storage = (ActivityDisplayOrderList)serializer.Deserialize( fs );
						return storage;
					}
				}
				catch( System.Exception e )
				{
					#if DEBUG
					System.Windows.Forms.MessageBox.Show( e.Message );
					#else
					System.Diagnostics.Debug.WriteLine( e.Message );
					#endif
				}
			}
			return new ActivityDisplayOrderList();
		}

		public static bool SaveOrderList( ActivityDisplayOrderList adol )
		{
			try
			{
				using( System.IO.FileStream fs = new System.IO.FileStream( UserDefinedFolder.OrderList , System.IO.FileMode.Create , System.IO.FileAccess.Write ) )
				{
					System.Type[] rgType = {
											   typeof(ActivityDisplayOrder)
										   };
					System.Xml.Serialization.XmlSerializer serializer = new System.Xml.Serialization.XmlSerializer( typeof(ActivityDisplayOrderList) , rgType );
					serializer.Serialize( fs , adol );
					return true;
				}
			}
			catch( System.Exception e )
			{
				#if DEBUG
				System.Windows.Forms.MessageBox.Show( e.Message );
				#else
				System.Diagnostics.Debug.WriteLine( e.Message );
				#endif
			}
			return false;
		}
		
		/// <summary>
		/// 特殊アクティビティを許可するかどうか
		/// </summary>
		public bool AllowActivity( DiagnosisUnit di , string strActivityName )
		{
			ActivityPack ap;
			
			if( _pd != null )
			{
				if( null != ( ap = _htPack[strActivityName] as ActivityPack ) )
				{
					if( ap.Assumption == ActivityAssumption.ProsthesisManage )
					{
						return _pd.Karte.CheckProsthesisManage( di.Sites , Global.Now ).Ticks == 0;
					}
				}
			}
			return true;
		}

		/// <summary>
		/// 顎の種類の数を出す
		/// </summary>
		private int CalcJawCount( ToothCollection teeth )
		{
			int iUpper = 0;
			int iLower = 0;
			
			foreach( ToothSite ts in teeth )
			{
				if( ts.IsUpper ) iUpper = 1;
				else iLower = 1;
			}
			return iUpper + iLower;
		}

		private int CalcDentureCount( ToothCollection ts , int iMin , int iMax )
		{
			if( ts.Count >= iMin && ts.Count < iMax )
			{
				if( ts.Count == 14 )
				{
					if( ts.IsFullDenture( _pd.Karte.TeethStatus ) )
					{
						if( iMin == 14 ) return 1;
					}
					else
					{
						if( iMin < 14 ) return 1;
					}
				}
				else
				{
					return 1;
				}
			}
			return 0;
		}

		/// <summary>
		/// フックバーフォームを表示するかどうかを決める
		/// </summary>
		public bool ShowHookBarForm( string strActivityName )
		{
			ActivityPack ap = _htPack[strActivityName] as ActivityPack;
			if( ap != null )
			{
				return ap.AllowHookBar;
			}
			return false;
		}

		public ArrayList FindFollowDisease( int iDiseaseCodeNumber , int iTreatmentCodeNumber )
		{
			foreach( ActivityPack ap in _htPack.Values )
			{
				bool bCandidate = false;
				foreach( int i in ap.GetDiseaseList() )
				{
					if( i == iDiseaseCodeNumber )
					{
						bCandidate = true;
						break;
					}
				}
				if( bCandidate )
				{
					foreach( ActivityCureDescriptionItem aci in ap.GetCureDescriptionList() )
					{
						ActivityCureDescription acd = GetCureDescription( aci );
						if( acd.FollowDisease )
						{
							foreach( int i in acd.Treatment )
							{
								if( i == iTreatmentCodeNumber )
								{
									return acd.FollowDiseaseList;
								}
							}
						}
					}
				}
			}
			return null;
		}
		
		/// <summary>
		/// アクティビティを収集する
		/// </summary>
		public ActivityResult Collect( DiagnosisUnit du , string strActivityName , DateTime dtCureParam , bool bAll , bool bReplace , AdditionalType at )
		{
			return Collect( du , strActivityName , dtCureParam , bAll , bReplace , at , true , null );
		}

		/// <summary>
		/// アクティビティを収集する
		/// </summary>
		public ActivityResult Collect( DiagnosisUnit du , string strActivityName , DateTime dtCureParam , bool bAll , bool bReplace , AdditionalType at , bool bShowMessage , object objTag )
		{
			return Collect( du , (ActivityPack)(_htPack[strActivityName]) , dtCureParam , bAll , bReplace , at , bShowMessage , objTag );
		}

		/// <summary>
		/// 制約条件を違反しているかどうか判断する
		/// </summary>
		private bool GetViolation( DateTime dtReal , DiagnosisUnit du , ActivityQualification aq , ActivityOperation ao, ActivityTeethCondition atc , bool bSameTime , ArrayList al , bool bProsthesisManage , bool bIgnoreError , out string strTreatment )
		{
			bool bViolate = false;
		
			strTreatment = "";
			
			if( aq == ActivityQualification.ProsthesisManage )
			{
				return bProsthesisManage;
			}
			DiagnosisUnitCollection dus = _pd.Karte.CollectDiagnosisUnit( du , _dtCure , dtReal , aq , atc );
			int iCount = 0;
			int iAssumption = 1;
			if( dus.Count > 0 && !bIgnoreError )
			{
				foreach( DiagnosisUnit d in dus )
				{
					foreach( TreatmentRow tr in d.TreatmentRow )
					{
						if( !tr.IsCancellation )
						{
							foreach( TreatmentUnit tu in tr.TreatmentUnitList )
							{
								foreach( int i in al )
								{
									if( tu.CodeNumber == i )
									{
										iCount += tu.Multiple;
										if( iCount >= iAssumption )
										{
											bViolate = true;
											TreatmentItem ti = MasterBase.Master.Treatment.GetTreatmentItem( tu.CodeNumber );
											if( ti != null )
											{
												strTreatment = ti.GetName( _dtCure , MasterName.Base );
												goto breakout;
											}
										}
									}
								}
							}
						}
					}
				}
			}
breakout:;

			if( ao == ActivityOperation.Positive && aq != ActivityQualification.None )
			{
				bViolate = !bViolate;
				if( bViolate && bSameTime )
				{
					foreach( TreatmentPiece tp in this._cfp.ResultTreatmentList )
					{
						if( al.Contains( tp.CodeNumber ) )
						{
							return false;
						}
					}
				}
			}
			return bViolate;
		}
		
		private void SetTeeth( ActivityPack ap )
		{
			// 歯式のリファクタリング
			if( _cfp.TargetDiagnosisUnit.Sites.Count == 1 )
			{
				_cfp.TargetSiteUnit = _cfp.TargetDiagnosisUnit.Sites[0];
			}
			else
			{
				for( int i = _cfp.TargetDiagnosisUnit.Sites.Count - 1 ; i >= 0 ; i -- )
				{
					foreach( int code in ap.GetDiseaseList() )
					{
						if( _cfp.TargetDiagnosisUnit.Sites[i].DiseaseUnitList.Contain( code ) )
						{
							_cfp.TargetSiteUnit = _cfp.TargetDiagnosisUnit.Sites[i];
							return;
						}
					}
					_cfp.TargetSiteUnit = _cfp.TargetDiagnosisUnit.Sites[0];
				}
			}
		}

		public ActivityResult Collect( DiagnosisUnit du , ActivityPack ap , DateTime dtCureParam , bool bAll , bool bReplace , AdditionalType at , bool bShowMessage , object objTag )
		{
			if( _pd != null && _pd.Karte != null && ap != null )
			{
				bool bOrgCheck = false;

				ActivityResult ar = new ActivityResult();
				AssumptionResult assumptionResult = AssumptionResult.OK;

				// アクティビティ収集に必要な用語を初期化
				_cfp = new CollectFixedParam();
				_cfp.TargetDiagnosisUnit = du;
				_cfp.ActivityName = ap.ActivityName;
				_cfp.All = bAll;
				_cfp.AdditionalType = at;
				_cfp.ResultTreatmentList = ar.TreatmentList;
				_cfp.Karte = _pd.Karte;
				_cfp.Replace = bReplace;

				int iAge = -1;
				if( bReplace )
				{
					_dtCure = dtCureParam.AddDays( -1 );
				}
				else
				{
					_dtCure = dtCureParam;
				}
				iAge = _pd.Karte.Profiles.GetAge( dtCureParam );
				bool bOldMan = iAge >= 75;

				#region 老人保険
				ProfileItem pi1 = _pd.Karte.Profiles.GetProfileItem( "InsuranceNumber" , _dtCure );
				ProfileItem pi2 = _pd.Karte.Profiles.GetProfileItem( "PublicNumber" , _dtCure );
				if( pi1 != null && pi2 != null )
				{
					bOldMan = GlobalMethod.IsOldManInsurance( pi1.Value.ToString() );
				}
				#endregion
				
				ar.Diagnosis = du;
				ar.ActivityName = _cfp.ActivityName;
				ar.Completed = ap.ChainActivity.Count == 0;

				// 自身を非表示にする、次のアクティビティを非表示にする
				ar.IgnoreActivityName = ap.IgnoreActivityName;
				ar.UnsetActivity = ap.UnsetActivity;
				ar.CureDate = dtCureParam;

				// 所見
				ar.ImpressionCommentID = ap.ImpressionCommentID;

				// 計画
				ar.PlanCommentID = ap.PlanCommentID;

				foreach( int i in ap.GetDiseaseList() )
				{
					DiseaseInfo di = new DiseaseInfo();
					di.Text = MasterBase.Master.Disease.GetName( i , MasterName.Base );
					di.Series = Util.BooleanFromObject(MasterBase.Master.Disease.GetSeries( i ));
					di.CodeNumber = i;					
					ar.DiseaseList.Add( di );
				}

				bool bHouseCall = Util.IsHouseCall( _pd.Karte.Profiles.GetProfileItemValue( "HouseCall" , dtCureParam) );

				bool bProsthesisManage = false;
				bool bTargetTooth = false;
				if( du.Sites.Count > 0 )
				{
					bProsthesisManage = _pd.Karte.CheckProsthesisManage( du.Sites , _dtCure ).Ticks > 0;
					SetTeeth( ap );

					// 永久歯・乳歯の限定
					if( ap.TargetTooth == ActivityTargetTooth.None )
					{
						bTargetTooth = true;
					}
					else if( ap.TargetTooth == ActivityTargetTooth.PermanentTooth )
					{
						bTargetTooth = !_cfp.TargetSiteUnit.Teeth.HasPrimaryToothOnly();
					}
					else if( ap.TargetTooth == ActivityTargetTooth.PrimaryTooth )
					{
						bTargetTooth = _cfp.TargetSiteUnit.Teeth.HasPrimaryToothOnly();
					}
				}

				// 対象外の部位ならば治療は収集しない
				if( !bTargetTooth ) return ar;

				#region 算定条件のチェック
				switch( ap.Assumption )
				{
					case ActivityAssumption.Past:
					case ActivityAssumption.This:
						assumptionResult = CheckAssumption( ap , _cfp.TargetSiteUnit.Teeth , new CheckCallBack( AssumptionNormal ) );
						break;
					case ActivityAssumption.PastTooth:
					case ActivityAssumption.ThisTooth:
						assumptionResult = CheckAssumption( ap , _cfp.TargetSiteUnit.Teeth , new CheckCallBack( AssumptionTooth ) );
						break;
					case ActivityAssumption.PastFace:
					case ActivityAssumption.ThisFace:
						assumptionResult = CheckAssumption( ap , _cfp.TargetSiteUnit.Teeth , new CheckCallBack( AssumptionFace ) );
						break;
					case ActivityAssumption.ProsthesisManage:
						assumptionResult = bProsthesisManage ? AssumptionResult.NO : AssumptionResult.OK;
						break;
					case ActivityAssumption.ThreeTimesWithinSameMonth:
					case ActivityAssumption.WithinHalfYearNoneDepend:
					case ActivityAssumption.WithinMonthNoneDepend:
					case ActivityAssumption.WithinHalfYear:
					case ActivityAssumption.WithinMonth:
					case ActivityAssumption.PreviousThisMonth:
						assumptionResult = CheckAssumption( ap , _cfp.TargetSiteUnit.Teeth , new CheckCallBack( AssumptionTimes ) );
						break;
				}

				if( assumptionResult == AssumptionResult.NO )
				{
					switch( ap.Exception )
					{
						case ActivityException.Has:
							assumptionResult = CheckException( ap , _cfp.TargetSiteUnit.Teeth , new CheckCallBack( AssumptionNormal ) );
							break;
						case ActivityException.HasTooth:
							assumptionResult = CheckException( ap , _cfp.TargetSiteUnit.Teeth , new CheckCallBack( AssumptionTooth ) );
							break;
						case ActivityException.HasFace:
							assumptionResult = CheckException( ap , _cfp.TargetSiteUnit.Teeth , new CheckCallBack( AssumptionFace ) );
							break;
					}

					if( assumptionResult == AssumptionResult.NO && !bReplace )
					{
						DialogResult dr = DialogResult.OK;
						switch( ap.ErrorBehavior )
						{
							case ActivityErrorBehavior.Stop:
								if( bShowMessage )
								{
									MessageBox.Show( ap.ErrorMessage , Global.ProductName , MessageBoxButtons.OK , MessageBoxIcon.Hand );
								}
								dr = DialogResult.Cancel;
								break;
							case ActivityErrorBehavior.Ignore:
								dr = DialogResult.Cancel;
								if( bShowMessage )
								{
									dr = MessageBox.Show( ap.ErrorMessage , Global.ProductName , MessageBoxButtons.OK , MessageBoxIcon.Asterisk );
								}
								break;
							case ActivityErrorBehavior.Confirm:
								dr = DialogResult.Cancel;
								if( bShowMessage )
								{
									string strConfirm = ap.ErrorMessage + "\n処理を続ける場合は「はい」,中止する場合は「いいえ」をクリックして下さい。";
									dr = ( DialogResult.Yes == MessageBox.Show( strConfirm , Global.ProductName , MessageBoxButtons.YesNo , MessageBoxIcon.Question , MessageBoxDefaultButton.Button2 ) ) ? DialogResult.OK : DialogResult.Cancel;
								}
								break;
							default:
								dr = DialogResult.Cancel;
								break;
						}
						if( dr != DialogResult.OK )
						{
							return null;
						}
						if( ap.ErrorBehavior != ActivityErrorBehavior.Confirm )
						{
							ar.ErrorMessage = "制約違反:" + ap.ErrorMessage;
						}
						else
						{
							bOrgCheck = true;
						}
					}
				}
				#endregion

				int iPSurgicalOperation = 0;
				ArrayList alCureDescription = ap.GetCureDescriptionList();

				// 加圧根充確認のデンタルを分ける
				if( !Global.Setting.Clinic.EnsureDental )
				{
					for( int i = 0 ; i < alCureDescription.Count ; i ++ )
					{
						ActivityCureDescriptionItem aciDental = alCureDescription[i] as ActivityCureDescriptionItem;
						if( aciDental.Name == "デンタル(加圧根充確認)" )
						{
							aciDental = new ActivityCureDescriptionItem( "デンタル(確認)" , aciDental.Definition , aciDental.PrimaryTreatment , aciDental.IgnoreScore );
							alCureDescription[i] = aciDental;
							aciDental = new ActivityCureDescriptionItem( "デンタル" , aciDental.Definition , aciDental.PrimaryTreatment , aciDental.IgnoreScore );
							alCureDescription.Insert( i , aciDental );
							_cfp.Tag = "デンタル(加圧根充確認)";
							break;
						}
					}
				}

				// 在宅の場合は在宅関連の治療記述を加える
				if( bHouseCall )
				{
					ActivityPack apHouseCall;
					if( Global.Setting.Clinic.AcuteResponse )
					{
						apHouseCall = GetActivityPack( "在宅急性対応加算" );
						if( apHouseCall != null )
						{
							alCureDescription.AddRange( apHouseCall.GetCureDescriptionList() );
						}
					}
					if( Global.Setting.Clinic.HouseCallHygienist )
					{
						apHouseCall = GetActivityPack( "訪問衛生指導" );
						if( apHouseCall != null )
						{
							alCureDescription.AddRange( apHouseCall.GetCureDescriptionList() );
						}
					}
					if( Global.Setting.Clinic.HouseCallMaintenance )
					{
						apHouseCall = GetActivityPack( "歯科疾患在宅療養管理料" );
						if( apHouseCall != null )
						{
							alCureDescription.AddRange( apHouseCall.GetCureDescriptionList() );
						}
					}
				}

				TreatmentDisplayOrder tdo = TreatmentDisplayOrderList.GetTreatmentDisplayOrder( ap.ActivityName );

				// アクティビティに関連する診療行為を収集
				foreach( ActivityCureDescriptionItem aci in alCureDescription )
				{
					ActivityCureDescription cd = GetCureDescription( aci );
					
					// 非表示に設定された治療は除く
					if( !bAll )
					{
						TreatmentDisplayOrderItem tdoi = tdo.GetTreatmentDisplayOrderItem( cd.Name );
						if( tdoi != null && tdoi.Hide ) continue;
					}

					string strTreatment = "";
					string strError = "";

					// 制約の可否を検討する
					_iDiseaseUnit = 0;
					SetTeeth( ap );
					#region アソシエーション矯正加算用のおまじない
					if( ap.Orthodontics && _cfp.TargetSiteUnit.DiseaseUnitList.Count == 0 )
					{
						ArrayList alDisease = ap.GetDiseaseList();
						if( alDisease.Count == 1 )
						{
							// Primaryをレコードしておく
							int iPrimaryDiseaseCodeNumber = (int)(alDisease[0]);
							string strBaseDiseaseName = MasterBase.Master.Disease.GetBaseName( iPrimaryDiseaseCodeNumber );
							DiseaseUnit d = new DiseaseUnit( iPrimaryDiseaseCodeNumber , strBaseDiseaseName );
							_cfp.TargetSiteUnit.DiseaseUnitList.Add( d );
						}
					}
					#endregion

					// もし主病名が追加対象病名ならば、治療の可否を決めるには過去に同じその主病名部位に治療がなければ、この治療の対象から外す
					if( cd.FollowDisease || cd.ChangeDisease )
					{
						if( cd.FollowDiseaseList.Count > 0 )
						{
							bool bSkip = true;
							if( cd.FollowDisease )
							{
								for( int n = 1 ; n < _cfp.TargetSiteUnit.DiseaseUnitList.Count ; n ++ )
								{
									DiseaseUnit d = _cfp.TargetSiteUnit.DiseaseUnitList[n];
									if( cd.FollowDiseaseList.Contains( d.CodeNumber ) )
									{
										_iDiseaseUnit = n;
										bSkip = false;
										break;
									}
								}
								foreach( SiteUnit site in du.Sites )
								{
									if( site.Auxiliary )
									{
										int cnt = 0;
										foreach( DiseaseUnit duAux in site.DiseaseUnitList )
										{
											if( cd.FollowDiseaseList.Contains( duAux.CodeNumber ) )
											{
												_iDiseaseUnit = cnt;
												bSkip = false;
												_cfp.TargetSiteUnit = site;
												break;
											}
											cnt ++;
										}
									}
									if( bSkip == false ) break;
								}
							}

							if( cd.ChangeDisease && du.Sites.Count > 0 )
							{
								SiteUnit su = _cfp.TargetSiteUnit;
								if( !su.Auxiliary && su.DiseaseUnitList.Count > 0 && cd.FollowDiseaseList.Contains( su.DiseaseUnitList[0].CodeNumber ) )
								{
									bSkip = false;
								}
							}
							if( bSkip ) continue;
						}
					}

					ArrayList al = null;

					if( cd.ExceptionTreatment.Count > 0 )
					{
						al = cd.ExceptionTreatment;
					}
					else
					{
						al = cd.Treatment;
					}

					ActivityTeethCondition atc;
					ActivityQualification aq;
					ActivityOperation ao;

					atc = cd.TeethCondition;
					aq = cd.Qualification;
					ao = cd.Operation;
					
					bool bViolation = GetViolation( dtCureParam , du , aq , ao , atc , cd.SameTime , al , bProsthesisManage , bOrgCheck , out strTreatment );

					if( strTreatment == "" && cd.Qualification2 != ActivityQualification.None && cd.ExceptionTreatment2.Count > 0 )
					{
						atc = cd.TeethCondition2;
						aq = cd.Qualification2;
						ao = cd.Operation2;
						
						if( cd.ExceptionTreatment2.Count > 0 )
						{
							al = cd.ExceptionTreatment2;
						}
						else
						{
							al = cd.Treatment;
						}
						
						bViolation = GetViolation( dtCureParam , du , aq , ao , atc , cd.SameTime2 , al , bProsthesisManage , bOrgCheck , out strTreatment );
					}

					if( bViolation )
					{
						switch( aq )
						{
							case ActivityQualification.Past:
								strError = "過去";
								break;
							case ActivityQualification.Continuation:
								strError = "同一初診中";
								break;
							case ActivityQualification.SameActivity:
								strError = "同一治療中";
								break;
							case ActivityQualification.ProsthesisManage:
								strError = "過去２年以内同一歯に補管の算定が";
								break;
							case ActivityQualification.WithinHalfYear:
								strError = "6ヶ月以内";
								break;
							case ActivityQualification.WithinMonth:
								strError = "１ヶ月以内";
								break;
							case ActivityQualification.SameMonth:
								strError = "同月中";
								break;
							case ActivityQualification.SameDay:
								strError = "同日中";
								break;
						}

						if( aq != ActivityQualification.ProsthesisManage )
						{
							switch( atc )
							{
								case ActivityTeethCondition.Contain:
								case ActivityTeethCondition.ExactlySame:
								case ActivityTeethCondition.Jaw:
									strError += atc == ActivityTeethCondition.Jaw ? "に同一顎" : "に同一部位";
									if( "" == strTreatment ) strError += "の治療が";
									break;
								case ActivityTeethCondition.NotMatch:
									strError += "違う部位";
									if( "" == strTreatment ) strError += "の治療が";
									break;
							}
							if( "" != strTreatment )
							{
								strError = strError + "に" + strTreatment + "の算定が";							
							}
							else
							{
								strError += "*";
							}
						}

						strError += ao == ActivityOperation.Positive ? "ありません" : "あります";
					}
										
					if( cd.Allow( _dtCure , _cfp , bHouseCall ) )
					{
						if( IsPActivity( cd.Dependence ) )
						{
							bool bPExamine = _pd.Karte.ContainPExamine( _dtCure );
							bool bComplexExamine = _pd.Karte.ContainComplexExamine( _dtCure );
							bool bIntegratedTreatmentExamine = _pd.Karte.ContainMixedDentitionPeriodExamine( _dtCure );
							int iID = 0;
							switch( cd.Dependence )
							{
								case ActivityDependence.PSurgicalOperation:
									if( 0 >= _cfp.TargetSiteUnit.Teeth.Count )
									{
										continue;
									}
									if( bReplace || (objTag != null  && objTag.GetType() == typeof(int) && iPSurgicalOperation == (int)objTag ) )
									{
										foreach( int iCodeNumber in cd.Treatment )
										{
											int iMulti = 0;
											TreatmentItem ti = MasterBase.Master.Treatment.GetTreatmentItem( iCodeNumber );
											if( ti != null )
											{
												iMulti = _cfp.TargetSiteUnit.Teeth.Count;
												ActivityDefinition def;
												if( bReplace ) def = ActivityDefinition.UserDefaultOn;
												else def = cd.Definition;
												AddSelectedCure( iCodeNumber , iMulti , def , ActivityDependence.None , strError , false , cd );
											}
										}
									}
									iPSurgicalOperation ++;
									break;
								case ActivityDependence.PExamine:
									int iToothCount = _cfp.TargetSiteUnit.Teeth.Count;
									if( 0 >= iToothCount )
									{
										continue;
									}
									if( 1 <= iToothCount && iToothCount < 10 )
									{
										iID = 518;
									}
									else if( 10 <= iToothCount && iToothCount < 20 )
									{
										iID = 519;
									}
									else if( 20 <= iToothCount )
									{
										iID = 520;
									}
									#region 部分的に診査をしていた場合
									if( bPExamine )
									{
										iID += 10;
									}
									#endregion
									ActivityCureDescription acd2 = new ActivityCureDescription( cd );
									acd2.Dependence = ActivityDependence.Exclusive;
									if( cd.Treatment.Contains( 518 ) )
									{
										AddPActivityCure( iID , 1 , !bIntegratedTreatmentExamine && !bComplexExamine , acd2 );
									}
									AddPActivityCure( iID + 5 , 1 , !bIntegratedTreatmentExamine && bComplexExamine , acd2 );
									if( iAge >= 18 ) continue;
									acd2.Dependence = ActivityDependence.Exclusive;
									AddPActivityCure( bPExamine ? 537 : 536 , 1 , bIntegratedTreatmentExamine , acd2 );
									break;
								case ActivityDependence.PConsultancyFee:
									if( 0 >= _cfp.TargetSiteUnit.Teeth.Count )
									{
										continue;
									}
									foreach( int iCodeNumber in cd.Treatment )
									{
										AddSelectedCure( iCodeNumber , 1 , ActivityDefinition.UserDefaultOn , ActivityDependence.Exclusive , strError , ( iCodeNumber == (int)(cd.Treatment[0])) , cd );
									}
									break;
								case ActivityDependence.PExtraConsultancyFee:
									if( 0 >= _cfp.TargetSiteUnit.Teeth.Count )
									{
										continue;
									}
									DateTime dtSpecialMedicineManage = _pd.Karte.GetTreatmentDate( _dtCure , new int[]{ 122 , 123 } );
									DateTime dtCore = new DateTime( dtSpecialMedicineManage.Year , dtSpecialMedicineManage.Month , 1 );
									if( dtSpecialMedicineManage.Ticks != 0 )
									{
										if( dtCore.AddMonths(2).Date > _dtCure.Date )
										{
											if( !bAll )
											{
												continue;
											}
										}
									}
									
									bool bAllow = false;
									if( Global.IsAfterChange( _dtCure ) )
									{
										bAllow = true;
									}
									if( !bAllow )
									{
										foreach( TreatmentPiece tp in ar.TreatmentList )
										{
											if( GlobalMethod.IsConsultancyFee( tp.CodeNumber ) )
											{
												bAllow = true;
												break;
											}
										}
									}
									if( !bAllow )
									{
										continue;
									}
									foreach( int iCodeNumber in cd.Treatment )
									{
										AddSelectedCure( iCodeNumber , 1 , cd.Definition , ActivityDependence.None , "" , true , cd );
									}
									break;
							}
						}
						else	// 一般的なシステム
						{
							bool bArtificialTooth = ( _cfp.ActivityName.IndexOf( "Br SET" ) >= 0 );

							ToothCollection tsTemp = _cfp.TargetSiteUnit.Teeth;
							if( ap.ActivityName.IndexOf( "増歯" ) >= 0 && du.Sites.Count == 2 && du.Sites[1].Auxiliary )
							{
								if( cd.Name.IndexOf( "Imp" ) >= 0 )
								{
									tsTemp = du.Sites[0].Teeth;
								}
								if( cd.Name.IndexOf( "修理" ) >= 0 || cd.Name.IndexOf( "BT" ) >= 0 || cd.Name.IndexOf( "管理加算" ) >= 0 )
								{
									tsTemp = new ToothCollection( _cfp.TargetSiteUnit.Teeth );
									tsTemp.Merge( du.Sites[0].Teeth );
								}
							}

							bool bIsPost = false;

							foreach( ToothSite ts in tsTemp )
							{
								if( ts.Condition == ToothCondition.LeftPost || ts.Condition == ToothCondition.RightPost || ts.Condition == ToothCondition.Hemisection || ts.Condition == ToothCondition.BothPost )
								{
									bIsPost = true;
									break;
								}
							}
							bool bRoots2Artificial = false;
							if( ap.SetArtificialSet )
							{
								if( tsTemp.Count == 1 )
								{
									bRoots2Artificial = tsTemp[0].IsHemisectionTarget && tsTemp[0].Roots < 3 || _pd.Karte.Hemisectioned( _dtCure , tsTemp[0] );
								}
							}
							if( !bIsPost )
							{
								bIsPost = _pd.Karte.Find( new int[]{ 1422 , 4212 , 4214 , 4218 , 4220 , 4224 , 4421 , 4423 } , tsTemp );
							}

							// ポンテックメタルフレームのカウント、歯種決定に使用する
							#region もしフック系ならば 
							ArrayList al1;
							if( cd.Dependence == ActivityDependence.Hook || bIsPost || bRoots2Artificial )
							{
								al1 = FakeTreatmentListG1( ap , cd , _cfp.TargetSiteUnit );
							}
							else
							{
								al1 = RemoveViolateTreatment( FakeTreatmentListG1( ap , cd , _cfp.TargetSiteUnit ) , tsTemp , iAge , bOldMan , bArtificialTooth );
							}
							#endregion

							#region 最終的に決定した治療
							foreach( int iCodeNumber in al1 )
							{
								int cSimpleCavity = 0;
								int cComplexCavity = 0;
								int multiple = 0;
								bool bChecked = iCodeNumber == (int)al1[0];
								TreatmentPiece tpReal = null;
								if( GlobalMethod.IsConsultancyFee( iCodeNumber ) )
								{
									if( !bAll && !_pd.Karte.CanTakeTreatment( _dtCure , new CheckAllowTreatment( GlobalMethod.IsConsultancyFee ) ) )
									{
										continue;
									}
								}
								CavityType ct = CavityType.None;
								TreatmentItem ti = MasterBase.Master.Treatment.GetTreatmentItem( iCodeNumber );
								if( ti == null || ti.Disabled )
								{
									continue;
								}
								switch( cd.Dependence )
								{
									case ActivityDependence.HemisectionComment:
										if( tsTemp.Count != 1 || tsTemp.Count != 1 ) continue;
										ToothSite tsHemisection = tsTemp[0];
										if( ( tsHemisection.ToothType != ToothTypes.T6 && tsHemisection.ToothType != ToothTypes.T7 ) || ( tsHemisection.Roots != 3 && tsHemisection.Roots != 4 ) ) continue;
										bool b = false;
										if( tsHemisection.IsUpper )
										{
											b = ( iCodeNumber != 4217 );
										}
										else
										{
											b = ( iCodeNumber != 4219 );
										}
										if( b )
										{
											AddSelectedCure( iCodeNumber , 1 , tsTemp[0] , cd , strError , bChecked );
										}
										break;
									case ActivityDependence.HemisectionTarget:
										if( !tsTemp.HasHemisectionTarget() && !bAll ) continue;
										AddSelectedCure( iCodeNumber , 1 , strError , bChecked , cd );
										break;
									case ActivityDependence.HemisectionCore:
										if( tsTemp.Count <= 0 && !bAll ) continue;
										bool bSkip = true;
										if( tsTemp.Count == 1 && tsTemp[0].Condition == ToothCondition.Hemisection )
										{
											TreatmentUnit tu = _pd.Karte.GetTreatmentUnit( _dtCure , new int[] {2326 , 2327 } , tsTemp );
											bSkip = ( tu == null || tu.Multiple == 1 );
										}
										if( !bSkip && !bAll ) continue;
										AddSelectedCure( iCodeNumber , tsTemp.Count , strError , bChecked , cd );
										break;
									case ActivityDependence.Exclusive:
										if( cd.Plural == ActivityPlural.Jaw )
										{
											int jsCount = CalcJawCount( tsTemp );
											if( jsCount <= 0 ) continue;
											AddSelectedCure( iCodeNumber , jsCount , strError , bChecked , cd );
										}
										else
										{
											if( tsTemp.Count == 0 )
											{
												AddSelectedCure( iCodeNumber , 1 , null , cd , strError , bChecked );
											}
											else
											{
												foreach( ToothSite ts in tsTemp )
												{
													multiple = EnsureMultiple( ts , cd );
													if( multiple != 0 )
													{
														AddSelectedCure( iCodeNumber , multiple , ts , cd , strError , bChecked );
													}
													else if( bAll )
													{
														if( "" == strError ) strError = "制約違反:整合性に矛盾があります";
														AddSelectedCure( iCodeNumber , multiple , ts , cd , strError , false );
													}
												}
											}
										}
										break;
									case ActivityDependence.Individual:
										foreach( ToothSite ts in tsTemp )
										{
											multiple = EnsureMultiple( ts , cd );
											if( multiple != 0 )
											{
												AddSelectedCure( iCodeNumber , multiple , ts , cd , strError , bChecked );
											}
											else if( bAll )
											{
												if( "" == strError ) strError = "制約違反:整合性に矛盾があります";
												AddSelectedCure( iCodeNumber , multiple , ts , cd , strError , false );
											}
										}
										break;
									case ActivityDependence.Root:
										foreach( ToothSite ts in tsTemp )
										{
											int cRoots = ts.Roots;
											bool bAny = Util.BooleanFromObject( ti.GetType().InvokeMember( "Root" + cRoots.ToString() , BindingFlags.GetProperty , null , ti , new object[]{} ) );
											if( bAny )
											{
												tpReal = AddSelectedCures( iCodeNumber , ts , cd , strError , cRoots );
											}
											else if( bAll )
											{
												tpReal = AddSelectedCures( iCodeNumber , ts , cd , "制約違反:根管数の矛盾があります" , cRoots );
											}
											FakeCheckedStatus( tpReal , (int[])al1.ToArray(typeof(int)) , bReplace );
										}
										break;
									case ActivityDependence.Type:
										ToothTypes ttBridgeFlag = Bridge.ExtendBridgeToothType( tsTemp );
										foreach( ToothSite ts in tsTemp )
										{
											ToothSite tsRealChecked = ts;
											
											if( ti.GetName( _dtCure , MasterName.Base ).IndexOf( "ポンティック" ) >= 0 )
											{
												if( ToothTypes.T7 == ttBridgeFlag && tsRealChecked.ToothType == ttBridgeFlag )
												{
													tsRealChecked = new ToothSite( ts.JawPart , ToothTypes.T4 );
												}
												if( ts.Condition == ToothCondition.LeftPost || ts.Condition == ToothCondition.RightPost )
												{
													tsRealChecked = new ToothSite( ts.JawPart , ToothTypes.T4 );
												}
											}
											else
											{
												if( ts.Condition == ToothCondition.LeftPost || ts.Condition == ToothCondition.RightPost || bRoots2Artificial )
												{
													tsRealChecked = new ToothSite( ts.JawPart , ToothTypes.T4 );
												}
												#region メタルフレームチェック
												if( !bArtificialTooth )
												{
													if( ap.SetArtificialSet || cd.Name == "コア" )
													{
														if( ts.IsHemisectionTarget && !ts.IsUpper )
														{
															if( ts.Condition == ToothCondition.Hemisection )
														 	{
																tsRealChecked = new ToothSite( ts.JawPart , ToothTypes.T4 );
															}
															else if( _pd.Karte.Find( new int[]{ 1422 , 4212 , 4214 , 4218 , 4220 , 4224 , 4421 , 4423 } , tsTemp ) )
															{
														 		ToothSite tsTarget = _pd.Karte.TeethStatus.Find( ts );
																if( tsTarget != null && ( tsTarget.Roots < 3 ) )
																{
																	if( tsTarget.Roots != 2 || !_pd.Karte.Find( new int[]{ 4219 , 4220 } , tsTemp ) )
																	{
														 				tsRealChecked = new ToothSite( ts.JawPart , ToothTypes.T4 );
																	}
																}
															}
														}
													}
												}
												#endregion
											}
											if( TypeCheck( ti , tsRealChecked , false ) )
											{
												TreatmentPiece tp = AddSelectedCures( iCodeNumber , ts , cd , strError );
												if( tp != null && ActivityDefinition.UserDefaultOn == cd.Definition ) { tp.Checked = true; }
											}
											else
											{
												if( bAll ) AddSelectedCures( iCodeNumber , ts , cd , "制約違反:歯種が矛盾しています" );
											}
										}
										break;
									case ActivityDependence.Face:
										foreach( ToothSite ts in tsTemp )
										{
											// 治療ごとに処理する
											EnsureCavityNumber( ts , out cSimpleCavity , out cComplexCavity );
											ct = FaceCheck( iCodeNumber , cSimpleCavity , cComplexCavity );
											if( CavityType.None != ct )
											{
												multiple = EnsureCavityMultiple( ct , cSimpleCavity , cComplexCavity );
												tpReal = AddSelectedCure( iCodeNumber , multiple , ts , cd , strError , false );
											}
											else if( bAll )
											{
												tpReal = AddSelectedCure( iCodeNumber , multiple , ts , cd , "制約違反:窩洞面が矛盾してます" , false );
											}
											FakeCheckedStatus( tpReal , (int[])al1.ToArray(typeof(int)) , bReplace );
										}
										break;
									case ActivityDependence.FaceOnce:
										foreach( ToothSite ts in tsTemp )
										{
											// 治療単位
											EnsureCavityNumber( ts , out cSimpleCavity , out cComplexCavity );
											string str = cComplexCavity > 0 ? "複雑" : "単純";
											if( ti.GetName( _dtCure , MasterName.Base ).IndexOf( str ) > 0 )
											{
												tpReal = AddSelectedCures( iCodeNumber , ts , cd , strError );
											}
											else if( bAll )
											{
												tpReal = AddSelectedCures( iCodeNumber , ts , cd , "制約違反:窩洞面が矛盾してます" );
											}
											FakeCheckedStatus( tpReal , (int[])al1.ToArray(typeof(int)) , bReplace );
										}
										break;
									case ActivityDependence.TypeAndFace:
										foreach( ToothSite ts in tsTemp )
										{
											// 治療単位
											EnsureCavityNumber( ts , out cSimpleCavity , out cComplexCavity );
											string str = cComplexCavity > 0 ? "複雑" : "単純";
											if( ti.GetName( _dtCure , MasterName.Base ).IndexOf( str ) > 0 )
											{
												if( TypeCheck( ti , ts , false ) )
												{
													tpReal = AddSelectedCures( iCodeNumber , ts , cd , strError );
												}
												else if( bAll )
												{
													tpReal = AddSelectedCures( iCodeNumber , ts , cd , "制約違反:窩洞面が矛盾してます" );
												}
											}
											else if( bAll )
											{
												tpReal = AddSelectedCures( iCodeNumber , ts , cd , "制約違反:窩洞面が矛盾してます" );
											}
											FakeCheckedStatus( tpReal , (int[])al1.ToArray(typeof(int)) , bReplace );
										}
										break;
									case ActivityDependence.Teeth:
										if( 0 < tsTemp.Count )
										{
											int cAssumption = ti.RangeFrom;
											int cAssumption2 = ti.RangeUnder;
											int cTeeth = tsTemp.GetHemisectionCount();
											if( cAssumption2 == 0 ) cAssumption2 = 100;
											if( cAssumption <= cTeeth && cTeeth < cAssumption2 )
											{
												switch( cd.Plural )
												{
													case ActivityPlural.Once:
														AddSelectedCure( iCodeNumber , -1 , strError , false , cd );
														break;
												}
											}
											else
											{
												if( bAll ) AddSelectedCure( iCodeNumber , -1 , "制約違反:歯数が範囲外です" , false , cd );
											}
										}
										break;
									case ActivityDependence.MT:
										if( 0 < tsTemp.Count )
										{
											int cAssumption = ti.RangeFrom;
											int cAssumption2 = ti.RangeUnder;
											ArrayList al2 = tsTemp.ScanDenture();
											if( 0 < al2.Count )
											{
												if( cAssumption2 == 0 ) cAssumption2 = 100;
												int iMultiple = 0;
												foreach( ToothCollection ts in al2 )
												{
													iMultiple += CalcDentureCount( ts , cAssumption , cAssumption2 );
												}
												if( iMultiple > 0 )
												{
													AddSelectedCure( iCodeNumber , iMultiple , strError , bChecked , cd );
												}
												else
												{
													if( bAll ) AddSelectedCure( iCodeNumber , -1 , "制約違反:欠損歯数が範囲外です" , false , cd );
												}
											}
											else
											{
												if( bAll ) AddSelectedCure( iCodeNumber , -1 , "制約違反:部位がありません" , false , cd );
											}
										}
										break;
									case ActivityDependence.ArtificialTooth:
									case ActivityDependence.SelectableArtificialTooth:
										if( 0 < tsTemp.Count )
										{
											ToothCollection tsBridgeTeeth = null;
											#region 特定の都道府県の設定への特殊処理
											if( 25 == Global.PrefecturesID )
											{
												if( cd.Name.IndexOf( "人工歯" ) >= 0 && du.Sites.Count == 2 && du.Sites[1].DiseaseUnitList.Contain( 208 ) )
												{
													tsBridgeTeeth = du.Sites[0].Teeth;
												}
											}
											#endregion
											CalcArtificialTooth( true , iCodeNumber , cd , strError , ti , tsBridgeTeeth );
											CalcArtificialTooth( false , iCodeNumber , cd , strError , ti , tsBridgeTeeth );
										}
										break;
									case ActivityDependence.None:
										if( cd.Plural == ActivityPlural.Jaw )
										{
											int jsCount = CalcJawCount( tsTemp );
											if( jsCount <= 0 ) continue;
											AddSelectedCure( iCodeNumber , jsCount , strError , false , cd );
										}
										else if( cd.Plural == ActivityPlural.OneThirdJaw )
										{
											bool bTeethMap = _pd.Karte.ContainCodeNumber( _dtCure , (int)(al1[0]) );
											int iOneThirdJawPlus;
											int iOneThirdJaw;
											if( false == GlobalMethod.CalcJawCount( tsTemp , bTeethMap , out iOneThirdJaw , out iOneThirdJawPlus ) ) continue;
											if( ti.OneThirdJaw )
											{
												multiple = iOneThirdJaw;
											}
											else if( ti.OneThirdJawPlus )
											{
												multiple = iOneThirdJawPlus;
											}
											else
											{
												continue;
											}
											AddSelectedCure( iCodeNumber , multiple , strError , false , cd );
										}
										else
										{
											if( tsTemp.Count == 0 )
											{
												AddSelectedCures( iCodeNumber , null , cd , strError );
											}
											else
											{
												foreach( ToothSite ts in tsTemp )
												{
													if( ti.IsMatchTooth( ts ) )
													{
														AddSelectedCures( iCodeNumber , ts , cd , strError );
													}
												}
											}
										}
										break;
									case ActivityDependence.GlobalMaintenance:
										DateTime dtFirst = _pd.Karte.GetFirstDate();
										if( !bAll && dtFirst.Ticks != 0 )
										{
											if( !(_dtCure < _pd.Karte.GetFirstDate().AddMonths(2)) && !_pd.Karte.Find( _pd.Karte.GetFirstDate() , _dtCure , 127 , null ) )
											{
												continue;
											}
										}
										AddSelectedCures( iCodeNumber , null , cd , strError );
										break;
									case ActivityDependence.DentureMaintenanceA:
									case ActivityDependence.DentureAdvice:
									case ActivityDependence.LongTimeDentureAdvice:
										bool bAllow = _pd.Karte.AllowDentureAdvice( _dtCure , cd.Dependence , iCodeNumber , tsTemp );
										if( bAllow )
										{
											AddSelectedCure( iCodeNumber , 1 , strError , false , cd );
										}
										else
										{
											if( bAll ) AddSelectedCure( iCodeNumber , 1, ActivityDefinition.UserDefaultOff , cd.Dependence , "制約違反:義歯管理料は算定できません", false , cd );
										}
										break;
									case ActivityDependence.DynamicTreatment:
										if( bAll )
										{
											AddSelectedCure( iCodeNumber , 1 , ActivityDefinition.UserDefaultOff , cd.Dependence , null , false , cd );
											continue;
										}

										bool bJiI = _pd.Karte.ContainTreatment( _dtCure , new int[]{3608,3609,3610,3611} );
										int iCode;
										if( _dtCure.Date > _pd.Karte.GetFirstDate().AddYears( 2 ) )
										{
											iCode = ( bJiI ? 3611 : 3610 );
										}
										else
										{
											iCode = ( bJiI ? 3609 : 3608 );
										}
										if( iCode != iCodeNumber ) continue;
										AddSelectedCure( iCode , 1 , strError , false , cd );
										break;
									case ActivityDependence.MultiBracket1:
									case ActivityDependence.MultiBracket2:
										int cMulti = CalcJawCount( tsTemp );
										if( bAll )
										{
											AddSelectedCure( iCodeNumber , cMulti , ActivityDefinition.UserDefaultOff , cd.Dependence , null , false , cd );
											break;
										}

										bool bPrevThree = ( _pd.Karte.GetTreatmentCount( (int)(al1[0]) ) >= ( cd.Dependence == ActivityDependence.MultiBracket1 ? 3 : 2 ) );
										if( bPrevThree && al1.Count > 1 && (int)al1[1] != iCodeNumber )
										{
											continue;
										}
										else if( !bPrevThree && (int)al1[0] != iCodeNumber )
										{
											continue;
										}
										AddSelectedCure( iCodeNumber , cMulti , strError , false , cd );
										break;
									case ActivityDependence.OrthodonticsDiagnosis:
										if( bAll )
										{
											AddSelectedCure( iCodeNumber , 1 , ActivityDefinition.UserDefaultOff , cd.Dependence , null , false , cd );
											break;
										}
										bool bThreeOrse = _pd.Karte.IsSurgical;
										if( bThreeOrse && al1.Count > 1 && (int)al1[1] != iCodeNumber )
										{
											continue;
										}
										else if( !bThreeOrse && (int)al1[0] != iCodeNumber )
										{
											continue;
										}
										AddSelectedCure( iCodeNumber , 1 , strError , false , cd );
										break;
									case ActivityDependence.Hook:
										if( bAll )
										{
											AddSelectedCure( iCodeNumber , 1 , null , cd , strError , false );
											break;
										}
	
										if( objTag == null || objTag.GetType() != typeof( HookBarData ) ) continue;

										HookBarData hbdHook = (HookBarData)objTag;

										if( !CheckMaterial( ti , hbdHook.Material ) ) continue;
	
										if( hbdHook.Teeth.Count == 0 )
										{
											ActivityCureDescription acd = new ActivityCureDescription( cd );
											acd.Definition = ActivityDefinition.UserDefaultOff;
											acd.Dependence = ActivityDependence.None;
											AddSelectedCure( 4267 , -1 , null , acd , strError , true );
											break;
										}
										bool bHookMatched = true;
										multiple = 0;
										ArrayList al3;
										if( ti.GetName( _dtCure , MasterName.Base ).IndexOf( "14" ) >= 0 )
										{
											al3 = tsTemp.SplitUnit();
											foreach( ToothCollection ts in al3 )
											{
												if( ts.Count > 2 )
												{
													bHookMatched = false;
													break;
												}
											}
										}
	
										if( bHookMatched && hbdHook.Teeth.Count > 0 )
										{
											bool b2and1 = ti.GetName( _dtCure , MasterName.Base ).IndexOf( "双" ) >= 0;
											bool bWire3and4and5 = ti.GetName( _dtCure , MasterName.Base ).IndexOf( "線鉤" ) >= 0;
											al3 = hbdHook.Teeth.SplitHook();
											foreach( ToothCollection ts1 in al3 )
											{
												DentureTooth dt = (DentureTooth)ts1[0];
												if( ( ts1.Count > 0 && dt.IsWire() && bWire3and4and5 ) || ( !dt.IsWire() && !bWire3and4and5 ) )
												{
													bHookMatched = false;
													if( bWire3and4and5 )
													{
														string strFilter = "";
														switch( dt.DentureToothType )
														{
															case DentureToothType.Hook:
																strFilter = "フック";
																break;
															case DentureToothType.NoRest:
																strFilter = "レスト";
																break;
															case DentureToothType.WireTwinWing:
																strFilter = "双";
																break;
															case DentureToothType.WireWing:
																strFilter = "両";
																break;
														}
														if( strFilter != "" )
														{
															if( ti.GetName( _dtCure , MasterName.Base ).IndexOf( strFilter ) >= 0 )
															{
																bHookMatched = true;
															}
														}
													}
													else
													{
														if( !b2and1 && ts1.Count == 1 )
														{
															foreach( DentureTooth dtCheckType in ts1 )
															{
																if( TypeCheck( ti , dtCheckType , true ) )
																{
																	bHookMatched = true;
																	break;
																}
															}
														}
														if( b2and1 && ts1.Count == 2 )
														{
															if( ( ts1.Contain( ToothTypes.T3 ) && ts1.Contain( ToothTypes.T4 ) ) || ( ts1.Contain( ToothTypes.T4 ) && ts1.Contain( ToothTypes.T5 ) ) )
															{
																bHookMatched = ( ti.DogTooth && ti.Premolar );
															}
															if( ( ts1.Contain( ToothTypes.T5 ) && ts1.Contain( ToothTypes.T6 ) ) || ( ts1.Contain( ToothTypes.T6 ) && ts1.Contain( ToothTypes.T7 ) ) )
															{
																bHookMatched = ( ti.Molar && ti.Premolar );
															}
														}
													}
													if( bHookMatched )
													{
														ActivityCureDescription acd = new ActivityCureDescription( cd );
														acd.Definition = ActivityDefinition.UserDefaultOn;
														acd.Dependence = ActivityDependence.None;

														DateTime dtCureTemp = default(DateTime);
														if( ap.UnsetActivity )
														{
															dtCureTemp = this._dtCure;
															_dtCure = _pd.Karte.GetLastDate();
														}
														TreatmentPiece tp = AddSelectedCure( iCodeNumber , 1 , null , acd , strError , bChecked );
														if( dtCureTemp.Ticks > 0 )
														{
															_dtCure = dtCureTemp;
														}
														if( tp != null ) tp.Checked = true;
													}
												}
											}
										}
										break;
									case ActivityDependence.Bar:
										bool bBarMatched = false;
										multiple = 0;
										if( objTag != null && objTag.GetType() == typeof( HookBarData ) )
										{
											HookBarData hbdBar = (HookBarData)objTag;
											if( hbdBar.AllowBar )
											{
												if( CheckMaterial( ti , hbdBar.Material ) )
												{
													JawUnit ju;
													if( hbdBar.Teeth.Count > 0 )
													{
														ju = hbdBar.Teeth.GetJawUnit();
														multiple = ( hbdBar.Teeth.ScanDenture() ).Count;
													}
													else
													{
														ju = tsTemp.GetJawUnit();
														multiple = ( tsTemp.ScanDenture() ).Count;
													}
													switch( ju )
													{
														case JawUnit.None:
															break;
														case JawUnit.All:
														case JawUnit.Upper:
															if( ti.UpperJaw ) bBarMatched = true;
														break;
													}
													if( ju == JawUnit.All || ju == JawUnit.Lower )
													{
														if( ti.LowerJaw ) bBarMatched = true;
													}
												}
											}
										}
										if( bBarMatched || bAll )
										{
											ActivityDefinition def;
											if( (int)al1[0] == iCodeNumber )
											{
												// バーはなしだが、しかしチェック付きで収集
												def = ActivityDefinition.UserDefaultOn;
											}
											else
											{
												def = cd.Definition;
											}
											AddSelectedCure( iCodeNumber , multiple , def , cd.Dependence , strError , bChecked , cd );
										}
										break;
								}
							}
							#endregion
						}
					}
				}

				// 纏っているものは纏める
				foreach( TreatmentPiece tp in ar.TreatmentList )
				{
					if( tp.Multiple == -1 ) tp.Multiple = 1;
				}
				return ar;
			}
			return null;
		}
		
		/// <summary>
		/// 強制的に、チェック済みにさせる
		/// </summary>
		private void FakeCheckedStatus( TreatmentPiece tp , int[] rgi , bool bReplace )
		{
			if( bReplace && tp != null && !tp.Checked )
			{
				foreach( TreatmentRow tr in _cfp.TargetDiagnosisUnit.TreatmentRow )
				{
					if( tr.Contain( rgi ) )
					{
						tp.Checked = true;
					}
				}
			}
		}

		/// <summary>
		/// 材質のチェック
		/// </summary>
		private bool CheckMaterial( TreatmentItem ti , string strMaterial )
		{
			
			string str = ti.GetName( _dtCure , MasterName.Base );
			
			bool b1 = ( str.IndexOf( "ニッケル" ) >= 0 );
			bool b2 = ( str.IndexOf( "パラ" ) >= 0 && str.IndexOf( "パラタル" ) < 0 );
			bool b14 = ( str.IndexOf( "14" ) >= 0 );
			
			if( !( b1 || b2 || b14 ) )
			{
				return true;
			}
			if( b1 && strMaterial == "ニッケル" )
			{
				return true;
			}
			if( b2 && strMaterial == "パラ" )
			{
				return true;
			}
			if( b14 && strMaterial == "14" )
			{
				return true;
			}
			return false;
		}
		
		/// <summary>
		/// 組み合わせ義歯の計算防止
		/// </summary>
		private void CalcArtificialTooth( bool bUpper, int iCodeNumber , ActivityCureDescription cd , string strError , TreatmentItem ti , ToothCollection teethParam )
		{
			string strP1 = "N/A";
			string strP2 = "N/A";
			string strS1 = "N/A";
			string strS2 = "N/A";
			
			ArrayList al;
			ToothCollection teeth = teethParam;
            if (teeth == null)
            {
                teeth = _cfp.TargetSiteUnit.Teeth;
            }
			ToothCollection tsOpponent;
			if( GlobalMethod.IsDenture( _cfp.TargetSiteUnit ) )
			{
				al = teeth.ScanDenture();
			}
			else
			{
				al = new ArrayList();
				tsOpponent = new ToothCollection();
				foreach( ToothSite t in teeth )
				{
					if( !t.IsPost ) tsOpponent.Add( t );
				}
				al.Add( tsOpponent );
			}
			
			foreach( ToothCollection ts in al )
			{
				bool bP1=false;
				bool bP2=false;
				bool bS1=false;
				bool bS2=false;
				foreach( ToothSite t in ts )
				{
					if( ( bUpper && t.JawPart == JawParts.TopLeft ) || !bUpper && t.JawPart == JawParts.BottomLeft )
					{
						if( t.ToothType == ToothTypes.T1 || t.ToothType == ToothTypes.T2 || t.ToothType == ToothTypes.T3 || 
						    t.ToothType == ToothTypes.TA || t.ToothType == ToothTypes.TB || t.ToothType == ToothTypes.TC )
						{
							bP1=true;
							strP1 = "前歯";
						}
						else
						{
							bS1=true;
							strS1 = "臼歯";
						}
					}
					if( ( bUpper && t.JawPart == JawParts.TopRight ) || !bUpper && t.JawPart == JawParts.BottomRight )
					{
						if( t.ToothType == ToothTypes.T1 || t.ToothType == ToothTypes.T2 || t.ToothType == ToothTypes.T3 || 
						    t.ToothType == ToothTypes.TA || t.ToothType == ToothTypes.TB || t.ToothType == ToothTypes.TC )
						{
							bP2=true;
							strP1 = "前歯";
						}
						else
						{
							bS2=true;
							strS1 = "臼歯";
						}
					}
				}
				string strName = ti.GetName( _dtCure , MasterName.Base );
				
				if( bP1 || bP2 )
				{
					strP2 = ( bP1 && bP2 ? "両側" : "片側" );
					if( strName.IndexOf( strP1 ) > 0 && strName.IndexOf( strP2 ) > 0 )
					{
						AddSelectedCure( iCodeNumber , 1 , strError , false , cd );
					}
				}
				if( bS1 || bS2 )
				{
					strS2 = ( bS1 && bS2 ? "両側" : "片側" );
					if( strName.IndexOf( strS1 ) > 0 && strName.IndexOf( strS2 ) > 0 )
					{
						AddSelectedCure( iCodeNumber , 1 , strError , false , cd );
					}
				}
			}
			return ;
		}

		/// <summary>
		/// 充填が単純か複雑かを計算する
		/// </summary>
		private CavityType FaceCheck( int iCodeNumber , int cSimpleCavity , int cComplexCavity )
		{
			TreatmentItem ti = MasterBase.Master.Treatment.GetTreatmentItem( iCodeNumber );

			string str = ti.GetName( _dtCure , MasterName.Base );

			if( ti != null )
			{
				if( str.IndexOf( "複雑" ) > 0 && cComplexCavity > 0 )
				{
					return CavityType.Complex;
				}
				else if( str.IndexOf( "単純" ) > 0 && cSimpleCavity > 0 )
				{
					return CavityType.Simple;
				}
			}
			return CavityType.None;
		}

		/// <summary>
		/// 歯式と治療の限定区分とあうかどうか計算する
		/// </summary>
		private bool TypeCheck( TreatmentItem ti , ToothSite ts , bool bHook )
		{
			if( ti != null )
			{
				string str;
				if( bHook )
				{
					str = GlobalMethod.HookToothString( ts );
				}
				else
				{
					str = GlobalMethod.ToothTypeString( ts );
				}
				if( "" != str )
				{
					return Util.BooleanFromObject( ti.GetType().InvokeMember( str , BindingFlags.GetProperty , null , ti , new object[]{} ) );
				}
			}
			return false;
		}

		public void SetPatientData( PatientData pd )
		{
			_pd = pd;
		}
		
		// ------------
		private TreatmentPiece AddSelectedCures( int iCodeNumber , ToothSite tooth , ActivityCureDescription cd , string strError )
		{
			return AddSelectedCures( iCodeNumber , tooth , cd , strError , null );
		}

		private TreatmentPiece AddSelectedCures( int iCodeNumber , ToothSite tooth , ActivityCureDescription cd , string strError , object obj )
		{
			int multiple = EnsureMultiple( tooth , cd );
			if( multiple != 0 )
			{
				return AddSelectedCure( iCodeNumber , multiple , tooth , cd , strError , false , obj );
			}
			return null;

		}

		private void AddPActivityCure( int iCodeNumber , int iMultiple , bool bCheck , ActivityCureDescription cd )
		{
			TreatmentPiece tp = new TreatmentPiece();
			tp.ActivityName = this._cfp.ActivityName;
			tp.CodeNumber = iCodeNumber;
			tp.Multiple = iMultiple;
			tp.Checked = bCheck;
			tp.ItemName = MasterBase.Master.Treatment.GetName( _dtCure , tp.CodeNumber , Global.Setting.TreatmentName );
			tp.Score = MasterBase.Master.Treatment.GetScore( _dtCure , tp.CodeNumber , _cfp.AdditionalType );
			tp.Order = this._cfp.ResultTreatmentList.Count + 1;
			tp.Teeth.Add( this._cfp.TargetDiagnosisUnit.Sites[0].Teeth );
			tp.Definition = cd.Definition;
			tp.Dependence = cd.Dependence;
			tp.SetName = cd.Name;
			tp.CommentID = cd.GetCommentID( tp.ActivityName );
			tp.PrimaryTreatment = cd.PrimaryTreatment;
			this._cfp.ResultTreatmentList.Add( tp );
		}

		private TreatmentPiece AddSelectedCure( int iCodeNumber , int iMultiple , ToothSite tooth , ActivityCureDescription cd , string strError , bool bForceCheck )
		{
			return AddSelectedCure( iCodeNumber , iMultiple , tooth , cd , strError , bForceCheck , null );
		}

		private TreatmentPiece AddSelectedCure( int iCodeNumber , int iMultiple , ToothSite tooth , ActivityCureDescription cd , string strError , bool bForceCheck , object obj )
		{
			if( this._cfp.All || strError == "" )
			{
				if( !string.IsNullOrEmpty( strError ) && cd.AllOnly ) return null;
				
				foreach( TreatmentPiece tp in this._cfp.ResultTreatmentList )
				{
					if( tp.CodeNumber == iCodeNumber )
					{
						if( tp.Multiple > 0 && iMultiple > 0 ) tp.Multiple += iMultiple;
						tp.Teeth.Add( tooth );
						return null;
					}
				}

				TreatmentPiece tp2 = new TreatmentPiece();
				tp2.ActivityName = this._cfp.ActivityName;
				tp2.CodeNumber = iCodeNumber;
				tp2.Multiple = iMultiple;
				if( "" != strError ) tp2.ErrorMessage = strError;
				
				#region オン・オフの処理
				if( this._cfp.TargetDiagnosisUnit.TreatmentRow.Count > 0 )
				{
					bool bStatus = false;
					string strGroup = "";
					TreatmentItem ti = MasterBase.Master.Treatment.GetTreatmentItem( iCodeNumber );
					if( ti != null )
					{
						strGroup = ti.GroupName;
					}
					
					foreach( TreatmentRow tr in this._cfp.TargetDiagnosisUnit.TreatmentRow )
					{
						foreach( TreatmentUnit tu in tr.TreatmentUnitList )
						{
							ti = MasterBase.Master.Treatment.GetTreatmentItem( tu.CodeNumber );
							if( tu.CodeNumber == iCodeNumber || ( "" != strGroup && ti != null && strGroup == ti.GroupName ) )
							{
								bStatus = true;
								goto breakout;
							}
						}
					}
breakout:
					tp2.Checked = bStatus;
				}
				else
				{
					// 固まっている治療ならば、ON-OFFは決められない
					if( cd.Dependence == ActivityDependence.Exclusive || cd.Dependence == ActivityDependence.Individual || cd.Dependence == ActivityDependence.HemisectionComment || cd.Dependence == ActivityDependence.Bar )
					{
						tp2.Checked = bForceCheck;
					}
					else
					{
						tp2.Checked = "" == strError;
					}
				
					// ACTIVITYで指定されたものを問答無用でＯＦＦにさせる
					if( ActivityDefinition.UserDefaultOff == cd.Definition )
					{
						tp2.Checked = false;
					}
				}
				#endregion
				
				tp2.ItemName = MasterBase.Master.Treatment.GetName( _dtCure , tp2.CodeNumber , Global.Setting.TreatmentName );

				if( !cd.IgnoreScore )
				{
					tp2.Score = MasterBase.Master.Treatment.GetScore( this._dtCure , tp2.CodeNumber , this._cfp.AdditionalType );
				}
				
				tp2.Order = this._cfp.ResultTreatmentList.Count + 1;
				if( tooth != null ) tp2.Teeth.Add( tooth );
				if( this._cfp.All && "" != strError )
				{
					tp2.Definition = ActivityDefinition.UserDefaultOff;
				}
				else
				{
					tp2.Definition = cd.Definition;
				}
				tp2.Dependence = cd.Dependence;
				tp2.Tag = obj;
				tp2.SetName = cd.Name;
				tp2.CommentID = cd.GetCommentID( tp2.ActivityName );
				tp2.DiseaseUnitIndex = this._iDiseaseUnit;
				tp2.PrimaryTreatment = cd.PrimaryTreatment;

				#region その他診療行為＆オプションギミック
                // 治療＝コンサルテーションフィーかつコンサルテーションフィーアクティビティオフ
                if ((!Global.Setting.Clinic.ConsultancyFee && GlobalMethod.IsConsultancyFee(tp2.CodeNumber))
                    // 治療＝その他衛生管理かつコンサルテーションフィーアクティビティオフ
                    || (!Global.Setting.Clinic.Hygienist && tp2.CodeNumber == 103))
				{
					tp2.Checked = false;
					tp2.Definition = ActivityDefinition.UserDefaultOff;
				}

                tp2.DefinitionOrg = tp2.Definition;
                // 自動治療変更中は、ON　or OFFのどちらかしかない
                if (_cfp.Replace && tp2.Definition == ActivityDefinition.None)
                {
                    tp2.Definition = ActivityDefinition.UserDefaultOn;
                }

                // 単純歯科エックス線撮影デフォルトオフ
                if (Global.Setting.Clinic.XRayDefaultOff)
                {
                    if (cd.Name == "デンタル" && !_cfp.Replace && _cfp.ActivityName != "X線撮影")
                    {
                        if (_cfp.Tag == null || _cfp.Tag.ToString() != "デンタル(加圧根充確認)")
                        {
                            tp2.Checked = false;
                        }
                    }
                }

                // 乳歯を対象とする場合は、加圧根充補管EMRは治療オフ
                if (_cfp.TargetSiteUnit.Teeth.HasPrimaryToothOnly())
                {
                    if ((cd.Name.IndexOf("加圧根充") >= 0) || (cd.Name.IndexOf("補管") >= 0) || (cd.Name.IndexOf("EMR") >= 0))
                    {
                        tp2.Checked = false;
                    }
                }

                // impの合算治療はデフォルトをオフ
                if (Global.Setting.Clinic.DefaultCombinationImp)
                {
                    if (cd.Name == "Imp(義歯)")
                    {
                        tp2.Checked = (tp2.CodeNumber == 2216);
                    }
                }

                // MTだけデフォルトオンオフ
                if (tp2.CodeNumber == 159 && _pd != null && _pd.Karte != null)
                {
                    tp2.Checked = _cfp.TargetSiteUnit.Teeth.IsFullDenture(_pd.Karte.TeethStatus);
                }

                // 初検時の補診を最初のみに
                if (Global.Setting.Clinic.DefaultProsthesisDiagnosis)
                {
                    if (cd.Name.Contains("補診"))
                    {
                        tp2.Checked = (tp2.CodeNumber == 2201);
                    }
                }

                // アクティビティ単位での順位付
                TreatmentDisplayOrder tdop = TreatmentDisplayOrderList.GetTreatmentDisplayOrder(_cfp.ActivityName);
                TreatmentDisplayOrderItem tdoi = tdop.GetTreatmentDisplayOrderItem(cd.Name);
                if (tdoi != null)
                {
                    if (tdoi.Definition != ActivityDefinition.None)
                    {
                        tp2.Checked = (tdoi.Definition == ActivityDefinition.UserDefaultOn);
                    }
                }
                #endregion
				
				this._cfp.ResultTreatmentList.Add( tp2 );

				return tp2;
			}
			return null;
		}
		
		private void AddSelectedCure( int iCodeNumber , int iMultiple , ActivityDefinition ad , ActivityDependence ap , string strError , bool bForceCheck , ActivityCureDescription cd )
		{
			ActivityCureDescription cdTemp = new ActivityCureDescription( cd );
			cdTemp.Definition = ad;
			cdTemp.Dependence = ap;
			AddSelectedCure( iCodeNumber , iMultiple , strError , bForceCheck , cdTemp );
		}
		
		private void AddSelectedCure( int iCodeNumber , int iMultiple , string strError , bool bForceCheck , ActivityCureDescription cd )
		{
			if( this._cfp.TargetSiteUnit != null && this._cfp.TargetSiteUnit.Teeth.Count > 0 )
			{
				AddSelectedCure( iCodeNumber , iMultiple , this._cfp.TargetSiteUnit.Teeth[0] , cd , strError , bForceCheck , null );

				for( int i = 1 ; i < _cfp.TargetSiteUnit.Teeth.Count ; i ++ )
				{
					ToothSite ts = _cfp.TargetSiteUnit.Teeth[i];
					AddSelectedCure( iCodeNumber , -1 , ts , cd , strError , bForceCheck , null );
				}
			}
		}
		
		/// <summary>
		/// 単純窩洞と複雑窩洞の数を数える
		/// </summary>
		private void EnsureCavityNumber( ToothSite ts , out int cSimpleCavity , out int cComplexCavity )
		{
			cSimpleCavity = 0;
			cComplexCavity = 0;

			foreach( ToothSurface ts2 in ts.SurfaceList)
			{
				ToothSurface bit = ToothSurface.O;
				bool bMesialDistal = false;
				for( int i = 0 ; i < 8 ; i ++ )
				{
					if( ( ts2 & bit ) == bit )
					{
						switch( bit )
						{
							case ToothSurface.M:
							case ToothSurface.D:
								bMesialDistal = true;
								break;
						}
					}
					int iBit = (int)( bit );
					iBit <<= 1;
					bit = (ToothSurface)iBit;
				}
				
				if( bMesialDistal )
				{
					cComplexCavity ++;
				}
				else
				{
					cSimpleCavity ++;
				}
			}

			if( cSimpleCavity == 0 && cComplexCavity == 0 )
			{
				cSimpleCavity = 1;
			}
		}

		/// <summary>
		/// 最終的に算定回数を計算する
		/// </summary>
		private int EnsureCavityMultiple( CavityType ct , int cSimpleCavity , int cComplexCavity )
		{
			switch( ct )
			{
				case CavityType.Simple:
					return cSimpleCavity;
				case CavityType.Complex:
					return cComplexCavity;
			}
			return 0;
		}
		
		/// <summary>
		/// 加算すべきかどうかの判断材料
		/// </summary>
		private int EnsureMultiple( ToothSite ts , ActivityCureDescription cd )
		{
			int multiple = 1;
			switch( cd.Plural )
			{
				case ActivityPlural.Once:
					multiple = -1;
					break;
				case ActivityPlural.Post:
					if( ts != null && ts.Condition == ToothCondition.Normal ) multiple = 0;
					break;
				case ActivityPlural.MT:
					if( ts != null )
					{
						if( ts.Condition == ToothCondition.Post || ts.Condition == ToothCondition.BothPost )
						{
							multiple = 0;
						}
					}
					break;
				case ActivityPlural.Hemisection:
					if( ts != null && ts.Condition == ToothCondition.Hemisection ) multiple = 2;
					break;
			}
			return multiple;
		}
		
		/// <summary>
		/// 設定に合致してるか判定
		/// </summary>
		private delegate AssumptionResult CheckCallBack( ActivityPack ap , ArrayList al , ToothCollection teeth , DiagnosisUnitCollection dus );

		private AssumptionResult AssumptionTimes( ActivityPack ap , ArrayList al , ToothCollection teeth , DiagnosisUnitCollection dus )
		{
			int iCount = 0;
			int iAssumption = 1;
			switch( ap.Assumption )
			{
				case ActivityAssumption.ThreeTimesWithinSameMonth:
					iAssumption = 3;
					break;
			}
			
			foreach( DiagnosisUnit d in dus )
			{
				foreach( TreatmentRow tr in d.TreatmentRow )
				{
					if( !tr.IsCancellation )
					{
						foreach( TreatmentUnit tu in tr.TreatmentUnitList )
						{
							foreach( int i in al )
							{
								if( tu.CodeNumber == i )
								{
									iCount += tu.Multiple;
									if( iCount >= iAssumption )
									{
										return AssumptionResult.NO;
									}
								}
							}
						}
					}
				}
			}
			return AssumptionResult.OK;
		}

		private AssumptionResult AssumptionNormal( ActivityPack ap , ArrayList al , ToothCollection teeth , DiagnosisUnitCollection dus )
		{
			foreach( DiagnosisUnit d in dus )
			{
				foreach( TreatmentRow tr in d.TreatmentRow )
				{
					if( !tr.IsCancellation )
					{
						foreach( TreatmentUnit tu in tr.TreatmentUnitList )
						{
							foreach( int i in al )
							{
								if( tu.CodeNumber == i )
								{
									return AssumptionResult.NO;
								}
							}
						}
					}
				}
			}
			return AssumptionResult.OK;
		}

		private AssumptionResult AssumptionTooth( ActivityPack ap , ArrayList al , ToothCollection teeth , DiagnosisUnitCollection dus )
		{
			foreach( DiagnosisUnit d in dus )
			{
				if( d.Sites.Count > 0 && d.Sites[0].Teeth.Contain( teeth ) )
				{
					foreach( TreatmentRow tr in d.TreatmentRow )
					{
						if( !tr.IsCancellation )
						{
							foreach( TreatmentUnit tu in tr.TreatmentUnitList )
							{
								foreach( int i in al )
								{
									if( tu.CodeNumber == i )
									{
										return AssumptionResult.NO;
									}
								}
							}
						}
					}
				}
			}
			return AssumptionResult.OK;
		}

		private AssumptionResult AssumptionFace( ActivityPack ap , ArrayList al , ToothCollection teeth , DiagnosisUnitCollection dus )
		{
			foreach( DiagnosisUnit d in dus )
			{
				if( d.Sites.Count > 0 && d.Sites[0].Teeth.Contain( teeth ) )
				{
					foreach( TreatmentRow tr in d.TreatmentRow )
					{
						if( !tr.IsCancellation )
						{
							foreach( TreatmentUnit tu in tr.TreatmentUnitList )
							{
								foreach( int i in al )
								{
									if( tu.CodeNumber == i )
									{
										foreach( ToothSite ts in d.Sites[0].Teeth )
										{
											ToothSite tsTemp = teeth.Find( ts );
											if( tsTemp != null )
											{
												if( ts.SurfaceList.Contain( tsTemp.SurfaceList ) )
												{
													return AssumptionResult.OK;
												}
											}
										}
										return AssumptionResult.NO;
									}
								}
							}
						}
					}
				}
			}
			return AssumptionResult.OK;
		}

		private AssumptionResult CheckAssumption( ActivityPack ap , ToothCollection teeth , CheckCallBack callback )
		{
			if( _pd != null )
			{
				DiagnosisUnitCollection dus = _pd.Karte.CollectDiagnosisUnit( teeth , _dtCure , ap.Assumption );

				return callback( ap , ap.AssumptionValue , teeth , dus );
			}
			return AssumptionResult.OK;
		}

		private AssumptionResult CheckException( ActivityPack ap , ToothCollection teeth , CheckCallBack callback )
		{
			if( _pd != null )
			{
				ActivityAssumption aa = ActivityAssumption.None;
				switch( ap.Exception )
				{
					case ActivityException.Has:
						aa = ActivityAssumption.Past;
						break;
					case ActivityException.HasFace:
						aa = ActivityAssumption.PastFace;
						break;
					case ActivityException.HasTooth:
						aa = ActivityAssumption.PastTooth;
						break;
					default:
						return AssumptionResult.NO;
				}
				
				DiagnosisUnitCollection dus = _pd.Karte.CollectDiagnosisUnit( teeth , _dtCure , aa );

				if( AssumptionResult.OK == callback( ap , ap.ExceptionValue , teeth , dus ) )
				{
					return AssumptionResult.NO;
				}
			}
			return AssumptionResult.OK;
		}

		/// <summary>
		/// ＡＰを削除する
		/// </summary>
		public void DeleteActivity( string strActivityName )
		{
			ActivityPack apDelete = GetActivityPack( strActivityName );
			_htPack.Remove( strActivityName );
			if( apDelete != null && _htPActivity[apDelete.Assumption] == apDelete ) _htPActivity.Remove( apDelete.Assumption );
		}

		/// <summary>
		/// Ｐアクティビティかどうか
		/// </summary>
		public bool IsPActivity( string strActivityName )
		{
			ActivityPack ap = GetActivityPack( strActivityName );
			
			if( ap != null )
			{
				if( this.IsPActivity( ap.Assumption ) ) return true;

				foreach( ActivityCureDescriptionItem aci in ap.GetCureDescriptionList() )
				{
					ActivityCureDescription acd = GetCureDescription( aci );
					if( this.IsPActivity( acd.Dependence ) ) return true;
				}
			}
			return false;
		}
		
		/// <summary>
		/// 治療コードが治療記述から参照されているかどうか
		/// </summary>
		public bool HasReference( int iCodeNumber )
		{
			foreach( ActivityCureDescription acd in _htCd.Values )
			{
				if( acd.Treatment.Contains( iCodeNumber ) ) return true;
				if( acd.ExceptionTreatment.Contains( iCodeNumber ) ) return true;
				if( acd.ExceptionTreatment2.Contains( iCodeNumber ) ) return true;
			}
			
			return false;
		}

		/// <summary>
		/// Ｐアクティビティかどうか
		/// </summary>
		public bool IsPActivity( ActivityAssumption aa )
		{
			switch( aa )
			{
				case ActivityAssumption.PExamine:
				case ActivityAssumption.Scaling:
				case ActivityAssumption.SRP:
				case ActivityAssumption.PCur:
				case ActivityAssumption.ReScaling:
				case ActivityAssumption.ReSRP:
				case ActivityAssumption.RePCur:
				case ActivityAssumption.PSurgicalOperation:
				case ActivityAssumption.PSpecailMedicine:
				case ActivityAssumption.PConsultancyFee:
				case ActivityAssumption.SPT:
				case ActivityAssumption.SPTExamine:
				case ActivityAssumption.SPTSurgicalOperation:
				case ActivityAssumption.PBasicTreatment:
				case ActivityAssumption.PartialExamine:
					return true;
			}
			return false;
		}
		
		/// <summary>
		/// 診療行為依存関係がＰアクティビティかどうかを判断する
		/// </summary>
		private bool IsPActivity( ActivityDependence ad )
		{
			switch( ad )
			{
				case ActivityDependence.PExamine:
				case ActivityDependence.PSurgicalOperation:
				case ActivityDependence.PConsultancyFee:
				case ActivityDependence.PExtraConsultancyFee:
					return true;
			}
			return false;
		}
		
		/// <summary>
		/// アクティビティをロードする
		/// </summary>
		public bool Load( string strUnifiedFileName , string strUserDefinedFileName )
		{
			_strUnifiedFileName = strUnifiedFileName;
			_strUserDefinedFileName = strUserDefinedFileName;

			_htPack.Clear();
			_htPActivity.Clear();
			_htCd.Clear();

			if( !LoadCore( strUnifiedFileName , false ) ) return false;
			if( !LoadCore( strUserDefinedFileName , true ) ) return false;
			BuildOrderList();
			return true;
		}

		private bool LoadCore( string strFileName , bool bUserDefined )
		{
			if( strFileName != null && strFileName.Length > 0 )
			{
				try
				{
					if( File.Exists( strFileName ) )
					{
						ActivityStorage activityBag = null;
						
						using( System.IO.FileStream fs = new System.IO.FileStream( strFileName , System.IO.FileMode.Open , System.IO.FileAccess.Read ) )
						{
							Type[] rgType = {
												typeof(ActivityPack),
												typeof(ActivityCureDescription),
												typeof(ChainActivityDescription),
												typeof(ActivityPackCollection),
												typeof(ActivityCureDescriptionCollection),
												typeof(ActivityCureDescriptionItem),
												typeof(DiseaseGroupMaster),
												typeof(DiseaseGroup)
											};
							System.Xml.Serialization.XmlSerializer serializer = new System.Xml.Serialization.XmlSerializer( typeof(ActivityStorage) , rgType );
							activityBag = (ActivityStorage)serializer.Deserialize( fs );
						}
						
						foreach( ActivityPack ap in activityBag.ActivityPackList )
						{
							if( _htPack[ap.ActivityName] == null )
							{
								ap.UserDefined = bUserDefined;
								_htPack.Add( ap.ActivityName , ap );
								if( IsPActivity( ap.Assumption ) && _htPActivity[ap.Assumption] == null )
								{
									_htPActivity.Add( ap.Assumption , ap );
								}
							}
						}
						foreach( ActivityCureDescription acd in activityBag.CureDescriptionList )
						{
							if( _htCd[acd.Name] == null )
							{
								_htCd.Add( acd.Name , acd );
							}
						}
						_dgm.SetList( activityBag.DiseaseGroup );
					}
				}
				catch( Exception e )
				{
					#if DEBUG
					System.Windows.Forms.MessageBox.Show( e.Message );
					#else
					System.Diagnostics.Debug.WriteLine( e.Message );
					#endif
					return false;
				}
			}
			return true;
		}
		
		/// <summary>
		/// Ｐアクティビティを取得する
		/// </summary>
		public ActivityPack GetPActivity( ActivityAssumption aa )
		{
			return (ActivityPack)_htPActivity[aa];
		}
		

		public ArrayList GetActivityList( bool bUserDefined )
		{
			ArrayList al = new ArrayList();

			foreach( ActivityPack ap in _htPack.Values )
			{
				if( bUserDefined == ap.UserDefined )
				{
					al.Add( ap );
				}
			}
			al.Sort( new ActivityPackComparer() );
			return al;
		}

		public ActivityCureDescriptionCollection GetCureDescriptionList()
		{
			ActivityCureDescriptionCollection acs = new ActivityCureDescriptionCollection();
			foreach( ActivityCureDescription acd in _htCd.Values )
			{
				acs.Add( acd );
			}
			acs.Sort();
			return acs;
		}

		public ArrayList GetActivityList()
		{
			ArrayList al = new ArrayList();

			foreach( ActivityPack ap in _htPack.Values )
			{
				if( ap.UserDefined == true )
				{
					ap.SortOrder = ap.SortOrder % 10000;
					ap.SortOrder = ap.SortOrder + 10000;	
				}
				al.Add( ap );
			}
			al.Sort( new ActivityPackComparer() );
			return al;
		}
		
		public ICollection CureDescriptionList{ get{ return this._htCd.Values; } }
		
		public void SetCureDescriptionList( ActivityCureDescriptionCollection acds )
		{
			this._htCd.Clear();
			foreach( ActivityCureDescription acd in acds )
			{
				this._htCd.Add( acd.Name , acd );
			}
		}


		public ActivityPack GetActivityPack( string strActivityName )
		{
			if( _htPack[ strActivityName ] is ActivityPack )
			{
				return _htPack[ strActivityName ] as ActivityPack;
			}
			return null;
		}


		public ActivityCureDescription GetCureDescription( ActivityCureDescription acd )
		{
			return GetCureDescription( new ActivityCureDescriptionItem( acd.Name , acd.Definition , false , false ) );
		}
		
		public ActivityCureDescription GetCureDescription( ActivityCureDescriptionItem item )
		{
			string strName = item.Name;
			if( this._htCd.ContainsKey( strName ) )
			{
				ActivityCureDescription acd =  _htCd[ strName ] as ActivityCureDescription;
				acd.Definition = item.Definition;
				acd.PrimaryTreatment = item.PrimaryTreatment;
				acd.IgnoreScore = item.IgnoreScore;
				return acd;
			}
			return null;
		}
		
		/// <summary>
		/// アクティビティ情報の更新
		/// </summary>
		public void SetActivityPack( ActivityPack ap )
		{
			ActivityPack apTemp = (ActivityPack)this._htPack[ap.ActivityName];
			if( apTemp != null )
			{
				this._htPack[ap.ActivityName] = ap;
			}
			else
			{
				this._htPack.Add( ap.ActivityName , ap );
			}
			ActivityPack apP = _htPActivity[ap.Assumption] as ActivityPack;
			if( IsPActivity( ap.Assumption ) && ( apP == null || apP.ActivityName == ap.ActivityName ) ) _htPActivity[ap.Assumption] = ap;
		}
		
		/// <summary>
		/// 治療記述の更新
		/// </summary>
		public void SetCureDescription( ActivityCureDescription acd )
		{
			ActivityCureDescription acdTemp = _htCd[acd.Name] as ActivityCureDescription;
			if( acdTemp != null )
			{
				this._htCd[acd.Name] = acd;
			}
			else
			{
				this._htCd.Add( acd.Name , acd );
			}
		}
		
		/// <summary>
		/// 治療記述の削除
		/// </summary>
		public void RemoveCureDescription( ActivityCureDescription acd )
		{
			foreach( ActivityPack ap in _htPack.Values )
			{
				ArrayList al = new ArrayList();
				for( int i = 0 ; i < ap.CureDescription.Count ; i ++ )
				{
					ActivityCureDescriptionItem aci = ap.CureDescription[i] as ActivityCureDescriptionItem;
					if( acd.Name == aci.Name )
					{
						al.Add( aci.Name );
					}
				}
				foreach( string s in al )
				{
					ap.CureDescription.Remove( s );
				}
			}
			this._htCd.Remove( acd.Name );
		}
		
		/// <summary>
		/// 治療記述の名前を置き換える
		/// </summary>
		public void ReplaceCureDescriptionName( string strOrg , string strNew )
		{
			foreach( ActivityPack ap in _htPack.Values )
			{
				for( int i = 0 ; i < ap.CureDescription.Count ; i ++ )
				{
					ActivityCureDescriptionItem aci = ap.CureDescription[i] as ActivityCureDescriptionItem;
					if( aci.Name == strOrg )
					{
						aci.Name = strNew;
						ap.CureDescription[i] = aci;
					}
				}
			}
		}

		/// <summary>
		/// 治療記述の参照箇所
		/// </summary>
		public ArrayList GetCureDescriptionReference( string strName )
		{
			ArrayList al = new ArrayList();
			
			foreach( ActivityPack ap in _htPack.Values )
			{
				for( int i = 0 ; i < ap.CureDescription.Count ; i ++ )
				{
					ActivityCureDescriptionItem aci = ap.CureDescription[i] as ActivityCureDescriptionItem;
					if( aci.Name == strName )
					{
						al.Add( ap.ActivityName );
						break;
					}
				}
			}
			return al;
		}

		/// <summary>
		/// Max SortOrderを取得する
		/// </summary>
		public int GetMaxSortOrder( bool bUserDefined )
		{
			int iMax = 0;
			foreach( ActivityPack ap in _htPack.Values )
			{
				if( bUserDefined == ap.UserDefined )
				{
					iMax = Math.Max( iMax , ap.SortOrder );
				}
			}	
			return iMax + 1;
		}
		
		/// <summary>
		/// 病名候補のみを取り出す
		/// </summary>
		public ArrayList GetDiseaseCandidate( DiagnosisUnit di , DateTime dt )
		{
			Hashtable htCandidate = new Hashtable();
			int iMax = 0;
			foreach( ActivityPack ap in this._htPack.Values )
			{
				int iCount = 0;
				
				foreach( TreatmentRow tr in di.TreatmentRow )
				{
					foreach( TreatmentUnit tu in tr.TreatmentUnitList )
					{
						foreach( ActivityCureDescriptionItem aci in ap.GetCureDescriptionList() )
						{
							ActivityCureDescription acd = GetCureDescription( aci );
							foreach( int iCode in acd.Treatment )
							{
								if( iCode == tu.CodeNumber ) iCount ++;
							}
						}
					}
				}
				
				if( iCount > 0 )
				{
					htCandidate.Add( ap , iCount );
					iMax = Math.Max( iMax , iCount );
				}
			}

			ArrayList alDisease = new ArrayList();
			
			foreach( ActivityPack ap in htCandidate.Keys )
			{
				int iCount = (int)(htCandidate[ap]);
				ArrayList al;
				if( iCount == iMax )
				{
					al = ap.GetDiseaseList();
					foreach( int iCode in al )
					{
						string strDisease = MasterBase.Master.Disease.GetName( iCode , MasterName.Rezept );
						bool bAllow = true;
						foreach( DiseaseInfo di2 in alDisease )
						{
							if( di2.Text == strDisease )
							{
								bAllow = false;
								break;
							}
						}
						if( bAllow )
						{
							DiseaseItem adi = MasterBase.Master.Disease.GetDiseaseItem( iCode );
							if( adi != null )
							{
								DiseaseInfo di3 = new DiseaseInfo();
								di3.Text = strDisease;
								di3.Series = adi.Series;
								di3.CodeNumber = iCode;
								alDisease.Add( di3 );
							}
						}
					}
				}
			}
			return alDisease;
		}
		
		/// <summary>
		/// アクティビティのリストから抽出する
		/// </summary>
		public ArrayList CollectActivityCandidate( DiseaseUnitCollection dis , bool bShowAll , bool bHouseCall )
		{
			ArrayList al2 = new ArrayList();

			ArrayList al = new ArrayList();

			al.AddRange( this._htPack.Values );
			al.Sort( new ActivityPackComparer() );

			foreach( ActivityPack ap in al )
			{
				ArrayList al1 = ap.GetDiseaseList();
				foreach( int iCode in al1 )
				{
					if( bShowAll || ap.Primary )
					{
						bool bStore;
						
						// プライマリアクティビティ＆病名が一つの時の組み合わせ かつ アクティビティの病名と検索対象の病名が一致するとき
						// プライマリアクティビティはなし＆病名が複数の時の組み合わせ かつ アクティビティの病名と検索対象の病名が一致するとき
						if( ( !ap.PrimaryDisease && dis.Contain( iCode ) ) || ( ap.PrimaryDisease && dis.Count > 0 && dis[0].CodeNumber == iCode ) )
						{
							bStore = true;
							foreach( ChainActivityDescription ca in al2 )
							{
								if( ca.ActivityName == ap.ActivityName )
								{
									bStore = false;
									break;
								}
							}
							if( bStore )
							{
								al2.Add( new ChainActivityDescription( ap.ActivityName ) );
							}
						}
					}
				}
			}

			if( bHouseCall && Global.Setting.Clinic.AcuteResponse )
			{
				ActivityPack ap = this.GetActivityPack( "在宅急性対応加算" );
				if( ap != null )
				{
					al2.Add( new ChainActivityDescription( ap.ActivityName ) );
				}
			}

			return al2;
		}

		private void FakeChainActivityDescriptionSort( ArrayList al )
		{
			// アクティビティ全体を
			al.Sort( new ChainActivityDescriptionComparer() );
		}

		public ArrayList CollectActivityCandidate( string strActivityName , bool bHouseCall )
		{
			ArrayList al = new ArrayList();

			ActivityPack ap = this.GetActivityPack( strActivityName );
			if( ap != null )
			{
				
				for( int i = 0 ; i < ap.ChainActivity.Count ; i ++ )
				{
					ChainActivityDescription cad1 = ap.ChainActivity[i] as ChainActivityDescription;
					cad1.SortOrder = i;
					al.Add( cad1 );
				}
				
				foreach( ActivityPack tempAp in this._htPack.Values )
				{
					if( tempAp.IgnoreActivityName && !tempAp.Primary )
					{
						if( !tempAp.ActivityName.Contains( "急性対応" ) || bHouseCall )
						{
							ChainActivityDescription cad1 = new ChainActivityDescription( tempAp.ActivityName );
							cad1.SortOrder = tempAp.SortOrder;
							cad1.Visible = tempAp.Visible;
							al.Add( cad1 );
						}
					}
				}
			}

			// 一応、ソートしておく
			FakeChainActivityDescriptionSort( al );
			
			return al;
		}
		
		/// <summary>
		/// リソースファイルを保存する
		/// </summary>
		public void Save()
		{
			SaveCore( _strUnifiedFileName , false );
			SaveCore( _strUserDefinedFileName , true );
		}
		
		private void SaveCore( string strFileName , bool bUserDefined )
		{
			if( "" != strFileName )
			{
				try
				{
                    ActivityStorage storage = new ActivityStorage();
					storage.DiseaseGroup = _dgm.GetList();
					foreach( ActivityPack ap in _htPack.Values )
					{
						if( ap.UserDefined == bUserDefined )
						{
							storage.ActivityPackList.Add( ap );
						}
					}

					if( storage.ActivityPackList.Count == 0 )
					{
						if( System.IO.File.Exists( strFileName ) ) System.IO.File.Delete( strFileName );
					}
					else
					{
						foreach( ActivityCureDescription acd in _htCd.Values )
						{
							storage.CureDescriptionList.Add( acd );
						}
						
						using( FileStream fs = new FileStream( strFileName , FileMode.Create ) )
						{
							Type[] rgType = {
												typeof(ActivityPack),
												typeof(ActivityCureDescription),
												typeof(ChainActivityDescription),
												typeof(ActivityPackCollection),
												typeof(ActivityCureDescriptionCollection),
												typeof(ActivityCureDescriptionItem),
												typeof(DiseaseGroupMaster),
												typeof(DiseaseGroup)
											};
							System.Xml.Serialization.XmlSerializer serializer = new System.Xml.Serialization.XmlSerializer( typeof(ActivityStorage) , rgType );
							serializer.Serialize( fs , storage );
						}
					}
				}
				catch( Exception exc )
				{
					MessageBox.Show( exc.Message );
				}
			}
		}
		
		/// <summary>
		/// アクティビティにない治療記述を削除する
		/// </summary>
		public void CompactCureDescription()
		{
			ArrayList al = new ArrayList();

			ActivityCureDescription acd;
			foreach( ActivityCureDescription acd2 in _htCd.Values )
			{
				acd = acd2;
				bool bExist = false;
				
				foreach( ActivityPack ap in _htPack.Values )
				{
					foreach( ActivityCureDescriptionItem acd3 in ap.CureDescription )
					{
						if( acd3.Name == acd.Name )
						{
							bExist = true;
							goto breakout;
						}
					}
				}
breakout:
				if( !bExist ) al.Add( acd );
			}
			
			foreach( ActivityCureDescription acd2 in al )
			{
				_htCd.Remove( acd2.Name );
			}
		}

		private ArrayList FakeTreatmentListCommon( ArrayList al , ActivityCureDescription cd , SiteUnit su )
		{
			#region 抜歯窩
			if( su != null )
			{
				ProfileItem piHouseCall;
				if( _pd.Karte.Find( _dtCure.AddMonths(-1).AddDays(1) , _dtCure , 1136 , su.Teeth ) )
				{
					ConvertTreatmentList( al , cd , new int[]{ 1026 } , 1141 );
					ConvertTreatmentList( al , cd , new int[]{ 1027 } , 1142 );
					ConvertTreatmentList( al , cd , new int[]{ 1028 } , 1143 );
					piHouseCall = _pd.Karte.Profiles.GetProfileItem( "HouseCall" , _dtCure );
					if( Global.IsAfterChange( _dtCure ) )
					{
						if( piHouseCall != null && Util.IsHouseCall( piHouseCall.Value ) )
						{
							ConvertTreatmentList( al , cd , new int[]{ 1241 } , 1258 );
							ConvertTreatmentList( al , cd , new int[]{ 1242 } , 1259 );
							ConvertTreatmentList( al , cd , new int[]{ 1243 } , 1260 );
						}
						else
						{
							ConvertTreatmentList( al , cd , new int[]{ 1240 } , 1246 );
							ConvertTreatmentList( al , cd , new int[]{ 1241 } , 1247 );
							ConvertTreatmentList( al , cd , new int[]{ 1242 } , 1248 );
						}
					}
					else
					{
						if( piHouseCall != null && Util.IsHouseCall( piHouseCall.Value ) )
						{
							ConvertTreatmentList( al , cd , new int[]{ 1127 } , 1159 );
							ConvertTreatmentList( al , cd , new int[]{ 1128 } , 1160 );
							ConvertTreatmentList( al , cd , new int[]{ 1129 } , 1161 );
						}
						else
						{
							ConvertTreatmentList( al , cd , new int[]{ 1127 } , 1147 );
							ConvertTreatmentList( al , cd , new int[]{ 1128 } , 1148 );
							ConvertTreatmentList( al , cd , new int[]{ 1129 } , 1149 );
						}
					}
				}
			}
			#endregion
			#region ３歳未満
			if( _pd.Karte.Profiles.GetAge(_dtCure) < 3 )
			{
				if( al.Contains( 336 ) || al.Contains( 378 ) )
				{
					al.Remove( 331 );
					al.Remove( 332 );
					al.Remove( 333 );
				}
				
				SimpleConvertTreatmentList( al , 336 , 338 );
				SimpleConvertTreatmentList( al , 337 , 339 );
				SimpleConvertTreatmentList( al , 378 , 390 );
				SimpleConvertTreatmentList( al , 379 , 391 );
				SimpleConvertTreatmentList( al , 553 , 555 );
				SimpleConvertTreatmentList( al , 552 , 466 );
				
				al.Remove( 551 );
				al.Remove( 552 );
				al.Remove( 553 );
			}
			#endregion

			return al;
		}

		private ArrayList FakeTreatmentListG1( ActivityPack ap , ActivityCureDescription cd , SiteUnit su )
		{
			ArrayList al = new ArrayList();
			
			al.AddRange( cd.Treatment );

			#region クリニック別にフィルターをかける
			if( Global.Setting.Clinic.PantomoType == PantomoType.Digital )
			{
				ConvertTreatmentList( al , cd , new int[] {
															  303 ,	304	} , 361 );
				ConvertTreatmentList( al , cd , new int[] {
															  305 ,	306	} , 362 );
				ConvertTreatmentList( al , cd , new int[] {
															  307 , 308 , 309	} , 437 );
				ConvertTreatmentList( al , cd , new int[] {
															  326 , 327 , 328 , 329 , 460 , 461	} , 554 );
				
				ConvertTreatmentList( al , cd , new int[] { 401 } , 423 );
				ConvertTreatmentList( al , cd , new int[] { 402 } , 425 );
				ConvertTreatmentList( al , cd , new int[] { 403 } , 426 );
				ConvertTreatmentList( al , cd , new int[] { 404 } , 427 );
				ConvertTreatmentList( al , cd , new int[] { 418 } , 424 );
			}
			else
			{
				if( Global.Setting.Clinic.PantomoType == PantomoType.Large )
				{
					al.Remove( 303 );
					al.Remove( 305 );
					al.Remove( 307 );
					al.Remove( 326 );
					al.Remove( 328 );
					al.Remove( 460 );
				}
				else if( Global.Setting.Clinic.PantomoType == PantomoType.Small )
				{
					al.Remove( 304 );
					al.Remove( 306 );
					al.Remove( 308 );
					al.Remove( 327 );
					al.Remove( 329 );
					al.Remove( 461 );
				}
				al.Remove( 361 );
				al.Remove( 362 );
				al.Remove( 423 );
				al.Remove( 425 );
				al.Remove( 426 );
				al.Remove( 427 );
				al.Remove( 424 );
				al.Remove( 437 );
				al.Remove( 554 );
			}
			if( !Global.Setting.Clinic.AllowDental1x )
			{
				al.Remove( 401 );
				al.Remove( 402 );
				al.Remove( 403 );
				al.Remove( 404 );
				al.Remove( 418 );
				al.Remove( 423 );
				al.Remove( 424 );
				al.Remove( 425 );
				al.Remove( 426 );
				al.Remove( 427 );
			}
			if( !Global.Setting.Clinic.UseChildLarge )
			{
				al.Remove( 336 );
				al.Remove( 337 );
				al.Remove( 338 );
				al.Remove( 339 );
			}
			if( !Global.Setting.Clinic.UseChildSmall )
			{
				al.Remove( 378 );
				al.Remove( 379 );
				al.Remove( 390 );
				al.Remove( 391 );
			}
			if( !Global.Setting.Clinic.UseBTFilm )
			{
				al.Remove( 340 );
				al.Remove( 341 );
				al.Remove( 363 );
				al.Remove( 364 );
			}
			if( !Global.Setting.Clinic.UseWingFilm )
			{
				al.Remove( 344 );
				al.Remove( 345 );
				al.Remove( 365 );
				al.Remove( 366 );
			}
			if( !Global.Setting.Clinic.UseDigitalXRay )
			{
				al.Remove( 466 );
				al.Remove( 551 );
				al.Remove( 552 );
				al.Remove( 553 );
				al.Remove( 555 );
				al.Remove( 363 );
				al.Remove( 364 );
				al.Remove( 365 );
				al.Remove( 366 );
			}
			else
			{
				al.Remove( 340 );
				al.Remove( 341 );
				al.Remove( 344 );
				al.Remove( 345 );
			}
			if( !Global.Setting.Clinic.UseDentalTFilm )
			{
				al.Remove( 331 );
				al.Remove( 332 );
				al.Remove( 333 );
			}
			if( Global.Setting.Clinic.AcuteResponse )
			{
				al.Remove( 3441 );
				al.Remove( 3442 );
				al.Remove( 3443 );
				al.Remove( 3444 );
				if( this._pd != null && this._pd.Karte != null )
				{
				    switch (this._pd.Karte.AcuteResponse)
				    {
                        case 1:
							al.Remove( 3517 ); // 急性対応
							al.Remove( 3518 );	// 急性対応２
				            break;
                        case 2:
							al.Remove( 3516 );	// 急性対応１
							al.Remove( 3518 );	// 急性対応２
				            break;
                        case 3:
							al.Remove( 3516 ); // 急性対応１
							al.Remove( 3517 ); // 急性対応
				            break;
				    }
				}
			}
			else
			{
				al.Remove( 3496 );
				al.Remove( 3497 );
				al.Remove( 3516 );	// 急性対応１
				al.Remove( 3517 ); // 急性対応
				al.Remove( 3518 );	// 急性対応２

	
				if( !Global.Setting.Clinic.Turbine )
				{
					al.Remove( 3441 );
					al.Remove( 3442 );
				}
				if( !Global.Setting.Clinic.Engine )
				{
					al.Remove( 3443 );
					al.Remove( 3444 );
				}
			}
			if( !Global.Setting.Clinic.Hygienist2 )
			{
				al.Remove( 104 );
			}

			if( !Global.Setting.Clinic.HouseCallHygienistAssist )
			{
				al.Remove( 3519 );	// 訪問勤務歯科衛生士
				al.Remove( 3520 );	// 訪問型 衛生士
			}
			else
			{
				if( this._pd != null && this._pd.Karte != null )
				{
					if( this._pd.Karte.AcuteResponse == 1 )
					{
						al.Remove( 3520 );	// 訪問型 衛生士
					}
					else if( this._pd.Karte.AcuteResponse > 1 )
					{
						al.Remove( 3519 );	// 訪問勤務歯科衛生士
					}
				}
			}

			if( !Global.Setting.Clinic.Labo )
			{
				al.Remove( 2671 );
			}

            if (Global.Setting.Clinic.DefaultHardResinTooth)
            {
                // 前歯と奥歯の差し替え
                SimpleConvertTreatmentList(al, 2690, 2696);
                SimpleConvertTreatmentList(al, 2691, 2697);
                SimpleConvertTreatmentList(al, 2692, 2698);
                SimpleConvertTreatmentList(al, 2693, 2699);
            }

			
			#endregion

			return FakeTreatmentListCommon( al , cd , su );
		}
		
		/// <summary>
		/// 選択可能な治療のみを絞り込む年齢や歯種などで、判断し、選択可能な治療のみ抽出し、配列に入れる
		/// </summary>
		private ArrayList RemoveViolateTreatment( ArrayList al , ToothCollection ts , int iAge , bool bOldMan , bool bIgnoreTeethMatch )
		{
			ArrayList alCore = new ArrayList();
			
			foreach( int i in al )
			{
				TreatmentItem ti = MasterBase.Master.Treatment.GetTreatmentItem( i );
				if( ti != null )
				{
					int iAgeFrom = ti.AgeFrom;
					int iAgeUnder = ti.AgeUnder;
					if( iAgeUnder <= iAgeFrom ) iAgeUnder = 200;
					if( iAge < 0 || ( iAgeFrom <= iAge && iAge <= iAgeUnder ) || ( iAgeFrom == 75 && bOldMan == true ) )
					{
						int iAssumption = ti.RangeFrom;
						int iAssumption2 = ti.RangeUnder;
						if( iAssumption2 == 0 ) iAssumption2 = 100;
						if( ( ti.NoTeeth && ts.Count == 0 ) || ( iAssumption <= ts.Count && ts.Count <= iAssumption2 ) )
						{
							if( bIgnoreTeethMatch || ti.IsMatchTeeth( ts ) )
							{
								alCore.Add( i );
							}
						}
					}
				}
			}
			return alCore;	
		}
		
		/// <summary>
		/// 治療リスト中の iOld を iNew に置き換える
		/// </summary>
		private void SimpleConvertTreatmentList( ArrayList al , int iOld , int iNew )
		{
			foreach( int i in al )
			{
				if( iOld == i )
				{
					al.Remove( i );
					if( !al.Contains( iNew ) )
					{
						al.Add( iNew );
					}
					break;
				}
			}
		}
		
		/// <summary>
		/// Activityの治療リスト中に存在している iOld を  int iNew に変更する
		/// </summary>
		private void ConvertTreatmentList( ArrayList al , ActivityCureDescription cd , int[] iOld , int iNew )
		{
			bool bFlag = true;
			foreach( int i2 in cd.Treatment )
			{
				for( int n = 0 ; n < iOld.Length ; n ++ )
				{
					if( iOld[n] == i2 )
					{
						al.Remove( i2 );
						if( !al.Contains( iNew ) )
						{
							al.Add( iNew );
						}
						bFlag = false;
					}
				}
			}
			if( bFlag )
			{
				al.Remove( iNew );
			}
		}

		private void ConvertTreatmentList( ArrayList al , ActivityCureDescription cd , int[] iOlds , int[] iNews )
		{
			bool bFlag = true;
			foreach( int i2 in cd.Treatment )
			{
				for( int n = 0 ; n < iOlds.Length ; n ++ )
				{
					if( iOlds[n] == i2 )
					{
						al.Remove( i2 );
						for( int m = 0 ; m < iNews.Length ; m ++ )
						{
							if( !al.Contains( iNews[m] ) )
							{
								al.Add( iNews[m] );
							}
						}
						bFlag = false;
					}
				}
			}
			if( bFlag )
			{
				for( int m = 0 ; m < iNews.Length ; m ++ )
				{
					al.Remove( iNews[m] );
				}
			}
		}
	}
}
