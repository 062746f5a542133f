/*
 * Lists a Polyline's Length as a single attribute labelled with the given unit string, and keeps
 * the polyline for internal use.
 */
using ArcGIS.Core.Geometry;
using System.Collections.Generic;

namespace SoldeVik.TelroDor.Tools.IdentifyPro
{
    public class SegmentInfo : List<IAttribute>
    {
        private readonly Polyline polyline;

        public SegmentInfo(Polyline polyline, string format) : base(2)
        {
            this.polyline = polyline;
            base.Add(new GeometryAttribute("Length", polyline.Length, format));
        }

        internal Polyline Geometry
        {
            get
            {
                return this.polyline;
            }
        }
    }
}
