/*
 * Defines one treatment line item with its scoring, tooth and definition data, a medicine subtype
 * that is built by copying an existing item, and a comparer that orders items by Order from
 * highest to lowest.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace GarreRen.AllaRa
{
    [Serializable]
    public class TreatmentPiece
    {
        public string ActivityName = "";   //処置名
        public string SetName = "";        //セット名
        public string ErrorMessage;
        public bool Checked;
        public string ItemName = "";
        public int Score;
        public int Multiple = 1;
        public int CodeNumber;
        public int Order;
        public object Tag;
        public ActivityDefinition Definition;
        public ActivityDefinition DefinitionOrg;
        public ActivityDependence Dependence;
        public ToothCollection Teeth = new ToothCollection();
        public int CommentID;
        public int DiseaseUnitIndex;
        public bool PrimaryTreatment;
        public bool ExtTreatment;

        public TreatmentPiece()
        {
        }

        /// <summary>
        /// Copies every field except DefinitionOrg, which stays null; Teeth gets a new collection
        /// built from the source's, while Tag, Definition and Dependence stay shared references.
        /// </summary>
        public TreatmentPiece(TreatmentPiece source)
        {
            this.ActivityName = source.ActivityName;
            this.SetName = source.SetName;
            this.ErrorMessage = source.ErrorMessage;
            this.Checked = source.Checked;
            this.ItemName = source.ItemName;
            this.Score = source.Score;
            this.Multiple = source.Multiple;
            this.CodeNumber = source.CodeNumber;
            this.Order = source.Order;
            this.Tag = source.Tag;
            this.Definition = source.Definition;
            this.Dependence = source.Dependence;
            this.Teeth = new ToothCollection(source.Teeth);
            this.CommentID = source.CommentID;
            this.DiseaseUnitIndex = source.DiseaseUnitIndex;
            this.PrimaryTreatment = source.PrimaryTreatment;
            this.ExtTreatment = source.ExtTreatment;
        }
    }
    /// <summary>
    /// Adds no members; it only turns an existing item into a medicine item through the copy
    /// constructor.
    /// </summary>
    public class MedicinePiece : TreatmentPiece
    {
        public MedicinePiece(TreatmentPiece source)
            : base(source)
        {
        }
    }

    public class TreatmentPieceComparision : IComparer
    {
        #region IComparer メンバ

        /// <summary>
        /// Sorts in descending order: Orders 1, 3, 2 come out as 3, 2, 1. Arguments that are not
        /// TreatmentPiece cause an InvalidCastException.
        /// </summary>
        public int Compare(object x, object y)
        {
            TreatmentPiece a1 = (TreatmentPiece)x;
            TreatmentPiece a2 = (TreatmentPiece)y;

            if (a1.Order == a2.Order) return 0;
            if (a1.Order < a2.Order) return 1;

            return -1;
        }

        #endregion
    }
}
