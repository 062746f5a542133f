/*
 * Holds data for identify results: a two-entry list built from a polygon and kept with it, and
 * event data carrying feature records, an IsNew flag and a status-code lookup.
 */
using System;
using System.Collections.Generic;
using ArcGIS.Core.Geometry;

namespace SoldeVik.TelroDor.Internal
{
    internal sealed class PolygonEntryList : List<IInfoItem>
    {
        private readonly Polygon _geometry;

        /// <summary>
        /// The base capacity of 2 matches the two entries the constructor adds, so the list does
        /// not grow while it is filled.
        /// </summary>
        public PolygonEntryList(Polygon geometry, string webMapUri)
            : base(capacity: 2)
        {
            _geometry = geometry;
            // Each entry pairs a caption with a value read from the geometry, and both entries get
            // the same webMapUri.
            SingletonHolder239.AddItem(this, SingletonHolder189.CreateItem(SingletonHolder204.GetCaption(), InstanceHolder34911.GetValue(geometry), webMapUri));
            // This entry's value goes through AbsoluteValue.Of before it is stored.
            SingletonHolder239.AddItem(this, SingletonHolder189.CreateItem(SingletonHolder215.GetCaption(), AbsoluteValue.Of(InstanceHolder34311.GetValue(geometry)), webMapUri));
        }

        internal Polygon Geometry => _geometry;
    }

    public sealed class ItemsChangedEventArgs2(
        IReadOnlyList<IFeatureRecord> items,
        bool isNew) : EventArgs
    {
        private readonly IReadOnlyList<IFeatureRecord> _items = items;
        private readonly bool _isNew = isNew;

        public IReadOnlyList<IFeatureRecord> Items => _items;

        public bool IsNew => _isNew;

        internal static int MapStatusCode(int code)
        {
            // Only four codes are mapped; any other input, including zero or a negative number,
            // returns -1.
            switch (code)
            {
                case 152:
                    return -46;
                case 153:
                    return -49;
                case 159:
                    return -48;
                case 160:
                    return -50;
                default:
                    return -1;
            }
        }
    }
}
