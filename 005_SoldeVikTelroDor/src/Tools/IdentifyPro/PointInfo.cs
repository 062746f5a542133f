/*
 * Lists a MapPoint's coordinates as display attributes: X and Y with the given unit label, then Z
 * when ejad() is true and M when ejaf() is true, both labelled "Meters".
 */
using ArcGIS.Core.Geometry;
using System.Collections.Generic;

namespace SoldeVik.TelroDor.Tools.IdentifyPro
{
    public class PointInfo : List<IAttribute>
    {
        private readonly MapPoint point;

        /// <summary>
        /// A capacity of 4 covers the largest case, where X, Y, Z and M are all added.
        /// </summary>
        public PointInfo(MapPoint point, string format) : base(4)
        {
            this.point = point;
            base.Add(new GeometryAttribute("X", point.X, format));
            base.Add(new GeometryAttribute("Y", point.Y, format));
            if (point.ejad())
            {
                base.Add(new GeometryAttribute("Z", point.Z, "Meters"));
            }
            if (point.ejaf())
            {
                base.Add(new GeometryAttribute("M", point.M, "Meters"));
            }
        }

        internal MapPoint Geometry
        {
            get
            {
                return this.point;
            }
        }
    }
}
