/*
 * CheckItem holds a list of integer treatment codes and a Tag, and its two subclasses add their
 * own data and redefine IsEmpty. The copy constructors copy list entries into the new object's own
 * lists. DiseaseCheckItem tests disease units by parsing each companion item's Source into codes
 * and comparing them with each unit's CodeNumber.
 */
using System.Collections.Generic;
using System.Xml.Serialization;
using System.Xml.Schema;

namespace GarreRen.AllaRa
{
  public class CheckItem
  {
    public CheckItem()
    {
    }

    /// <summary>
    /// The entries go into this object's own list, so later changes to either list leave the other
    /// alone, while Tag refers to the same object as the source.
    /// </summary>
    public CheckItem(CheckItem source)
    {
      _iTreatments.AddRange(source.TreatmentList);
      Tag = source.Tag;
    }

    public List<int> TreatmentList
    {
      get { return _iTreatments; }
      set { _iTreatments = value; }
    }

    public object Tag { get; set; }

    public virtual bool IsEmpty
    {
      get { return _iTreatments == null || _iTreatments.Count == 0; }
    }

    private List<int> _iTreatments = new List<int>();
  }

  public class MultipleCheckItem : CheckItem
  {
    public MultipleCheckItem()
    {
    }

    public MultipleCheckItem(MultipleCheckItem source)
      : base(source)
    {
      this.MultipleCheckType = source.MultipleCheckType;
      this.Value = source.Value;
    }

    public MultipleCheckType MultipleCheckType { get; set; }
    public int Value { get; set; }

    public override bool IsEmpty
    {
      get
      {
        // For example, Days with Value 0 is not empty, but any other type with Value 0 is.
        return this.MultipleCheckType == MultipleCheckType.None
          || ((this.MultipleCheckType != MultipleCheckType.Days) && this.Value == 0);
      }
    }
  }

  public class DiseaseCheckItem : CheckItem
  {
    private List<CompanionItem> _cis = new List<CompanionItem>();

    public DiseaseCheckItem()
    {
    }

    public DiseaseCheckItem(DiseaseCheckItem source)
      : base(source)
    {
      _cis.AddRange(source.DiseaseCompanionList);
    }

    public List<CompanionItem> DiseaseCompanionList
    {
      get { return _cis; }
      set { _cis = value; }
    }

    public override bool IsEmpty
    {
      // Only the companion list counts here; the treatment list is ignored.
      get { return _cis == null || _cis.Count == 0; }
    }

    /// <summary>
    /// Returns the first companion item whose parsed Source contains the code, or null if none
    /// does.
    /// </summary>
    private CompanionItem GetCompanionItem(int iCodeNumber)
    {
      foreach (CompanionItem ci in _cis)
      {
        int[] tl = GlobalMethod.ParseDiseaseCompanionItem(ci.Source);

        foreach (int i in tl)
        {
          if (i == iCodeNumber)
            return ci;
        }
      }

      return null;
    }

    /// <summary>
    /// Stops at the first unit that matches and returns true. An empty collection gives false.
    /// </summary>
    public bool ContainDisease(DiseaseUnitCollection dus)
    {
      foreach (DiseaseUnit du in dus)
      {
        if (GetCompanionItem(du.CodeNumber) != null)
          return true;
      }

      return false;
    }
  }
}
