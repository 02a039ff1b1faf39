/*
 * Serializable laughing gas settings: cylinder, oxygen and gas prices, density, flow per minute,
 * duration and a maker code. They come with copy constructors and field-by-field equality.
 * LaughingGas adds an oxygen inhalation flag, and PrintLaughingGas adds a print multiple.
 */
using System;

namespace GarreRen.AllaRa
{
	/// <summary>
	/// 笑気データ
	/// </summary>
	[Serializable]
	public class LaughingGasTable
	{
		public string OxygenCylinder = "小型ボンベ";		//ボンベの大きさ
		public float OxygenPrice = 1;							//酸素代
		public float Density = 25;							//濃度
		public float LiterPerMinute = 10;					//毎分何リットル
		public float NitrogenPrice = 4.1f;						//笑気代
		public float Duration = 30;							//何分使ったか
		/// <summary>
		/// GetGasMaker falls back to this same value when the field is 0.
		/// </summary>
		public int GasMaker = 661110006;

		public LaughingGasTable()
		{

		}
		/// <summary>
		/// A null source leaves every field at its default.
		/// </summary>
		public LaughingGasTable(LaughingGasTable source)
		{
			if (source != null)
			{
				OxygenCylinder = source.OxygenCylinder;
				OxygenPrice = source.OxygenPrice;
				Density = source.Density;
				LiterPerMinute = source.LiterPerMinute;
				NitrogenPrice = source.NitrogenPrice;
				Duration = source.Duration;
				GasMaker = source.GasMaker;
			}
		}
		/// <summary>
		/// Floats are compared exactly, and source must not be null.
		/// </summary>
		public bool Equal(LaughingGasTable source)
		{
			return (OxygenCylinder == source.OxygenCylinder &&
				OxygenPrice == source.OxygenPrice && Density == source.Density &&
				LiterPerMinute == source.LiterPerMinute && NitrogenPrice == source.NitrogenPrice && Duration == source.Duration
				&& GasMaker == source.GasMaker);
		}
		/// <summary>
		/// 0は8aのコードをセット
		/// </summary>
		/// <returns></returns>
		public int GetGasMaker()
		{
			if (GasMaker == 0)
			{
				return 661110006;
			}
			return GasMaker;
		}
	}

	/// <summary>
	/// 笑気データ　保険適用内容関係
	/// </summary>
	[Serializable]
	public class LaughingGas : LaughingGasTable
	{
		/// <summary>
		/// 酸素吸入の有無
		/// </summary>
		public bool OxygenInhalation;	//酸素吸入の有無

		public LaughingGas()
		{

		}
		public LaughingGas(LaughingGasTable source)
			: base(source)
		{

		}
		/// <summary>
		/// The base copy accepts null, but this line reads source directly, so source must be
		/// non-null.
		/// </summary>
		public LaughingGas(LaughingGas source)
			: base(source)
		{
			OxygenInhalation = source.OxygenInhalation;
		}
		/// <summary>
		/// This is an overload, not an override. It is chosen only when the argument's static type
		/// is LaughingGas.
		/// </summary>
		public bool Equal(LaughingGas lg)
		{
			return (base.Equal(lg) && OxygenInhalation == lg.OxygenInhalation);
		}

	}

	/// <summary>
	/// プリント用クラス
	/// </summary>
	public class PrintLaughingGas : LaughingGas
	{
		public int Multiple
		{
			get
			{
				return _iMultiple;
			}
			set
			{
				_iMultiple = value;
			}
		}
		/// <summary>
		/// Starts at 1 for each new print object.
		/// </summary>
		private int _iMultiple = 1;
		public PrintLaughingGas(LaughingGas lg)
			: base(lg)
		{

		}
	}
}
