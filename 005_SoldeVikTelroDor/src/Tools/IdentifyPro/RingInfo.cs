/*
 * Lists a Polygon's Length and Area as attributes labelled with the given unit.
 */
using ArcGIS.Core.Geometry;
using System.Collections.Generic;

namespace SoldeVik.TelroDor.Tools.IdentifyPro
{
    public class RingInfo : List<IAttribute>
    {
        private readonly Polygon polygon;

        public RingInfo(Polygon polygon, string format) : base(2)
        {
            this.polygon = polygon;
            base.Add(new GeometryAttribute("Length", polygon.Length, format));
            // Area is read from the result of ejau() rather than from the polygon itself.
            base.Add(new GeometryAttribute("Area", polygon.ejau().Area, format));
        }

        internal Polygon Geometry
        {
            get
            {
                return this.polygon;
            }
        }
    }
}
