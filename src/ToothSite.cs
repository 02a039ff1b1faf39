/*
 * Describes one tooth position: the jaw quadrant and tooth type as public fields, plus condition,
 * surfaces, root count, grouping flags and attached user data. Its properties derive from the
 * quadrant and type an absolute position, list indexes, a shape and a default root count, and map
 * permanent types to primary ones and back. ToCsv encodes quadrant, type and condition as a digit
 * string. The class is serializable, and ToothRegion's ToothSet extends it with display data.
 */
using System;
namespace GarreRen.AllaRa
{
[Serializable]public class ToothSite
{
    #region Private Fields

    private object _objExtra;
    private ToothCondition _tc;
    private ToothSurfaceCollection _tss = new ToothSurfaceCollection();
    private int _cRoots;

    #endregion
    #region Public Fields

    public ToothTypes ToothType;
    public JawParts JawPart = JawParts.None;
    public bool IsMT;
    public bool IsExt;
    public int GroupID;

    #endregion
    #region Public Properties

    /// <summary>
    /// Extra user data
    /// </summary>
    public object ExtraData
    {
        set { _objExtra = value; }
        get { return _objExtra; }
    }
    /// <summary>
    /// Return true if this tooth has different tooth stretch
    /// </summary>
    public bool IsPost
    {
        // Every condition other than Normal and Hemisection counts as a post.
        get{ return (ToothCondition.Normal != _tc && ToothCondition.Hemisection != _tc); }
    }
    /// <summary>
    /// Tooth condition
    /// </summary>
    public ToothCondition Condition
    {
        get { return _tc; }
        set { _tc = value; }
    }
    public ToothSurfaceCollection SurfaceList
    {
        get { return _tss; }
    }
    /// <summary>
    /// True if is a upper jaw
    /// </summary>
    public bool IsUpper
    {
        // False for JawParts.None, as is IsLeft.
        get{ return JawParts.TopLeft == JawPart || JawPart == JawParts.TopRight; }
    }
    /// <summary>
    /// Returns true if is T6, T7
    /// </summary>
    public bool IsHemisectionTarget
    {
        // Only T6 and T7 qualify.
        get{ return ToothTypes.T6 == ToothType || ToothType == ToothTypes.T7; }
    }
    /// <summary>
    /// True if is a left site
    /// </summary>
    public bool IsLeft
    {
        get{ return JawParts.TopLeft == JawPart || JawPart == JawParts.BottomLeft; }
    }
    /// <summary>
    /// Tooth Roots
    /// </summary>
    public int Roots
    {
        get
        {
            // Zero means unset: the default is computed and cached on first read, so assigning 0
            // brings back the default on the next read.
            if(_cRoots == 0)
                _cRoots = this.GetDefaultRoots();
            return _cRoots;
        }
        set { _cRoots = value; } 
    }
    /// <summary>
    /// Upper teeth: T4 and T5 have two roots, T6 to T8, TD and TE three, the rest one. Any site not
    /// in the upper jaw, including JawParts.None, uses the lower table, where T4 and T5 have one
    /// root. Types outside both lists, such as None, give 1.
    /// </summary>
    public int GetDefaultRoots()
    {
        int nTooth = 1;
        if(this.IsUpper)
        {
            switch(this.ToothType)
            {
                case ToothTypes.T1:
                case ToothTypes.T2:
                case ToothTypes.T3:
                case ToothTypes.TA:
                case ToothTypes.TB:
                case ToothTypes.TC:
                    nTooth = 1;
                    break;
                case ToothTypes.T4:
                case ToothTypes.T5:
                    nTooth = 2;
                    break;
                case ToothTypes.T6:
                case ToothTypes.T7:
                case ToothTypes.T8:
                case ToothTypes.TD:
                case ToothTypes.TE:
                    nTooth = 3;
                    break;
            }
        }
        else
        {
            switch(this.ToothType)
            {
                case ToothTypes.T1:
                case ToothTypes.T2:
                case ToothTypes.T3:
                case ToothTypes.T4:
                case ToothTypes.T5:
                case ToothTypes.TA:
                case ToothTypes.TB:
                case ToothTypes.TC:
                    nTooth = 1;
                    break;
                case ToothTypes.T6:
                case ToothTypes.T7:
                case ToothTypes.T8:
                case ToothTypes.TD:
                case ToothTypes.TE:
                    nTooth = 3;
                    break;
            }
        }
        return nTooth;
    }
    /// <summary>
    /// Index( 0 ~ 31)
    /// </summary>
    public int Index
    {
        get{ return GetIndex(this.JawPart, this.ToothType); }
    }
    /// <summary>
    /// Numbers 32 positions across the upper jaw and then the lower one: as the type goes from T1
    /// to T8, upper left counts down from 7 to 0, upper right runs 8 to 15, lower left 23 down to
    /// 16 and lower right 24 to 31. Example: TopLeft T8 gives 0, TopRight T1 gives 8, BottomLeft T3
    /// gives 21. Primary types share the slots of T1 to T5, and an unknown type or quadrant gives
    /// -1.
    /// </summary>
    public static int GetIndex(JawParts jp, ToothTypes tt)
    {
        int index = 0;
        switch(tt)
        {
            case ToothTypes.T1:
            case ToothTypes.TA:
                index = 0;
                break;
            case ToothTypes.T2:
            case ToothTypes.TB:
                index = 1;
                break;
            case ToothTypes.T3:
            case ToothTypes.TC:
                index = 2;
                break;
            case ToothTypes.T4:
            case ToothTypes.TD:
                index = 3;
                break;
            case ToothTypes.T5:
            case ToothTypes.TE:
                index = 4;
                break;
            case ToothTypes.T6:	// 六歲齒
                index = 5;
                break;
            case ToothTypes.T7:
                index = 6;
                break;
            case ToothTypes.T8:
                index = 7;
                break;
            default:
                return -1;
        }
        switch(jp)	//will depend on Upper or Lower and which part
        {
            case JawParts.TopLeft:
                index = 7 - index;
                break;
            case JawParts.TopRight:
                index += 8;
                break;
            case JawParts.BottomLeft:
                index = 23 - index;
                break;
            case JawParts.BottomRight:
                index = 24 + index;
                break;
            default:
                return -1;
        }
        return index;
    }

    /// <summary>
    /// Index of saved list
    /// </summary>
    public int JawPartIndex
    {
        // Upper right comes first at 0, then upper left 1, lower left 2 and lower right 3;
        // anything else gives -1.
        get
        {
            switch(this.JawPart)
            {
                case JawParts.None:
                    return -1;
                case JawParts.TopLeft:
                    return 1;
                case JawParts.TopRight:
                    return 0;
                case JawParts.BottomLeft:
                    return 2;
                case JawParts.BottomRight:
                    return 3;
            }
            return -1;
        } 
    }

    /// <summary>
    /// Index of saved list
    /// </summary>
    public int ToothTypeIndex
    {
        // Permanent T1 to T8 take 0 to 7 and primary TA to TE 8 to 12, unlike GetIndex, where
        // primary types share the permanent slots.
        get
        {
            switch(this.ToothType)
            {
                case ToothTypes.None:
                    return -1;
                case ToothTypes.T1:
                    return 0;
                case ToothTypes.T2:
                    return 1;
                case ToothTypes.T3:
                    return 2;
                case ToothTypes.T4:
                    return 3;
                case ToothTypes.T5:
                    return 4;
                case ToothTypes.T6:
                    return 5;
                case ToothTypes.T7:
                    return 6;
                case ToothTypes.T8:
                    return 7;
                case ToothTypes.TA:
                    return 8;
                case ToothTypes.TB:
                    return 9;
                case ToothTypes.TC:
                    return 10;
                case ToothTypes.TD:
                    return 11;
                case ToothTypes.TE:
                    return 12;
            }
            return -1;
        } 
    }
    /// <summary>
    /// Get shape of the tooth
    /// </summary>
    public ToothShapes ToothShape
    {
        // T1 to T3 and TA to TC have four parts, every other listed type five; None gives
        // ToothShapes.None.
        get
        {
            switch(this.ToothType)
            {
                case ToothTypes.T1:
                case ToothTypes.T2:
                case ToothTypes.T3:
                case ToothTypes.TA:
                case ToothTypes.TB:
                case ToothTypes.TC:
                    return ToothShapes.FourParts;
                case ToothTypes.T4:
                case ToothTypes.T5:
                case ToothTypes.T6:
                case ToothTypes.T7:
                case ToothTypes.T8:
                case ToothTypes.TD:
                case ToothTypes.TE:
                    return ToothShapes.FiveParts;
            }
            return ToothShapes.None;
        }
    }
    /// <summary>
    /// True if is a primary tooth
    /// </summary>
    public bool IsPrimaryTooth
    {
        // Relies on TA to TE being consecutive enum values with no other type between them.
        get { return ToothTypes.TA <= ToothType && ToothType <= ToothTypes.TE;}
    }
    #endregion
    #region Constructor

    /// <summary>
    /// New instance
    /// </summary>
    public ToothSite()
    {
    }
    public ToothSite(JawParts jp, ToothTypes tt)
    {
        this.JawPart = jp;
        this.ToothType = tt;
    }
    /// <summary>
    /// Copy constructor
    /// </summary>
    /// <param name="source">Specifies a ToothSite object where the data source come from</param>
    public ToothSite(ToothSite source)
    {
        // ExtraData is not copied.
        JawPart = source.JawPart;
        ToothType = source.ToothType;
        this.SurfaceList.Add(source.SurfaceList);
        IsMT = source.IsMT;
        IsExt = source.IsExt;
        _tc = source.Condition;
        GroupID = source.GroupID;
        // Reading source.Roots caches the source's default root count if it was unset, so the copy
        // gets the explicit or default count.
        _cRoots = source.Roots;
    }

    #endregion
    #region Public Methods

    /// <summary>
    /// Maps a permanent type T1 to T5 to the primary type at the same offset from TA, and back;
    /// this needs both ranges to be consecutive and in the same order. Example: T3 is two past T1,
    /// so it maps to TC. T6 to T8 and None give None.
    /// </summary>
    public ToothTypes GetEvenToothType()
    {
        if((ToothTypes.T1 <= this.ToothType && this.ToothType <= ToothTypes.T5))
            return (ToothTypes)((int)ToothTypes.TA + ((int)this.ToothType - (int)ToothTypes.T1));
        if((ToothTypes.TA <= this.ToothType && this.ToothType <= ToothTypes.TE))
            return (ToothTypes)((int)ToothTypes.T1 + ((int)this.ToothType - (int)ToothTypes.TA));
        return ToothTypes.None;
    }
    /// <summary>
    /// Convert the tooth data to csv string
    /// </summary>
    /// <returns>Csv string</returns>
    public string ToCsv()
    {
        // The base code is 1000 plus ten times (jaw part value + 1), plus a type offset taken from
        // the raw enum value that differs for primary and permanent teeth; a jaw part value of 2,
        // for example, gives 1030 before the type offset.
        int nType = 1000 + (((int)this.JawPart + 1) * 10);
        if(this.IsPrimaryTooth)//primary teeth
            nType += (int)this.ToothType - 0x18;
        else
            nType += (int)this.ToothType - 0x30;

        string csv = nType.ToString();
        string tempCsv;
        // After the base code B come a condition suffix and a final '0': Post gives B30 and Normal
        // or any unlisted condition B00, while the split conditions repeat the code, e.g. BothPost
        // gives B30B30, LeftGap B80B30, RightGap B30B80, LeftPost B30B00, RightPost B00B30 and
        // Hemisection B00B00.
        switch(this._tc)
        {
            case ToothCondition.Post:
                csv += '3';
                break;
            case ToothCondition.Hemisection:
                const char ch = '0';
                csv += ch;
                // '0' + csv joins the character and the string, so the code so far is appended
                // after a '0'.
                csv += '0' + csv;
                break;
            case ToothCondition.LeftGap:
                tempCsv = csv;
                csv += '8';
                csv += '0';
                csv += tempCsv;
                csv += '3';
                break;
            case ToothCondition.RightGap:
                tempCsv = csv;
                csv += '3';
                csv += '0';
                csv += tempCsv;
                csv += '8';
                break;
            case ToothCondition.LeftPost:
                tempCsv = csv;
                csv += '3';
                csv += '0';
                csv += tempCsv;
                csv += '0';
                break;
            case ToothCondition.RightPost:
                tempCsv = csv;
                csv += '0';
                csv += '0';
                csv += tempCsv;
                csv += '3';
                break;
            case ToothCondition.BothPost:
                tempCsv = csv;
                csv += '3';
                csv += '0';
                csv += tempCsv;
                csv += '3';
                break;
            default:
                csv += '0';
                break;
        }
        csv += '0';
        return csv;
    }

    public override string ToString()
    {
        return "";
    }

    #endregion
}
}
