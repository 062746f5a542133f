/*
 * Turns an Envelope into named GeometryAttribute values for its X and Y bounds and, when present,
 * its Z bounds. The format string is passed as each XY attribute's unit, so it is appended to the
 * value when displayed. When envelope.ejad() is false, HasZ stays false and ZMin and ZMax remain
 * null, so readers must check HasZ before using them.
 */
using ArcGIS.Core.Geometry;

namespace SoldeVik.TelroDor.Tools.IdentifyPro
{
    public class EnvelopeInfo
    {
        private readonly GeometryAttribute xMin;
        private readonly GeometryAttribute xMax;
        private readonly GeometryAttribute yMin;
        private readonly GeometryAttribute yMax;
        private readonly GeometryAttribute zMin;
        private readonly GeometryAttribute zMax;
        private readonly bool hasZ;

        public EnvelopeInfo(Envelope envelope, string format)
        {
            this.xMin = new GeometryAttribute("XMin", envelope.XMin, format);
            this.xMax = new GeometryAttribute("XMax", envelope.XMax, format);
            this.yMin = new GeometryAttribute("YMin", envelope.YMin, format);
            this.yMax = new GeometryAttribute("YMax", envelope.YMax, format);
            if (envelope.ejad())
            {
                this.hasZ = true;
                // The Z unit is fixed rather than taken from format. With format "Feet" and a ZMin
                // of 12, XMin shows with "Feet" appended, but ZMin shows as "12 Meters".
                this.zMin = new GeometryAttribute("ZMin", envelope.ZMin, "Meters");
                this.zMax = new GeometryAttribute("ZMax", envelope.ZMax, "Meters");
            }
        }

        public GeometryAttribute XMin
        {
            get
            {
                return this.xMin;
            }
        }
        public GeometryAttribute XMax
        {
            get
            {
                return this.xMax;
            }
        }
        public GeometryAttribute YMin
        {
            get
            {
                return this.yMin;
            }
        }
        public GeometryAttribute YMax
        {
            get
            {
                return this.yMax;
            }
        }
        public GeometryAttribute ZMin
        {
            get
            {
                return this.zMin;
            }
        }
        public GeometryAttribute ZMax
        {
            get
            {
                return this.zMax;
            }
        }
        public bool HasZ
        {
            get
            {
                return this.hasZ;
            }
        }
    }
}
