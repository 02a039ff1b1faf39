/*
 * Tests the tooth-picking controls and the karte notation. Clicks are simulated by calling the
 * protected OnMouseDown through reflection at points computed from each control's layout, and
 * selections are compared through a compact text dump. Private members are reached by reflection:
 * RenderRegion's notation builders, ToothRegion.Render, and the _karte and _master fields. The
 * static master is swapped for one test and restored in a finally block, so later tests see the
 * previous value.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

namespace GarreRen.AllaRa.Tests
{
	public class ToothTests
	{
		#region helpers
		/// <summary>
		/// Depth-first search through nested Controls collections that returns the first match in
		/// collection order, or null if none matches; the parent itself is never tested.
		/// </summary>
		static T Find<T>(Control parent) where T : Control
		{
			foreach (Control c in parent.Controls)
			{
				if (c is T)
					return (T)c;
				T t = Find<T>(c);
				if (t != null)
					return t;
			}
			return null;
		}

		/// <summary>
		/// The centre of tooth k (1-8 from the midline) in a ToothView laid out as its GetCells does.
		/// </summary>
		static Point CellCentre(ToothView tv, JawParts jp, int k)
		{
			Size sz = tv.ClientSize;
			int w = sz.Width - 8, h = sz.Height - 8;
			// The grid has 16 columns (eight per side) and two rows, after a 4-pixel margin and a
			// 4-pixel gap at the midlines; integer division drops remainders. For a 200x100 client
			// area, w=192 and h=92, so cx=11, cy=44, xMid=100 and yMid=50.
			int cx = (w - 4) / 16, cy = (h - 4) / 2;
			int xMid = 4 + w / 2, yMid = 4 + h / 2;
			bool bLeft = jp == JawParts.TopLeft || jp == JawParts.BottomLeft;
			bool bUpper = jp == JawParts.TopLeft || jp == JawParts.TopRight;
			// Left teeth count outward from xMid-2 and right teeth from xMid+2. With the numbers
			// above, TopLeft k=6 gives x=100-2-66+5=37 and y=50-2-22=26, while TopRight k=1 gives
			// x=107.
			int x = bLeft ? xMid - 2 - k * cx + cx / 2 : xMid + 2 + (k - 1) * cx + cx / 2;
			int y = bUpper ? yMid - 2 - cy / 2 : yMid + 2 + cy / 2;
			return new Point(x, y);
		}

		static void Click(Control c, Point pt, MouseButtons mb = MouseButtons.Left)
		{
			// Calling OnMouseDown directly needs no visible window or message loop; the event
			// carries one click and zero wheel delta.
			typeof(Control).GetMethod("OnMouseDown", BindingFlags.NonPublic | BindingFlags.Instance)
				.Invoke(c, new object[] { new MouseEventArgs(mb, 1, pt.X, pt.Y, 0) });
		}

		static void Click(ToothView tv, JawParts jp, int k, MouseButtons mb = MouseButtons.Left)
		{
			Click(tv, CellCentre(tv, jp, k), mb);
		}

		/// <summary>
		/// Arguments alternate JawParts and ToothTypes; an odd count makes a[i + 1] throw
		/// IndexOutOfRangeException.
		/// </summary>
		static ToothCollection Teeth(params object[] a)
		{
			ToothCollection tc = new ToothCollection();
			for (int i = 0; i < a.Length; i += 2)
				tc.Add(new ToothSite((JawParts)a[i], (ToothTypes)a[i + 1]));
			return tc;
		}

		static string Dump(ToothCollection tc)
		{
			string s = "";
			foreach (ToothSite ts in tc)
				s += ts.JawPart + ":" + (char)ts.ToothType + (ts.Condition == ToothCondition.Normal ? "" : "/" + ts.Condition) + " ";
			return s.Trim();
		}

		/// <summary>
		/// RenderRegion's notation strings (0 upper left, 1 upper centre, 2 upper right, 3 lower right,
		/// 4 lower centre, 5 lower left) and its shape, as the karte printing draws them.
		/// </summary>
		static string[] Notation(ToothCollection teeth, bool bSeries, out RegionShapes rs)
		{
			RenderRegion rr = new RenderRegion(SystemFonts.DefaultFont);
			rr.Series = bSeries;
			// Reflection writes the ref/out results of BuildTeethData back into this array, so
			// args[1] holds the strings and args[2] feeds CalcRegionShape.
			object[] args = { teeth, null, null };
			Assert.True((bool)typeof(RenderRegion).GetMethod("BuildTeethData", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(rr, args));
			rs = (RegionShapes)typeof(RenderRegion).GetMethod("CalcRegionShape", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(rr, new object[] { args[2] });
			return (string[])args[1];
		}

		static void SetMaster(Master m)
		{
			// The field is static, so a null target sets the value shared by every MasterBase
			// user.
			typeof(MasterBase).GetField("_master", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, m);
		}
		#endregion

		[Fact]
		public void ClicksInToothSelectorBuildItsTeethInPlace()
		{
			using (ToothSelector sel = new ToothSelector())
			{
				sel.CreateControl();
				ToothCollection tc = new ToothCollection();
				sel.Teeth = tc;
				int nChanged = 0;
				// The counter hooks the inner RegionSelector because the ToothSelector forwards
				// its Teeth to it.
				Find<RegionSelector>(sel).DataChangedEvent += (s, e) => nChanged++;
				ToothView tv = Find<ToothView>(sel);
				Click(tv, JawParts.TopLeft, 6);
				Click(tv, JawParts.TopRight, 1);
				Click(tv, JawParts.BottomLeft, 3);
				// A second click on TopRight 1 deselects it, so four clicks leave two teeth but
				// raise four change events. Assert.Same proves the caller's collection was edited
				// rather than replaced.
				Click(tv, JawParts.TopRight, 1);

				Assert.Equal("TopLeft:6 BottomLeft:3", Dump(sel.Teeth));
				Assert.Same(tc, sel.Teeth);
				Assert.Equal(4, nChanged);
			}
		}

		[Fact]
		public void PrimaryDisplayPicksLettersAndKeepsSelectedPermanentTeeth()
		{
			using (RegionSelector rs = new RegionSelector())
			{
				rs.CreateControl();
				rs.Teeth = Teeth(JawParts.BottomRight, ToothTypes.T2);
				rs.PrimaryTooth = true;
				ToothView tv = Find<ToothView>(rs);
				Click(tv, JawParts.TopLeft, 3);
				Click(tv, JawParts.TopLeft, 6);
				Click(tv, JawParts.BottomRight, 2);

				// After these clicks, cell 3 has given primary letter C, cell 6 has stayed
				// permanent tooth 6, and the BottomRight 2 set beforehand is gone.
				Assert.Equal("TopLeft:6 TopLeft:C", Dump(rs.Teeth));
			}
		}

		[Fact]
		public void BridgeRightClicksGiveAbutmentsAndHemisectionHalvesThatTheKartePrints()
		{
			using (ToothNumberForm tnf = new ToothNumberForm(true, false))
			{
				tnf.CreateControl();
				tnf.Teeth = new ToothCollection();
				ToothView tv = Find<ToothView>(tnf);
				Click(tv, JawParts.TopRight, 4, MouseButtons.Right);
				Click(tv, JawParts.TopRight, 5);
				// Repeated right-clicks step the condition of the same tooth; after three, tooth 6
				// is LeftPost.
				for (int i = 0; i < 3; i++)
					Click(tv, JawParts.TopRight, 6, MouseButtons.Right);

				Assert.Equal("TopRight:4/Post TopRight:5 TopRight:6/LeftPost", Dump(tnf.Teeth));
				RegionShapes rs;
				string[] str = Notation(tnf.Teeth, false, out rs);
				Assert.Equal(RegionShapes.TopRight, rs);
				// Index 2 is the upper-right slot; every tooth here is in that quadrant, so the
				// shape is TopRight.
				Assert.Equal("④５⑥６", str[2]);
			}
		}

		[Fact]
		public void RegionNotationAndShapeFollowTheQuadrants()
		{
			RegionShapes rs;
			ToothCollection tc = Teeth(JawParts.TopLeft, ToothTypes.T1, JawParts.TopLeft, ToothTypes.T2, JawParts.TopLeft, ToothTypes.T3, JawParts.TopLeft, ToothTypes.T5,
				JawParts.TopRight, ToothTypes.T1, JawParts.TopRight, ToothTypes.T2);
			string[] str = Notation(tc, true, out rs);
			Assert.Equal(RegionShapes.Top, rs);
			// Series mode collapses runs with ～: the run around the midline goes to the centre
			// slot, and the detached 5 stays in the left slot.
			Assert.Equal(new[] { "５", "３～２", "", "", "", "" }, str);

			str = Notation(Teeth(JawParts.BottomRight, ToothTypes.T4, JawParts.BottomRight, ToothTypes.T5, JawParts.BottomRight, ToothTypes.T6, JawParts.BottomRight, ToothTypes.T7), true, out rs);
			Assert.Equal(RegionShapes.BottomRight, rs);
			Assert.Equal("４～７", str[3]);

			str = Notation(Teeth(JawParts.TopLeft, ToothTypes.T7, JawParts.TopLeft, ToothTypes.T6, JawParts.BottomLeft, ToothTypes.TD), false, out rs);
			// Upper and lower left teeth give a Left shape, with each row in its own slot.
			Assert.Equal(RegionShapes.Left, rs);
			Assert.Equal("７６", str[0]);
			Assert.Equal("Ｄ", str[5]);

			Notation(Teeth(JawParts.TopRight, ToothTypes.T1, JawParts.BottomLeft, ToothTypes.T1), false, out rs);
			// Teeth in diagonally opposite quadrants need the All shape.
			Assert.Equal(RegionShapes.All, rs);
		}

		[Fact]
		public void ToothRegionDrawsTheSameShapeAsRenderRegion()
		{
			using (ToothRegion tr = new ToothRegion())
			using (Bitmap bmp = new Bitmap(400, 100))
			using (Graphics g = Graphics.FromImage(bmp))
			{
				RenderRegion rr = new RenderRegion(tr.Font);
				MethodInfo mi = typeof(ToothRegion).GetMethod("Render", BindingFlags.NonPublic | BindingFlags.Instance);
				foreach (ToothCollection tc in new[] {
					Teeth(JawParts.TopLeft, ToothTypes.T6),
					Teeth(JawParts.TopLeft, ToothTypes.T6, JawParts.TopRight, ToothTypes.T7),
					Teeth(JawParts.TopRight, ToothTypes.T3, JawParts.BottomRight, ToothTypes.T4) })
				{
					Size size = (Size)mi.Invoke(tr, new object[] { g, tc, new Rectangle(0, 0, 400, 100), false });
					SizeF sizeRender = rr.Render(g, tc, Brushes.Black, Pens.Black, new RectangleF(0, 0, 400, 100), KarteRenderType.Render);
					Assert.True(size.Width > 0, Dump(tc));
					// The float width is truncated to compare with Render's integer Size, and Dump
					// labels any failing case.
					Assert.Equal((int)sizeRender.Width, size.Width);
				}
			}
		}

		[Fact]
		public void MissingToothCannotBePickedWhereOnlyLivingTeethCount()
		{
			using (OrthodonticToothSelector ots = new OrthodonticToothSelector())
			{
				ots.CreateControl();
				RegionSelector rs = Find<RegionSelector>(ots);
				ToothCollection tc = new ToothCollection();
				ots.SetTeeth(tc);
				rs.SetMT(Teeth(JawParts.BottomLeft, ToothTypes.T6));
				ToothView tv = Find<ToothView>(ots);
				// With BottomLeft 6 marked missing, the default mode of OrthodonticToothSelector
				// ignores the click on it, and only 5 is taken.
				Click(tv, JawParts.BottomLeft, 6);
				Click(tv, JawParts.BottomLeft, 5);
				Assert.Equal("BottomLeft:5", Dump(tc));

				// The same tooth is free to pick when the selection mode does not forbid it.
				rs.ToothSelectionMode = ToothSelectionMode.None;
				Click(tv, JawParts.BottomLeft, 6);
				Assert.Equal("BottomLeft:6 BottomLeft:5", Dump(tc));
			}
		}

		[Fact]
		public void JawButtonGivesFullDentureAndKeepsTheOtherJaw()
		{
			using (RegionSelector rs = new RegionSelector())
			{
				rs.CreateControl();
				rs.Teeth = new ToothCollection();
				rs.ToothSelectionMode = ToothSelectionMode.MT;
				ToothView tv = Find<ToothView>(rs);
				Click(tv, JawParts.TopRight, 3);
				Click(tv, JawParts.BottomRight, 4);
				tv.SetUpperMT();

				// SetUpperMT fills the upper jaw: 14 teeth without the 8s, plus BottomRight 4,
				// gives 15. The earlier TopRight 3 is not counted twice.
				Assert.Equal(15, rs.Teeth.Count);
				Assert.Equal("BottomRight:4", Dump(rs.Teeth.Select(JawUnit.Lower, false)));
				ToothCollection status = ToothView.GetLayout(false);
				foreach (ToothSite ts in status)
					ts.IsMT = ts.ToothType == ToothTypes.T8;
				Assert.True(rs.Teeth.Select(JawUnit.Upper, false).IsFullDenture(status));
			}
		}

		[Fact]
		public void HookModeMarksOnlyTargetsAndGivesClaspTeeth()
		{
			using (RegionSelector rs = new RegionSelector())
			{
				rs.CreateControl();
				ToothCollection targets = Teeth(JawParts.TopRight, ToothTypes.T4, JawParts.TopRight, ToothTypes.T5);
				rs.SetData(ToothView.InputMode.Hook, targets, targets.Invert(), null, null);
				rs.AllowException = true;
				rs.SetMarkMode();
				int nChanged = 0;
				rs.DataChangedEvent += (s, e) => nChanged++;
				ToothView tv = Find<ToothView>(rs);
				Click(tv, JawParts.TopRight, 4);
				Click(tv, JawParts.TopRight, 5);
				// TopRight 6 is not a target, so clicking it marks nothing.
				Click(tv, JawParts.TopRight, 6);
				Assert.Equal("TopRight:4 TopRight:5", Dump(rs.GetMarkTeeth(true)));

				rs.SetHookTooth(DentureToothType.TwinWing);
				Assert.Empty(rs.GetMarkTeeth(true));
				ToothCollection hooks = rs.GetMarkTeeth(false);
				// SetHookTooth turns the marks into DentureTooth entries and clears the mark list,
				// and SplitHook returns the two teeth as one group.
				Assert.Equal(DentureToothType.TwinWing, ((DentureTooth)hooks[1]).DentureToothType);
				Assert.Single(hooks.SplitHook());
				Assert.Equal(3, nChanged);
				// SetData leaves the caller's target collection at two teeth.
				Assert.Equal(2, targets.Count);
			}
		}

		[Fact]
		public void ToothPictureEditsStatusAndTellsCureDatesOfTheClickedTooth()
		{
			Karte k = new Karte();
			k.New();
			DailyUnit du = new DailyUnit();
			du.CureDate = new DateTime(2024, 4, 12);
			CureUnit cu = new CureUnit();
			SiteUnit su = new SiteUnit();
			su.Teeth.Add(new ToothSite(JawParts.TopLeft, ToothTypes.T6));
			DiagnosisUnit di = new DiagnosisUnit(su, 1);
			di.ActivityName = "充填";
			di.TreatmentRow.Add(new TreatmentRow());
			cu.DiagnosisUnitList.Add(di);
			du.CureUnitList.Add(cu);
			k.Rows.Add(du);
			PatientData pd = new PatientData();
			typeof(PatientData).GetField("_karte", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(pd, k);

			using (ToothPicture tp = new ToothPicture())
			{
				tp.Size = new Size(492, 403);
				tp.SetPatientData(pd);
				tp.RefreshData(new DateRange(new DateTime(2024, 4, 1), new DateTime(2024, 4, 30)));
				tp.SetTeethStatus(k.TeethStatus);
				int nClicked = 0;
				tp.ClickEvent += (s, e) => nClicked++;
				// Upper-left tooth 6: 246-4-6*29+10=78, where (492-16)/16 truncates to 29, and
				// y=201-20=181; the second point at y=221 is the lower tooth 6.
				Point pt6 = new Point(492 / 2 - 4 - 6 * ((492 - 16) / 16) + 10, 403 / 2 - 20);
				Click(tp, pt6);
				// In the default mode, a click reports the cure date and activity name of
				// treatments on that tooth within the refreshed range.
				Assert.Equal(Util.DateStringFromObject(du.CureDate, "d") + " 充填", tp.GetCureDate());

				tp.EditType = ToothPictureEditType.Status;
				Click(tp, pt6);
				Assert.True(tp.GetTeeth().Find(JawParts.TopLeft, ToothTypes.T6).IsMT);
				// Status edits change the picture's own teeth, not the karte's TeethStatus.
				Assert.False(k.TeethStatus.Find(JawParts.TopLeft, ToothTypes.T6).IsMT);

				tp.EditType = ToothPictureEditType.Exception;
				Click(tp, pt6);
				// The upper click leaves ExceptionTeeth null, and only the lower click fills it;
				// three of the four clicks raise ClickEvent.
				Assert.Null(tp.ExceptionTeeth);
				Click(tp, new Point(pt6.X, 403 / 2 + 20));
				Assert.Equal("BottomLeft:6", Dump(tp.ExceptionTeeth));
				Assert.Equal(3, nClicked);
			}
		}

		[Fact]
		public void PModeOffersPeriodontalDiseasesAndStartsFromTheLastTreatedTeeth()
		{
			Master m = new Master();
			foreach (string s in new[] { "P", "G" })
			{
				DiseaseGroup dg = new DiseaseGroup();
				dg.Name = s;
				// Group P gets code 1001 and group G gets 2001, so the chosen DiseaseUnit shows
				// which group SetPMode used.
				dg.List.Add(s == "P" ? 1001 : 2001);
				m.DiseaseGroup.Add(dg);
			}
			Master old = MasterBase.Master;
			SetMaster(m);
			try
			{
				using (ToothSelector sel = new ToothSelector())
				{
					sel.CreateControl();
					ToothView tv = Find<ToothView>(sel);
					// Examination: every P tooth selected, no outline given; a child without a P disease.
					sel.Teeth = Teeth(JawParts.TopRight, ToothTypes.T1, JawParts.TopRight, ToothTypes.T2);
					sel.SetPMode(true, false, false, true);
					Assert.Equal(2001, sel.DiseaseUnit.CodeNumber);
					Assert.Equal(ToothSelectionMode.P, sel.GetToothSelectionMode());
					Click(tv, JawParts.TopRight, 2);
					Click(tv, JawParts.TopRight, 3);
					Click(tv, JawParts.TopRight, 2);
					// The three clicks end with the starting two teeth, and TopRight 3 is not
					// kept.
					Assert.Equal("TopRight:1 TopRight:2", Dump(sel.Teeth));

					// SRP: outline given, the last P teeth come first, less the exception teeth.
					sel.Clear();
					sel.Teeth = new ToothCollection();
					sel.Outline = Teeth(JawParts.BottomLeft, ToothTypes.T4, JawParts.BottomLeft, ToothTypes.T5, JawParts.BottomLeft, ToothTypes.T6);
					sel.SetPMode(true, false, true, false);
					sel.SetSpecialTeeth(Teeth(JawParts.BottomLeft, ToothTypes.T6), Teeth(JawParts.BottomLeft, ToothTypes.T5, JawParts.BottomLeft, ToothTypes.T6, JawParts.BottomLeft, ToothTypes.T7));
					Assert.Equal(1001, sel.DiseaseUnit.CodeNumber);
					// Of the last P teeth 5, 6 and 7, tooth 6 is an exception and 7 lies outside
					// the outline, leaving 5.
					Assert.Equal("BottomLeft:5", Dump(sel.Teeth));
				}
			}
			finally
			{
				// Restoring the master keeps this test's groups from leaking into other tests.
				SetMaster(old);
			}
		}
	}
}
