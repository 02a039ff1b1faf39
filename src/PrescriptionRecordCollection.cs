/*
 * Keeps a serializable typed list of PrescriptionRecord objects with a read-only indexer, add and
 * remove.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Xml.Serialization;


namespace GarreRen.AllaRa
{
    [System.Serializable()]
    public class PrescriptionRecordCollection : System.Collections.CollectionBase
    {
        public PrescriptionRecord this[int index]
        {
            get { return ((PrescriptionRecord)(List[index])); }
        }

        public void Add(PrescriptionRecord pr)
        {
            // Add skips an object already in the list by Equals.
            if (!List.Contains(pr))
            {
                List.Add(pr);
            }
        }

        public void Remove(PrescriptionRecord pr)
        {
            List.Remove(pr);
        }
    }
}
