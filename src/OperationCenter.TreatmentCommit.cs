/*
 * Drives treatment entry for the operation center: it turns tooth selections into diagnosis units,
 * collects activity results for them and commits those results to the patient's chart.
 * ToothSelectorCommit takes a confirmed selection and does one of three things: it extends the
 * selected history unit, builds a periodontal result, or starts a new pending unit in _di.
 * ActivityClicked and SetActivity then collect an ActivityResult into _dsCur, and the commit
 * button passes it through DoDiagnosisCommit to the DiagnosisCommit handler. Shared state includes
 * _di, _bNew, _trsOption (set in SetActivity, consumed and cleared in DoDiagnosisCommit) and
 * _dsCur. Whether _dsCur is _dsn decides which panel set VisibleControl toggles. Periodontal
 * examinations also append a PerioChart that carries readings over from the previous chart.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Collections;

namespace GarreRen.AllaRa
{
	public partial class OperationCenter : UserControl
	{
		/// <summary>
		/// Updates the change-disease and auxiliary-disease toolbar buttons from the selected
		/// history unit, which is read through the list box's ArrayList data source by selected
		/// index.
		/// </summary>
		void EnableChangeDiseaseButton()
		{
			// The auxiliary button stays enabled only when nothing is selected or the selected
			// unit has no sites.
			bool boIsAuxiliaryDiseaseEnabled = true;

			if (_lbHistory.SelectedIndex >= 0)
			{
				DiagnosisUnit item = (DiagnosisUnit)((ArrayList)this._lbHistory.DataSource)[this._lbHistory.SelectedIndex];

				if (item.Sites.Count > 0)
				{
					SiteUnit site = item.Sites[item.Sites.Count - 1];

					if (site.DiseaseUnitList.Count > 0)
					{
						DiseaseUnit du = site.DiseaseUnitList[0];
						// Enabled when the change companion master contains the first disease of
						// the last site; if that site has no disease, the button keeps its
						// previous state.
						this._tsbChangeDisease.Enabled = MasterBase.Master.ChangeCompanion.Contain(du.CodeNumber);
					}

					// Sites.Count is above zero inside this branch, so a unit that already has
					// sites always disables the auxiliary button.
					boIsAuxiliaryDiseaseEnabled = (item.Sites.Count == 0);
				}
			}

			this._tsbAuxiliaryDisease.Enabled = boIsAuxiliaryDiseaseEnabled;
		}

		/// <summary>
		/// Uses the code of the last disease on the last site, or 0 when there is none, as the
		/// current value when the follow companion master fills the dropdown and wires its items to
		/// _tsddbFollow_Click.
		/// </summary>
		void SetFollowDisease(DiagnosisUnit di)
		{
			int iCodeNumber = 0;

			if (di.Sites.Count > 0)
			{
				SiteUnit site = di.Sites[di.Sites.Count - 1];

				if (site.DiseaseUnitList.Count > 0)
				{
					iCodeNumber = site.DiseaseUnitList[site.DiseaseUnitList.Count - 1].CodeNumber;
				}
			}

			MasterBase.Master.FollowCompanion.SetComboBox(_tsddbFollow, iCodeNumber, new EventHandler(_tsddbFollow_Click));
		}

		/// <summary>
		/// Collects the named activity for a diagnosis unit, attaching extra data where available:
		/// hook/bar teeth, or else any artificial object stored for the unit's CureID. It rewrites
		/// the treatment list for artificial sets, forces tooth surfaces for fill types, then loads
		/// the result into _dsCur and shows the treatment panel.
		/// </summary>
		void SetActivity(DiagnosisUnit di, string strActivity)
		{
			AdditionalType at = AdditionalType.None;

			if (_pd.Karte != null)
			{
				at = _pd.Karte.Profiles.GetAdditionalType(_dtp.Value);
			}

			ToothCollection tc = new ToothCollection();
			Activity ar = MasterBase.GetActivityMaster(_dtp.Value);

			object oData = null;
			// Cleared on every call so a denture choice from an earlier activity is not carried
			// into the next commit; the denture form is shown only while a freshly created unit is
			// pending.
			_trsOption = null;

			if (_bNew)
				_trsOption = GlobalMethod.ShowDentureForm(_dtp.Value, di, _pd.Karte, Font);

			// The hook/bar dialog applies only when the unit has a site, the activity asks for it,
			// and the first site's teeth are not a full denture against the chart's tooth status.
			if (di.Sites.Count > 0 && ar.ShowHookBarForm(strActivity)
				&& !di.Sites[0].Teeth.IsFullDenture(_pd.Karte.TeethStatus))
			{
				JawUnit ju = di.Sites[0].Teeth.GetJawUnit();

				tc = di.Sites[0].Teeth.GetHookTarget(ju, _pd.Karte.TeethStatus.Select(ju, true));

				// Teeth already on the pending unit's first site are dropped from the targets; if
				// none remain, no dialog is shown and oData stays null.
				if (_di != null)
				{
					foreach (ToothSite site in _di.Sites[0].Teeth)
					{
						tc.Remove(site);
					}
				}

				if (tc.Count > 0)
				{
					HookBarForm hbf = new HookBarForm(tc);

					if (DialogResult.OK == hbf.ShowDialog())
					{
						oData = new HookBarData() { Teeth = hbf.GetMarkTeeth(), AllowBar = hbf.Bar, Material = hbf.GetMaterial() };
					}
				}
			}

			// Without hook/bar data, any artificial object stored on the chart for this CureID is
			// passed to Collect instead.
			if (oData == null)
				oData = _pd.Karte.GetArtificialObject(di.CureID);

			ActivityResult r = ar.Collect(di, strActivity, _dtp.Value, false, false, at, true, oData);

			if (r != null)
			{
				// For an activity that sets an artificial set, the set's own pieces are refreshed
				// with the score and name for the current date and additional type. They are then
				// spliced into the collected list.
				if (oData != null && oData.GetType() == typeof(ArtificialSetData))
				{
					ActivityPack ap = ar.GetActivityPack(strActivity);

					if (ap != null && ap.SetArtificialSet)
					{
						ArrayList tcl = new ArrayList();
						ArrayList alIncludeSetContent = new ArrayList();
						ArtificialSetData asd = oData as ArtificialSetData;

						foreach (TreatmentPiece tp in asd.TreatmentList)
						{
							tp.Definition = ActivityDefinition.None;
							tp.Score = MasterBase.Master.Treatment.GetScore(_dtp.Value, tp.CodeNumber, at);
							tp.ItemName = MasterBase.Master.Treatment.GetName(_dtp.Value, tp.CodeNumber, MasterName.Karte);
							alIncludeSetContent.Add(tp);
						}

						// Pieces whose item has a zero unset score are kept; the first other piece
						// is replaced by all set pieces, and later ones are dropped. Example:
						// collected [A(0), B(>0), C(>0)] with set [S1, S2] gives [A, S1, S2].
						foreach (TreatmentPiece tp in r.TreatmentList)
						{
							TreatmentItem ti = MasterBase.Master.Treatment.GetTreatmentItem(tp.CodeNumber);

							if (ti != null && ti.GetUnsetScore(_dtp.Value) == 0)
							{
								tcl.Add(tp);
							}
							else if (alIncludeSetContent.Count > 0)
							{
								tcl.AddRange(alIncludeSetContent);
								alIncludeSetContent.Clear();
							}
						}

						r.TreatmentList.Clear();
						r.TreatmentList.AddRange(tcl);
					}
				}

				if (di.Sites.Count > 0)
				{
					ActivityPack ap = ar.GetActivityPack(strActivity);

					if (ap != null)
					{
						ToothSurface ts = ToothSurface.None;

						// CK and FCK fill types overwrite every tooth's surface list on the first
						// site with that single surface; other fill types leave surfaces
						// unchanged.
						switch (ap.FillType)
						{
							case ToothFillType.CK:
								ts = ToothSurface.CK;
								break;
							case ToothFillType.FCK:
								ts = ToothSurface.FCK;
								break;
						}

						if (ToothSurface.None != ts)
						{
							foreach (ToothSite sit2 in di.Sites[0].Teeth)
							{
								sit2.SurfaceList.Clear();
								sit2.SurfaceList.Add(ts);
							}
						}
					}
				}

				// The extra data is stored with the result, so the later commit sees the same
				// hook/bar or set object.
				_dsCur.SetActivityResult(r, oData);
				_dsCur.SetActivityOption(ActivityOptionManager.GetActivityOption(r.ActivityName));

				this.VisibleControl(ControlType.TreatmentGroup);
			}
		}

		/// <summary>
		/// Opens the treatment browser for the current date when a chart is loaded; checking or
		/// unchecking an item toggles that extra treatment on _dsCur.
		/// </summary>
		void btn_Click(object sender, EventArgs e)
		{
			if (_pd != null && _pd.Karte != null)
			{
				TreatmentViewForm f = new TreatmentViewForm(_dtp.Value, true, true);

				f.ItemChecked += new System.Windows.Forms.ItemCheckedEventHandler(this._ItemCheckedEvent);
				f.ShowDialog();
			}
		}

		void _ItemCheckedEvent(object sender, ItemCheckedEventArgs e)
		{
			// The item's Tag is expected to hold the TreatmentItem whose code is toggled.
			TreatmentItem ti = e.Item.Tag as TreatmentItem;

			_dsCur.SetExtTreatment(ti.CodeNumber, e.Item.Checked);
		}

		/// <summary>
		/// Shows one panel set for the normal data set (_dsn) and another for the periodontal one,
		/// chosen by which set _dsCur currently is.
		/// </summary>
		private void VisibleControl(ControlType ct)
		{
			if (_dsCur == this._dsn)
			{
				switch (ct)
				{
					case ControlType.ToothSelector:
						_gbTreatment.Visible = false;
						this._ts.Visible = true;
						_tsNormal.Visible = false;
						_gbHistory.Visible = false;
						break;
					case ControlType.TreatmentGroup:
						this._ts.Visible = false;
						_gbTreatment.Visible = true;
						_tsNormal.Visible = false;
						_gbHistory.Visible = true;
						break;
					default:
						_gbTreatment.Visible = false;
						_ts.Visible = false;
						_tsNormal.Visible = true;
						_gbHistory.Visible = true;
						break;
				}
			}
			else
			{
				switch (ct)
				{
					case ControlType.ToothSelector:
						_ptp.Visible = false;
						_gbPTreatment.Visible = false;
						// This only ever shows the periodontal selector when it is hidden; an
						// already visible one is left as is.
						if (!_pts.Visible)
						{
							_pts.Visible = _pts.Visible ? false : true;
						}
						break;
					case ControlType.TreatmentGroup:
						_pts.Visible = false;
						_gbPTreatment.Visible = true;
						_ptp.Visible = false;
						break;
					default:
						_gbPTreatment.Visible = false;
						_pts.Visible = false;
						_ptp.Visible = true;
						break;
				}
			}
		}

		/// <summary>
		/// Turns the confirmed tooth selection into a SiteUnit, taken from the periodontal selector
		/// when it is visible and otherwise from the normal one. The site then extends the selected
		/// history unit (companion mode), becomes a periodontal result, or starts a new pending
		/// unit. The selectors are reset and the panels refreshed afterwards.
		/// </summary>
		private void ToothSelectorCommit(object sender, EventArgs e)
		{
			bool pmode = _pts.Visible;
			// Companion mode applies only outside periodontal mode and when the normal selector
			// carries a companion item.
			bool comp = !_pts.Visible && _ts.CompanionItem != null;
			ControlType ct = ControlType.None;

			SiteUnit su = new SiteUnit();

			su.Teeth.AddRange(new ToothCollection(_pts.Visible ? _pts.Teeth : _ts.Teeth));

			// All teeth of one selection share a fresh group ID, and each copies its root data
			// from the chart's tooth status when that tooth is found there.
			int iGroupID = _pd.Karte.GetNewGroupID();

			foreach (ToothSite ts in su.Teeth)
			{
				ts.GroupID = iGroupID;

				ToothSite ts2 = _pd.Karte.TeethStatus.Find(ts);

				if (ts2 != null)
				{
					ts.Roots = ts2.Roots;
				}
			}

			DiseaseUnit du;

			if (_pts.Visible)
			{
				du = _pts.DiseaseUnit;
				su.Series = true;
			}
			else
			{
				du = _ts.DiseaseUnit;
				su.Appendix = _ts.RegionAppendix;
				su.Series = _ts.Series;
			}

			su.DiseaseUnitList.Add(du);

			// In MT selection mode, a selection spanning both jaws asks for confirmation;
			// answering No rejects the whole selection.
			if (_ts.GetToothSelectionMode() == ToothSelectionMode.MT 
				&& su.Teeth.HasLower() 
				&& su.Teeth.HasUpper()
				&& DialogResult.No == MessageBox.Show("義歯装置装着の場合は装置を正確に判定するために装置毎に入力します。義管などメンテナンスの場合は装置毎に入力する必要はありません。このまま継続しますか？",Global.ProductName,MessageBoxButtons.YesNo,MessageBoxIcon.Question))
			{
				ToothSelectorReject(sender,e);
				return;
			}

			// Cleared before branching, so only the plain new-unit path below leaves _bNew set for
			// SetActivity's denture form.
			_bNew = false;

			Activity activity = MasterBase.GetActivityMaster(_dtp.Value);

			if (comp)
			{
				if (0 <= this._lbHistory.SelectedIndex)
				{
					DiagnosisUnit di = (DiagnosisUnit)((ArrayList)this._lbHistory.DataSource)[_lbHistory.SelectedIndex];

					// The site is appended to the selected unit and its activity name cleared,
					// then the unit is written back to the list source so the candidate list can
					// be rebuilt for the new disease set.
					di.Sites.Add(su);
					di.ActivityName = "";
					((ArrayList)this._lbHistory.DataSource)[_lbHistory.SelectedIndex] = di;
					this._as.SetActivityCandidate(di, activity.CollectActivityCandidate(su.DiseaseUnitList,
						_cbShowAll.Checked, _comHouseCall.SelectedIndex > 0), _cbShowAll.Checked);
					this._lbHistory.Refresh();
					SetFollowDisease(di);
				}

				this.EnableChangeDiseaseButton();
			}
			else if (pmode)
			{
				// With no tooth chosen there is nothing to chart: an empty site committed here would
				// be the one the next periodontal activity of the day lands on, its teeth lost.
				if (0 == su.Teeth.Count)
				{
					ToothSelectorReject(sender, e);
					return;
				}
				// The day's existing periodontal unit is reused, with its rows and sites replaced
				// by this site and its date set to the picker date; a new unit is created only if
				// none exists.
				_di = _pd.Karte.GetPActivityDiagnosisUnit(_dtp.Value);

				if (_di == null)
				{
					_di = new DiagnosisUnit(su, _pd.Karte.GenerateCureID());
				}
				else
				{
					_di.TreatmentRow.Clear();
					_di.Sites.Clear();
					_di.Sites.Add(su);
					_di.CureDate = _dtp.Value;
				}

				ActivityResult ar = null;
				AdditionalType ad = AdditionalType.None;
				bool boCommitNow = false;

				if (_pd.Karte != null)
				{
					ad = _pd.Karte.Profiles.GetAdditionalType(_dtp.Value);
				}

				// Examinations wrap the periodontal pack for the assumption; other periodontal
				// assumptions go through GetPActivity, and any other assumption leaves ar null.
				if (_aa == ActivityAssumption.PExamine || _aa == ActivityAssumption.SPTExamine)
				{
					ActivityPack ap = new ActivityPack(activity.GetPActivity(_aa));

					ar = activity.Collect(_di, ap, _dtp.Value, false, false, ad, true, null);
				}
				else if (activity.IsPActivity(_aa))
				{
					// Value 5 selects the named regeneration pack with 0 as extra data; other
					// values pass _iPSurgicalOperation - 1, so 3 becomes 2.
					if (5 == this._iPSurgicalOperation)
					{
						// フラップ後診療
						ar = activity.Collect(_di, activity.GetActivityPack("PActivity-PRegeneration"), _dtp.Value, false, false, ad, true, 0);
						boCommitNow = true;
					}
					else
					{
						ar = activity.Collect(_di, activity.GetPActivity(_aa), _dtp.Value, false, false, ad, true, _iPSurgicalOperation - 1);
					}
				}

				if (ar != null)
				{
					// A result with treatments is shown for review; an empty one is committed
					// straight away through DoDiagnosisCommit.
					if (ar.TreatmentList.Count > 0)
					{
						// The surgical index is kept on the result only for the non-regeneration
						// path with a positive value; otherwise the extra data is null.
						if (_iPSurgicalOperation > 0 && !boCommitNow)
						{
							_dsCur.SetActivityResult(ar, _iPSurgicalOperation - 1);
						}
						else
						{
							_dsCur.SetActivityResult(ar, null);
						}

						ct = ControlType.TreatmentGroup;
						_dsCur.SetActivityOption(ActivityOptionManager.GetActivityOption(ar.ActivityName));
					}
					else
						DoDiagnosisCommit(ar);
				}
				else
				{
					// With no collectable activity, the pending unit is dropped and the view
					// refreshed.
					_di = null;
					RefreshData();
				}
			}
			else
			{
				// Plain selection: the new unit becomes pending with the selector's invalid teeth,
				// and _bNew makes the next SetActivity show the denture form.
				_di = new DiagnosisUnit(su, _pd.Karte.GenerateCureID());
				_di.InvalidTeeth = this._ts.InvalidTeeth;
				_bNew = true;
				RefreshDataCore();
			}

			// ct stays None unless the periodontal path produced treatments, in which case the
			// treatment group is shown.
			ResetToothPictureEditMode();
			_ts.ResetPMode();
			RefreshBasicItems(ct);
		}

		/// <summary>
		/// Drops the pending unit, leaves periodontal selector mode, re-enables the date picker and
		/// returns the panels to their default layout.
		/// </summary>
		private void ToothSelectorReject(object sender, EventArgs e)
		{
			_di = null;
			_ts.ResetPMode();
			ResetToothPictureEditMode();
			RefreshBasicItems(ControlType.None);
		}

		/// <summary>
		/// Bills the selected unit's artificial set as an unset charge. Its treatment rows are
		/// replaced with one row per set piece plus a closing comment row, and the unit is inserted
		/// as a daily unit for the picker date. On success, the stored artificial data is removed.
		/// </summary>
		private void UnsetChargeClicked(object sender, EventArgs e)
		{
			if (this._lbHistory.SelectedIndex >= 0)
			{
				DiagnosisUnit di = (DiagnosisUnit)((ArrayList)this._lbHistory.DataSource)[this._lbHistory.SelectedIndex];

				if (di != null && di.Sites.Count > 0)
				{
					ArtificialSetData asd = this._as.ArtificialSetData;

					di.Completed = true;
					di.TreatmentRow.Clear();

					// Scores and names are taken at the unset date the chart derives from the set
					// date, not at the picker date.
					DateTime dt = _pd.Karte.GetUnsetDate(asd.SetDate);

					foreach (TreatmentPiece tp in asd.TreatmentList)
					{
						TreatmentUnit tu = new TreatmentUnit();
						TreatmentRow row = new TreatmentRow();

						// Each piece's code is first passed through FakeRealUnsetCodeNumber;
						// multiples are copied unchanged.
						tu.CodeNumber = FakeRealUnsetCodeNumber(tp.CodeNumber);
						tu.Score = MasterBase.Master.Treatment.GetUnsetScore(dt, tu.CodeNumber);
						tu.Multiple = tp.Multiple;
						tu.Text = MasterBase.Master.Treatment.GetName(dt, tu.CodeNumber, MasterName.Karte);

						row.TreatmentUnitList.Add(tu);
						di.TreatmentRow.Add(row);
					}

					if (di.TreatmentRow.Count > 0)
					{
						TreatmentUnit tu = new TreatmentUnit();
						TreatmentRow row = new TreatmentRow();

						// The closing row uses fixed code 4236 with multiple 1 and no score; it is
						// added only when at least one piece produced a row.
						tu.CodeNumber = 4236;
						tu.Multiple = 1;
						tu.Text = MasterBase.Master.Treatment.GetName(dt, tu.CodeNumber, MasterName.Karte);

						row.TreatmentUnitList.Add(tu);
						di.TreatmentRow.Add(row);

						// The comment form is seeded with the set date plus a fixed suffix.
						string str = Util.DateStringFromObject(asd.SetDate, "D") + " セット予定";
						_sp.ShowCommentForm(row, "未来院請求のコメント登録", KarteTextType.Comment, str, 0,
							null, true, false, di.Sites, null);
					}

					CureUnit cu = new CureUnit();
					DailyUnit daily = new DailyUnit();

					cu.DiagnosisUnitList.Add(di);
					daily.CureDate = this._dtp.Value.Date;
					daily.IsUnsetCharge = true;
					daily.CureUnitList.Add(cu);

					// The artificial object and _as data are cleared only if the insert succeeds;
					// on failure the unit keeps its new rows and Completed flag.
					if (_sp.InsertDailyUnit(daily, false))
					{
						this._pd.Karte.RemoveArtificialObject(di.CureID);
						this._as.ArtificialSetData = null;

						RefreshData();
					}
				}
			}
		}

		/// <summary>
		/// Maps five fixed codes to their counterparts, for example 1454 to 1455 and 1462 to 1466;
		/// any other code is returned unchanged.
		/// </summary>
		int FakeRealUnsetCodeNumber(int iCodeNumber)
		{
			int iRet = iCodeNumber;

			switch (iCodeNumber)
			{
				case 1454: iRet = 1455;
					break;
				case 1458: iRet = 1463;
					break;
				case 1459: iRet = 1464;
					break;
				case 1460: iRet = 1465;
					break;
				case 1462: iRet = 1466;
					break;
				default:
					break;
			}

			return iRet;
		}

		/// <summary>
		/// Runs SetActivity only with a selected history unit that has sites and a non-empty
		/// activity name.
		/// </summary>
		private void ActivityClicked(object sender, EventArgs e)
		{
			if (this._lbHistory.SelectedIndex >= 0)
			{
				if ("" != _as.ActivityName)
				{
					DiagnosisUnit di = (DiagnosisUnit)((ArrayList)this._lbHistory.DataSource)[this._lbHistory.SelectedIndex];

					if (di != null && di.Sites.Count > 0)
					{
						SetActivity(di, this._as.ActivityName);
					}
				}
			}
		}

		/// <summary>
		/// Prepares the normal tooth selector for a new entry. It clears the selection and pending
		/// unit, marks missing teeth, and under age 6 switches to primary teeth, outlining them if
		/// the chart has any. It then clears _dsCur and shows the selector.
		/// </summary>
		private void NewTooth()
		{
			_ts.Clear();
			_di = null;

			ToothCollection missingTeeth = _pd.Karte.TeethStatus.GetMT();
			// The date picker stays locked until ResetToothPictureEditMode runs on commit or
			// reject.
			this._dtp.Enabled = false;
			this._ts.Teeth = new ToothCollection();
			this._ts.SetSpecialTeeth(null, null, missingTeeth);
			this._ts.SetPatientData(_pd);

			if (_pd.Karte != null)
			{
				this._ts.PrimaryTooth = false;

				if (_pd.Karte.Profiles.GetAge(_dtp.Value) < 6)
				{
					this._ts.PrimaryTooth = true;

					ToothCollection tc = _pd.Karte.GetPTeeth();

					if (tc.HasPrimaryTooth())
					{
						this._ts.Outline = tc;
					}
				}
			}

			RejectTreatment();
			VisibleControl(ControlType.ToothSelector);
		}

		private void ResetToothPictureEditMode()
		{
			this._dtp.Enabled = true;
		}

		/// <summary>
		/// Discards the pending unit and reloads the view.
		/// </summary>
		private void _btnReject_Click(object sender, EventArgs e)
		{
			_di = null;
			RefreshData();
		}

		private void RejectTreatment()
		{
			_dsCur.ClearData();
		}

		/// <summary>
		/// Commits the reviewed result. For packs that make or set an artificial set, it then
		/// handles the set data of the unit just committed on today's date.
		/// </summary>
		private void _btnCommit_Click(object sender, EventArgs e)
		{
			ActivityResult ar = _dsCur.GetActivityResult();
			DiagnosisUnit di = null;

			if (ar != null)
			{
				// The row index is saved so it can be restored if the set form is cancelled and
				// the new unit deleted.
				Int32 iRowIndex = _sp.GetRowIndex();

				di = DoDiagnosisCommit(ar);

				if (di != null)
				{
					_bNew = false;

					Activity ar2 = MasterBase.GetActivityMaster(_dtp.Value);
					ActivityPack ap = ar2.GetActivityPack(ar.ActivityName);

					if (ap != null)
					{
						if (ap.MakeArtificialSet || ap.SetArtificialSet)
						{
							DiagnosisUnit di2 = _sp.GetCurrentDiagnosisUnit(_dtp.Value);

							if (di2 != null)
							{
								if (ap.MakeArtificialSet)
								{
									ArtificialSetForm af = new ArtificialSetForm(di2, this._pd.Karte.Profiles.GetAdditionalType(_dtp.Value), _dtp.Value);
									object oData = this._pd.Karte.GetArtificialObject(di2.CureID);

									// Hook/bar data stored for the unit is handed to the set form
									// as extra data; other stored types are not.
									if (oData != null && oData.GetType() == typeof(HookBarData))
									{
										af.ExtraData = oData;
									}

									DialogResult dr = af.ShowDialog();

									// On OK the stored object is replaced by the set data and the
									// CureID leaves the removal list; returning here skips the
									// SetArtificialSet step below.
									if (DialogResult.OK == dr)
									{
										ar = af.GetActivityResult();
										this._pd.Karte.RemoveArtificialObject(di2.CureID);

										if (ar != null)
										{
											if (this._pd.Karte.ArtificialSetList == null)
											{
												this._pd.Karte.ArtificialSetList = new ArrayList();
											}

											this._pd.Karte.ArtificialSetList.Add(new ArtificialObject(di2.CureID, new ArtificialSetData(af.SetDate, af.UnsetChargeDate, ar)));
											this._pd.Karte.RemovelArtificialSetList.Remove(di2.CureID);

											RefreshDataCore();
										}

										return;
									}
									else
									{
										// Cancelling the set form deletes the diagnosis unit just
										// committed and restores the list position.
										this._pd.Karte.DeleteDiagnosisUnit(di);
										_sp.SetRowIndex(iRowIndex);
										RefreshDataCore();
									}
								}

								// Marks the unit's CureID in the chart's removal list.
								if (ap.SetArtificialSet)
								{
									this._pd.Karte.RemovelArtificialSetList.Add(di2.CureID);
								}
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// Fills a new periodontal chart from the previous one. It first copies readings per tooth
		/// and clears done flags. It then, when precisions differ, remaps pocket depths (EPP) and
		/// bleeding/pus (BOP) between Simple, FourPoint and SixPoint layouts, where the index used
		/// depends on lower or upper jaw.
		/// </summary>
		void InheritExamineTeeth(PerioChart pcPrev, PerioChart pcNew)
		{
			if (pcPrev != null)
			{
				foreach (PerioSite ps in pcNew.Teeth)
				{
					// Exception sites get no copied readings, though the remapping loop below
					// still processes them.
					if (ps.IsException)
						continue;

					PerioSite ps2 = (PerioSite)pcPrev.Teeth.Find(ps);

					if (ps2 != null)
					{
						// Element-wise copies assume the previous site's arrays are at least as
						// long as the new site's.
						ps.Shaking = ps2.Shaking;
						ps.PlaquePart = ps2.PlaquePart;
						ps.IsTFix = ps2.IsTFix;
						for (int i = 0; i < ps.EPPs.Length; i++)
							ps.EPPs[i] = ps2.EPPs[i];
						for (int i = 0; i < ps.BOPs.Length; i++)
							ps.BOPs[i] = ps2.BOPs[i];
						for (int i = 0; i < ps.Pus.Length; i++)
							ps.Pus[i] = ps2.Pus[i];
						// Treatment progress starts fresh on the new chart even though readings
						// are carried over.
						ps.Scaling.Done = false;
						ps.SRP.Done = false;
						ps.PCur.Done = false;
						ps.Surgery.Done = false;
					}
				}

				foreach (PerioSite ps in pcNew.Teeth)
				{
					// Snapshot of the copied readings, so the arrays can be cleared and refilled
					// from the old layout without reading overwritten values.
					PerioSite ps2 = new PerioSite(ps);

					if(pcPrev.EPPPrecision != pcNew.EPPPrecision)
					{
						for (int i = 0; i < ps.EPPs.Length; i++)
							ps.EPPs[i] = EPPScores.None;

						// Simple to SixPoint puts the single depth at index 2 on the lower jaw and
						// 3 on the upper.
						if( pcPrev.EPPPrecision == PerioChartPrecisions.Simple && pcNew.EPPPrecision == PerioChartPrecisions.SixPoint)
						{
							ps.EPPs[(ps.JawPart == JawParts.BottomLeft || ps.JawPart == JawParts.BottomRight) ? 2 : 3] = ps2.EPPs[0];
						}

						if( pcNew.EPPPrecision == PerioChartPrecisions.Simple)
						{
							// Converting to Simple keeps the deepest reading: snapshot values 2, 4
							// and 3 give 4. Starting at -1 means an empty array yields -1.
							int max = -1;
							for (int i = 0; i < ps.EPPs.Length; i++)
								max = Math.Max(max, (int)ps2.EPPs[i]);
							ps.EPPs[0] = (EPPScores)max;
						}
					}

					// Changed BOP precision clears bleeding and pus, then marks PlusMinus and true
					// at mapped positions; the original bleeding score itself is not kept.
					if(pcPrev.BOPPrecision != pcNew.BOPPrecision)
					{
						for (int i = 0; i < ps.BOPs.Length; i++)
							ps.BOPs[i] = BOPScores.None;
						for (int i = 0; i < ps.Pus.Length; i++)
							ps.Pus[i] = false;

						if( pcPrev.BOPPrecision == PerioChartPrecisions.Simple && pcNew.BOPPrecision == PerioChartPrecisions.FourPoint)
						{
							if (ps2.BOPs[0] != BOPScores.None)
							{
								ps.BOPs[(ps.JawPart == JawParts.BottomLeft || ps.JawPart == JawParts.BottomRight) ? 2 : 0] = BOPScores.PlusMinus;
							}
							if (ps2.Pus[0])
							{
								ps.Pus[(ps.JawPart == JawParts.BottomLeft || ps.JawPart == JawParts.BottomRight) ? 2 : 0] = true;
							}

						}

						if( pcPrev.BOPPrecision == PerioChartPrecisions.Simple && pcNew.BOPPrecision == PerioChartPrecisions.SixPoint)
						{
							if (ps2.BOPs[0] != BOPScores.None)
							{
								ps.BOPs[(ps.JawPart == JawParts.BottomLeft || ps.JawPart == JawParts.BottomRight) ? 2 : 3] = BOPScores.PlusMinus;
							}
							if (ps2.Pus[0])
							{
								ps.Pus[(ps.JawPart == JawParts.BottomLeft || ps.JawPart == JawParts.BottomRight) ? 2 : 3] = true;
							}
						}

						// FourPoint to SixPoint on the lower jaw maps 0, 1, 2 and 3 to 3, 1, 2 and
						// 5; on the upper jaw they map to 3, 0, 2 and 4. The SixPoint to FourPoint
						// block below is the inverse of these maps.
						if( pcPrev.BOPPrecision == PerioChartPrecisions.FourPoint && pcNew.BOPPrecision == PerioChartPrecisions.SixPoint)
						{
							if (ps.JawPart == JawParts.BottomLeft || ps.JawPart == JawParts.BottomRight)
							{
								if (ps2.BOPs[0] != BOPScores.None)
								{
									ps.BOPs[3] = BOPScores.PlusMinus;
								}
								if (ps2.BOPs[1] != BOPScores.None)
								{
									ps.BOPs[1] = BOPScores.PlusMinus;
								}
								if (ps2.BOPs[2] != BOPScores.None)
								{
									ps.BOPs[2] = BOPScores.PlusMinus;
								}
								if (ps2.BOPs[3] != BOPScores.None)
								{
									ps.BOPs[5] = BOPScores.PlusMinus;
								}
								if (ps2.Pus[0])
								{
									ps.Pus[3] = true;
								}
								if (ps2.Pus[1])
								{
									ps.Pus[1] = true;
								}
								if (ps2.Pus[2])
								{
									ps.Pus[2] = true;
								}
								if (ps2.Pus[3])
								{
									ps.Pus[5] = true;
								}
							}
							else
							{
								if (ps2.BOPs[0] != BOPScores.None)
								{
									ps.BOPs[3] = BOPScores.PlusMinus;
								}
								if (ps2.BOPs[1] != BOPScores.None)
								{
									ps.BOPs[0] = BOPScores.PlusMinus;
								}
								if (ps2.BOPs[2] != BOPScores.None)
								{
									ps.BOPs[2] = BOPScores.PlusMinus;
								}
								if (ps2.BOPs[3] != BOPScores.None)
								{
									ps.BOPs[4] = BOPScores.PlusMinus;
								}
								if (ps2.Pus[0])
								{
									ps.Pus[3] = true;
								}
								if (ps2.Pus[1])
								{
									ps.Pus[0] = true;
								}
								if (ps2.Pus[2])
								{
									ps.Pus[2] = true;
								}
								if (ps2.Pus[3])
								{
									ps.Pus[4] = true;
								}
							}
						}

						if( pcPrev.BOPPrecision == PerioChartPrecisions.SixPoint && pcNew.BOPPrecision == PerioChartPrecisions.FourPoint)
						{
							if (ps.JawPart == JawParts.BottomLeft || ps.JawPart == JawParts.BottomRight)
							{
								if (ps2.BOPs[3] != BOPScores.None)
								{
									ps.BOPs[0] = BOPScores.PlusMinus;
								}
								if (ps2.BOPs[1] != BOPScores.None)
								{
									ps.BOPs[1] = BOPScores.PlusMinus;
								}
								if (ps2.BOPs[2] != BOPScores.None)
								{
									ps.BOPs[2] = BOPScores.PlusMinus;
								}
								if (ps2.BOPs[5] != BOPScores.None)
								{
									ps.BOPs[3] = BOPScores.PlusMinus;
								}
								if (ps2.Pus[3])
								{
									ps.Pus[0] = true;
								}
								if (ps2.Pus[1])
								{
									ps.Pus[1] = true;
								}
								if (ps2.Pus[2])
								{
									ps.Pus[2] = true;
								}
								if (ps2.Pus[5])
								{
									ps.Pus[3] = true;
								}
							}
							else
							{
								if (ps2.BOPs[3] != BOPScores.None)
								{
									ps.BOPs[0] = BOPScores.PlusMinus;
								}
								if (ps2.BOPs[0] != BOPScores.None)
								{
									ps.BOPs[1] = BOPScores.PlusMinus;
								}
								if (ps2.BOPs[2] != BOPScores.None)
								{
									ps.BOPs[2] = BOPScores.PlusMinus;
								}
								if (ps2.BOPs[4] != BOPScores.None)
								{
									ps.BOPs[3] = BOPScores.PlusMinus;
								}
								if (ps2.Pus[3])
								{
									ps.Pus[0] = true;
								}
								if (ps2.Pus[0])
								{
									ps.Pus[1] = true;
								}
								if (ps2.Pus[2])
								{
									ps.Pus[2] = true;
								}
								if (ps2.Pus[4])
								{
									ps.Pus[3] = true;
								}
							}
						}
						// Converting to Simple marks bleeding or pus at index 0 if any point in
						// the snapshot had it.
						if( pcNew.BOPPrecision == PerioChartPrecisions.Simple)
						{
							for (int i = 0; i < ps.BOPs.Length; i++)
							{
								if (ps2.BOPs[i] != BOPScores.None)
								{
									ps.BOPs[0] = BOPScores.PlusMinus;
									break;
								}
							}

							for (int i = 0; i < ps.Pus.Length; i++)
							{
								if (ps2.Pus[i])
								{
									ps.Pus[0] = true;
									break;
								}
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// Commits a result through the DiagnosisCommit handler and returns the unit it produces,
		/// or null when no handler is attached. Examination results first append a new PerioChart
		/// to the chart.
		/// </summary>
		DiagnosisUnit DoDiagnosisCommit(ActivityResult ar)
		{
			DiagnosisUnit di = null;

			if (DiagnosisCommit != null)
			{
				Activity ai = MasterBase.GetActivityMaster(_dtp.Value);
				ActivityPack ap = ai.GetActivityPack(ar.ActivityName);

				if (ap != null)
				{
					if (ap.Assumption == ActivityAssumption.PExamine || ap.Assumption == ActivityAssumption.SPTExamine)
					{
						if (ar.Diagnosis.Sites.Count > 0)
						{
							// The chart covers the first site's teeth and is Complete when any
							// treatment code is a complex or repeat complex examination.
							PerioChart pc = new PerioChart(ar.CureDate, ar.Diagnosis.Sites[0].Teeth);
							PerioChartTypes pct = PerioChartTypes.Simple;

							foreach (TreatmentPiece tp in ar.TreatmentList)
							{
								if (GlobalMethod.IsComplexExamine(tp.CodeNumber)
									|| GlobalMethod.IsReComplexExamine(tp.CodeNumber))
								{
									pct = PerioChartTypes.Complete;
									break;
								}
							}

							pc.PerioChartType = pct;

							{
								PerioChart pcPrev = null;

								if (_pd.Karte.PerioCharts.Count > 0)
								{
									pcPrev = _pd.Karte.PerioCharts[_pd.Karte.PerioCharts.Count - 1];
								}

								// A Complete chart keeps the previous Complete chart's BOP
								// precision; otherwise it uses the global BOP4 setting, FourPoint
								// when true and SixPoint when false.
								if (pc.PerioChartType == PerioChartTypes.Complete)
								{
									PerioChartPrecisions prec;

									if (pcPrev != null && pcPrev.PerioChartType == PerioChartTypes.Complete)
									{
										prec = pcPrev.BOPPrecision;
									}
									else
									{
										prec = Global.Setting.BOP4 ? PerioChartPrecisions.FourPoint : PerioChartPrecisions.SixPoint;
									}

									pc.BOPPrecision = prec;
									pc.EPPPrecision = prec;
								}
								else
								{
									pc.BOPPrecision = PerioChartPrecisions.Simple;
									pc.EPPPrecision = PerioChartPrecisions.Simple;
								}

								// The previous chart is read before the new one is added, so
								// inheritance never reads the chart being built.
								InheritExamineTeeth(pcPrev, pc);

								_pd.Karte.PerioCharts.Add(pc);
							}
						}
					}
				}

				_di = null;
				// Special medicine is flagged by the pack's assumption or by the marker text in
				// its name.
				ar.PSpecialMedicine = (ap != null && (ap.Assumption == ActivityAssumption.PSpecailMedicine
					|| ap.ActivityName.IndexOf("特定薬剤") >= 0));
				// Fee behavior starts as Ask. A first-time non-examination periodontal activity,
				// an empty periodontal state with PStage above 1, dental management at the date,
				// or orthodontics with existing rows each force Normal.
				FeeBehavior fb = FeeBehavior.Ask;

				if (_ps.FirstTime && ap != null && ai.IsPActivity(ap.Assumption))
				{
					if (ap.Assumption == ActivityAssumption.PExamine || ap.Assumption == ActivityAssumption.SPTExamine)
					{
						fb = FeeBehavior.Ask;
					}
					else
					{
						fb = FeeBehavior.Normal;
					}
				}

				if (this._ps.IsEmpty && this._pd.Karte.PStage > 1)
				{
					fb = FeeBehavior.Normal;
				}

				if (_pd.Karte.InDentalManagement(_dtp.Value))
				{
					fb = FeeBehavior.Normal;
				}

				if (Global.Setting.Orthodontic && _pd.Karte.IsOrthodontics && _pd.Karte.Rows.Count > 0)
				{
					fb = FeeBehavior.Normal;
				}

				// The denture option is handed over once and cleared, so it cannot leak into a
				// later commit.
				di = DiagnosisCommit(ar, ap != null ? ap.Assumption : ActivityAssumption.None, fb, _trsOption, _ts.InvalidTeeth);
				_trsOption = null;

				RefreshData();
				_sp.Focus();
			}

			return di;
		}

		/// <summary>
		/// Reruns the history selection handler so the candidate list follows the show-all filter.
		/// </summary>
		private void _cbShowAll_CheckedChanged(object sender, EventArgs e)
		{
			this._lbHistory_SelectedIndexChanged(sender, e);
		}

		public DateTime GetCurrentDate()
		{
			return _dtp.Value;
		}
	}
}
