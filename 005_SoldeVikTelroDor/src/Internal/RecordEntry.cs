/*
 * A plain mutable holder that pairs a map point with a long key and a double measure;
 * PolygonAssembler2.AddRecords reads all three to build each feature.
 */
using ArcGIS.Core.Geometry;

namespace SoldeVik.TelroDor.Internal
{
    internal sealed class RecordEntry
    {
        private long _key;
        private MapPoint _location;
        private double _measure;

        /// <summary>
        /// There is no validation, so a null location is stored as given.
        /// </summary>
        public RecordEntry(MapPoint location, long key, double measure)
        {
            this.Location = location;
            this.Key = key;
            this.Measure = measure;
        }

        public long Key
        {
            get { return this._key; }
            set { this._key = value; }
        }

        public MapPoint Location
        {
            get { return this._location; }
            set { this._location = value; }
        }

        public double Measure
        {
            get { return this._measure; }
            set { this._measure = value; }
        }
    }
}
