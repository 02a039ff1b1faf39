/*
 * One periodontal chart: its date, its type, and one PerioSite per tooth whose per-point arrays
 * must match the chart's precision. The data constructor copies only jaw part and tooth type, so
 * each site starts with one-point arrays. Setting BOPPrecision or EPPPrecision resizes every
 * site's arrays to the point count from GetPoints.
 */
using System;

namespace GarreRen.AllaRa
{
	/// <summary>
	/// 歯周検査表（一回分）
	/// </summary>
	[Serializable]
	public class PerioChart
	{
		#region メンバ
		private DateTime _dt;
		private PerioChartTypes _pct = PerioChartTypes.None;
		private PerioChartPrecisions _pcpBOP = PerioChartPrecisions.Simple;
		private PerioChartPrecisions _pcpEPP = PerioChartPrecisions.Simple;
		private ToothCollection _teeth = new ToothCollection();
		#endregion

		#region コンストラクタ
		public PerioChart()
		{
		}

		/// <summary>
		/// 歯ごとに PerioSite を作る
		/// </summary>
		public PerioChart(DateTime dt, ToothCollection teeth)
		{
			this._dt = dt;
			foreach (ToothSite ts in teeth)
				this._teeth.Add(new PerioSite(ts.JawPart, ts.ToothType));
		}
		#endregion

		#region プロパティ
		/// <summary>
		/// 検査日
		/// </summary>
		public DateTime Date
		{
			get { return this._dt; }
			set { this._dt = value; }
		}

		/// <summary>
		/// 検査の種類
		/// </summary>
		public PerioChartTypes PerioChartType
		{
			get { return this._pct; }
			set { this._pct = value; }
		}

		/// <summary>
		/// 出血・排膿の測定点数。各歯の配列の大きさを合わせる
		/// </summary>
		public PerioChartPrecisions BOPPrecision
		{
			get { return this._pcpBOP; }
			set
			{
				this._pcpBOP = value;
				// Arrays already of the right length keep their values; others are replaced with
				// fresh ones, and the old scores are lost. For example, Simple to SixPoint gives n
				// = 6, so each BOPs and Pus becomes six new entries.
				int n = GetPoints(value);
				foreach (PerioSite ps in this._teeth)
				{
					if (ps.BOPs.Length != n)
						ps.BOPs = new BOPScores[n];
					if (ps.Pus.Length != n)
						ps.Pus = new bool[n];
				}
			}
		}

		/// <summary>
		/// ポケット深さの測定点数。各歯の配列の大きさを合わせる
		/// </summary>
		public PerioChartPrecisions EPPPrecision
		{
			get { return this._pcpEPP; }
			set
			{
				this._pcpEPP = value;
				int n = GetPoints(value);
				foreach (PerioSite ps in this._teeth)
					if (ps.EPPs.Length != n)
						ps.EPPs = PerioSite.NewEPPs(n);
			}
		}

		/// <summary>
		/// 歯（PerioSite）
		/// </summary>
		public ToothCollection Teeth
		{
			get { return this._teeth; }
		}
		#endregion

		/// <summary>
		/// 測定点の数（1, 4, 6）
		/// </summary>
		private static int GetPoints(PerioChartPrecisions pcp)
		{
			switch (pcp)
			{
				case PerioChartPrecisions.FourPoint:
					return 4;
				case PerioChartPrecisions.SixPoint:
					return 6;
			}
			// Simple, and any value not listed above, gives one point.
			return 1;
		}
	}
}
