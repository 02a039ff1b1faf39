/*
 * Holds medicine master records and the forms built on them: a base record with code, price, unit
 * and dates, a subclass that adds dosage counts and a point score, and two subclasses that add a
 * description or a pioneer flag. Price and validity checks look the code number up again in the
 * shared master through MasterBase.Master.MedicineMaster, so they read the master entry's prices
 * rather than this instance's Price. Copy constructors chain from the most derived type down, and
 * each layer copies only its own fields. A small struct records a move from one code number to
 * another on a date.
 */
using System;

namespace GarreRen.AllaRa
{
	[Serializable]
	public class UnifiedMedicineRecord
	{
		public String Text = "";
		public int CodeNumber;
		public float Price;
		public MedicineClassify Classify;
		public String Unit = "";
		public float OldPrice;
		public DateTime ChangeDate = new System.DateTime();
		public DateTime AbolishDate = new System.DateTime();
		public DateTime FromDate = new System.DateTime();
		public Object Tag;

		public UnifiedMedicineRecord()
		{
		}

		public UnifiedMedicineRecord(UnifiedMedicineRecord source)
		{
			Copy(source);
		}

		/// <summary>
		/// Tag is an object field, so assigning it copies the reference and both records then share
		/// the same tagged object.
		/// </summary>
		public void Copy(UnifiedMedicineRecord source)
		{
			CodeNumber		= source.CodeNumber;
			Text			= source.Text;
			Price			= source.Price;
			Classify		= source.Classify;
			Unit			= source.Unit;
			OldPrice		= source.OldPrice;
			ChangeDate		= source.ChangeDate;
			AbolishDate		= source.AbolishDate;
			Tag				= source.Tag;
		}

		public bool IsCommoneName
		{
			get
			{
                return CodeNumber == 0;
			}
		}

        /// <summary>
        /// The price comes from the master entry for this code on the target date. A default
        /// DateTime, which has zero ticks, skips both date checks and returns the current Price. A
        /// target before ChangeDate gets OldPrice. A target after AbolishDate gets 0, and so does a
        /// code the master does not return.
        /// </summary>
        public float GetPrice(DateTime dtTarget)
        {
            UnifiedMedicineRecord umr = MasterBase.Master.MedicineMaster.GetUnifiedMedicine(this.CodeNumber, dtTarget);
            if(umr != null)
            {
                if (dtTarget.Ticks > 0)
                {
                    // Date drops the time of day, so any time on the abolish day still compares as
                    // not greater than a midnight AbolishDate and is still priced.
                    if (dtTarget.Date > umr.AbolishDate)
                        return 0;
                    if(dtTarget.Date < umr.ChangeDate)
                        return umr.OldPrice;
                }

			    return umr.Price;
            }

            return 0;
        }

        /// <summary>
        /// This uses the same lookup and zero-tick rule as GetPrice. An unknown code or a target
        /// after AbolishDate is invalid. When this instance has a FromDate, the target must fall on
        /// or after the master entry's FromDate; in every other case the record is valid.
        /// </summary>
        public bool IsValid(DateTime dtTarget)
        {
            UnifiedMedicineRecord umr = MasterBase.Master.MedicineMaster.GetUnifiedMedicine(this.CodeNumber, dtTarget);
            if (umr != null)
            {
                if (dtTarget.Ticks > 0)
                {
                    if (dtTarget.Date > umr.AbolishDate)
                    {
                        return false;
                    }

                    if (this.FromDate.Ticks > 0)
                    {
                        return dtTarget.Date >= umr.FromDate;
                    }
                }

                return true;
            }

            return false;
        }

		public override string ToString()
		{
			// Text and price are joined with no separator, so Text "A" and Price 12.5 give "A12.5"
			// under a culture that uses a dot.
			return Text + Price.ToString();
		}
	}

	[Serializable]
	public class MedicineRecordBase : UnifiedMedicineRecord
	{
		private bool _bRejectGeneric = false;
		/// <summary>
		/// Value defaults to 1, so GetScore multiplies the price by one unless a caller sets it.
		/// </summary>
		private float _value = 1.0f;
		private int _multiple = 1;
		public String Comment = "";
		public float BaseScore = 0;
		public float BaseQuantity = 0;

        public int Rising = 0;
        public int Breakfast = 0;
        public int Lunch = 0;
        public int Dinner = 0;
        public int Bed = 0;

		public MedicineRecordBase()
		{
		}

		public MedicineRecordBase(UnifiedMedicineRecord source)
            : base(source)
		{
		}

		public MedicineRecordBase(MedicineRecordBase source)
            : base(source)
		{
			// The base constructor has already copied the shared fields, so only this layer's
			// fields are set here.
			Value			= source.Value;
			Multiple		= source.Multiple;
			Comment			= source.Comment;
			BaseScore		= source.BaseScore;
			BaseQuantity	= source.BaseQuantity;
			RejectGeneric	= source.RejectGeneric;

            Rising = source.Rising;
            Breakfast = source.Breakfast;
            Lunch = source.Lunch;
            Dinner = source.Dinner;
            Bed = source.Bed;

        }

		/// <summary>
		/// A MedicineRecord argument binds to this overload because it is the more specific match.
		/// It copies the same fields as the MedicineRecordBase overload.
		/// </summary>
		public MedicineRecordBase(MedicineRecord source)
            : base(source)
		{
			Value			= source.Value;
			Multiple		= source.Multiple;
			Comment			= source.Comment;
			BaseScore		= source.BaseScore;
			BaseQuantity	= source.BaseQuantity;
			RejectGeneric	= source.RejectGeneric;

            Rising = source.Rising;
            Breakfast = source.Breakfast;
            Lunch = source.Lunch;
            Dinner = source.Dinner;
            Bed = source.Bed;
		}

		public bool RejectGeneric
		{
			get
			{
				return _bRejectGeneric;
			}
			set
			{
				_bRejectGeneric = value;
			}
		}

		public float Value 
		{
			set
			{
				_value = value;
			}
			get
			{
				return _value;
			}
		}

		public int Multiple
		{
			set
			{
				_multiple = value;
			}
			get
			{
				return _multiple;
			}
		}

		public bool Equal(MedicineRecordBase mrb)
		{
			// Records count as equal only when code, Value and Price all match exactly; Multiple,
			// Comment and the dates are ignored.
			return CodeNumber == mrb.CodeNumber && Value == mrb.Value && Price == mrb.Price;
		}

		public bool Equal(int iCodeNumber)
		{
			return (CodeNumber == iCodeNumber);
		}

        /// <summary>
        /// The score is the date-specific price times Value, turned into points. Most classes
        /// subtract 15, divide by 10, add 1 and round up: price 20 with Value 2 gives (40-15)/10+1
        /// = 3.5, which rounds to 4. Any total of 15 or less scores 1. Special and Perio subtract
        /// 40 and add nothing, so a total of 40 or less scores 0. OA and unlisted classes score 0.
        /// </summary>
        public int GetScore(DateTime dt)
        {
            int iScore = 0;

            switch (this.Classify)
            {
                case MedicineClassify.Internal:
                    iScore = (int)Math.Ceiling((Math.Max(0, this.GetPrice(dt) * Value - 15) / 10) + 1);
                    break;

                case MedicineClassify.Once:
                    iScore = (int)Math.Ceiling((Math.Max(0, this.GetPrice(dt) * Value - 15) / 10) + 1);
                    break;

                case MedicineClassify.External:
                    iScore = (int)Math.Ceiling((Math.Max(0, this.GetPrice(dt) * Value - 15) / 10) + 1);
                    break;

                case MedicineClassify.Special:
                case MedicineClassify.Perio:
                    iScore = (int)Math.Ceiling((Math.Max(0, this.GetPrice(dt) * Value - 40) / 10));
                    break;

                case MedicineClassify.Injection:
                    iScore = (int)Math.Ceiling((Math.Max(0, this.GetPrice(dt) * Value - 15) / 10) + 1);
                    break;

                case MedicineClassify.OAct:
                    // BaseScore is added before the 40 deduction. BaseScore 30 with price 25 and
                    // Value 1 gives (55-40)/10 = 1.5, which rounds to 2.
                    iScore = (int)Math.Ceiling((Math.Max(0, BaseScore + this.GetPrice(dt) * Value - 40) / 10));
                    break;

                case MedicineClassify.DentalOnly:
                    iScore = (int)Math.Ceiling(Math.Max(0, this.GetPrice(dt) * Value - 15) / 10 + 1);
                    break;

                case MedicineClassify.OA:
                    iScore = 0;
                    break;

                default:
                    iScore = 0;
                    break;
            }

            return iScore;
        }
	}

	[Serializable]
	public class MedicineRecord : MedicineRecordBase
	{
		/// <summary>
		/// A freshly built record starts with an empty description, so Description is non-null
		/// until someone replaces it.
		/// </summary>
		private MedicineDescription _md = new MedicineDescription();

		public MedicineRecord()
		{
		}

		public MedicineRecord(UnifiedMedicineRecord source)
            : base(source)
		{
		}

		public MedicineRecord(MedicineRecord source)
            : base(source)
		{
			// This goes through MedicineDescription's copy constructor, which clones the image, so
			// changes to the copy's description do not reach the source.
			_md = new MedicineDescription(source.Description);
		}

		public MedicineDescription Description
		{
			get
			{
				return _md;
			}
			set
			{
				_md = value;
			}
		}
	}

	// for prescription
	[Serializable]
	public class PrescriptionRecord : MedicineRecordBase
	{
		public bool IsPioneer = false;

		public PrescriptionRecord()
		{
		}

		public PrescriptionRecord(UnifiedMedicineRecord source) :
			base(source)
		{
		}

		/// <summary>
		/// base(source) binds to the MedicineRecordBase copy constructor, so Value, Multiple and
		/// the dosage counts also carry over.
		/// </summary>
		public PrescriptionRecord(PrescriptionRecord source) :
			base(source)
		{
			IsPioneer = source.IsPioneer;
		}
	}

	[Serializable]
	public struct MedicineDiffData
	{
		private int _iFromCodeNumber;
		private int _iToCodeNumber;
		private DateTime _dtMove;

		public int FromCodeNumber
		{
			get
			{
				return _iFromCodeNumber;
			}
			set
			{
				_iFromCodeNumber = value;
			}
		}

		public int ToCodeNumber
		{
			get
			{
				return _iToCodeNumber;
			}
			set
			{
				_iToCodeNumber = value;
			}
		}

		public DateTime MoveDate
		{
			get
			{
				return _dtMove;
			}
			set
			{
				_dtMove = value;
			}
		}

		/// <summary>
		/// The struct describes a move from one code number to another that takes effect on
		/// MoveDate.
		/// </summary>
		public MedicineDiffData(
			int iFromCodeNumber,
			int iToCodeNumber,
			DateTime dtMove
			)
		{
			_iFromCodeNumber = iFromCodeNumber;
			_iToCodeNumber = iToCodeNumber;
			_dtMove = dtMove;
		}
	}
}
