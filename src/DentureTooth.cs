/*
 * Pairs a tooth site with a denture tooth kind and sorts that kind into wing, double-wing and wire
 * groups that overlap.
 */
using System;

namespace GarreRen.AllaRa
{
    [Serializable]
    public class DentureTooth : ToothSite
    {
        private DentureToothType _dtt;

        public DentureToothType DentureToothType
        {
            get { return _dtt; }
            set { _dtt = value; }
        }

        public DentureTooth(JawParts jp, ToothTypes tt, DentureToothType dtt)
            : base(jp, tt)
        {
            _dtt = dtt;
        }

        /// <summary>
        /// Leaves the kind at its enum default, as the ToothSite and parameterless constructors
        /// also do.
        /// </summary>
        public DentureTooth(JawParts jp, ToothTypes tt)
            : base(jp, tt)
        {
        }

        public DentureTooth(ToothSite ts)
            : base(ts)
        {
        }

        /// <summary>
        /// Copies the kind as well as the base site.
        /// </summary>
        public DentureTooth(DentureTooth dt)
            : base((ToothSite)dt)
        {
            _dtt = dt.DentureToothType;
        }

        public DentureTooth()
        {
        }

        public bool IsWingType()
        {
            // WireWing, NoRest and Hook also pass IsWire; plain Wing passes only this check.
            return (_dtt == DentureToothType.Wing || _dtt == DentureToothType.WireWing || _dtt == DentureToothType.NoRest || _dtt == DentureToothType.Hook);
        }

        public bool IsDoubleWingType()
        {
            // Of these two kinds, only WireTwinWing also passes IsWire.
            return (_dtt == DentureToothType.TwinWing || _dtt == DentureToothType.WireTwinWing);
        }

        public bool IsWire()
        {
            return (_dtt == DentureToothType.WireTwinWing || _dtt == DentureToothType.WireWing || _dtt == DentureToothType.Hook || _dtt == DentureToothType.NoRest);
        }
    }
}
