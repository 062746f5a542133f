namespace SoldeVik.Algorithms.ArcGISPro
{
    /// <summary>
    /// A 2D point (for generic geometry computation methods)
    /// </summary>
    public class VpPoint
    {
        double x;
        double y;
        global::ArcGIS.Core.Geometry.Geometry geometry;

        /// <summary>
        /// Ordinate X
        /// </summary>
        public double X { get => x; set => x = value; }

        /// <summary>
        /// Ordinate Y
        /// </summary>
        public double Y { get => y; set => y = value; }

        /// <summary>
        /// Optional client-defined (underlying geometry) object that will help uniquely identify the point
        /// </summary>
        public global::ArcGIS.Core.Geometry.Geometry Geometry { get => geometry; set => geometry = value; }

        /// <summary>
        /// Creates a new instance of the this class.
        /// </summary>
        public VpPoint()
            : this(0, 0)
        {
        }

        /// <summary>
        /// Creates a new instance of the this class.
        /// </summary>
        public VpPoint(double x, double y)
        {
            SoldeVik.TelroDor.aicn.edro(this, x);
            SoldeVik.TelroDor.aico.edrq(this, y);
        }

        /// <summary>
        /// Distance to target point
        /// </summary>
        /// <param name="dc">underlying math dicstance computation provider</param>
        /// <param name="other">other point to which distance is to be computed</param>
        /// <returns> distance between two geometries</returns>
        public virtual double DistanceToPoint(global::SoldeVik.TelroDor.ehg dc, VpPoint other)
        {
            return global::SoldeVik.TelroDor.aicp.edrs(dc, this, other);
        }

        /// <summary>
        /// Distance to target MultiPoint
        /// </summary>
        /// <param name="dc">underlying math dicstance computation provider</param>
        /// <param name="other">other point to which distance is to be computed (Geometry will be set to nearest point in multipoint on return</param>
        /// <returns> distance between two geometries</returns>
        public virtual double DistanceToMultipoint(global::SoldeVik.TelroDor.ehg dc, global::SoldeVik.TelroDor.ehl other)
        {
            return global::SoldeVik.TelroDor.aiag.edna(other, dc, this);
        }

        /// <summary>
        /// Distance to target polyline
        /// </summary>
        /// <param name="dc">underlying math dicstance computation provider</param>
        /// <param name="other">other point to which distance is to be computed (coordinates will be set to nearest point on polyline on return</param>
        /// <returns> distance between two geometries</returns>
        public virtual double DistanceToPolyline(global::SoldeVik.TelroDor.ehg dc, global::SoldeVik.TelroDor.ehm other)
        {
            global::ArcGIS.Core.Geometry.Polyline polyline = global::SoldeVik.TelroDor.yjm.dkfm(other) as global::ArcGIS.Core.Geometry.Polyline;
            double distanceFromCurve = 0;
            double distanceAlongCurve = 0;
            var side = global::ArcGIS.Core.Geometry.LeftOrRightSide.RightSide;
            var nearest = global::SoldeVik.TelroDor.vpe.deqy(global::SoldeVik.TelroDor.fhl.bydx(), polyline, global::ArcGIS.Core.Geometry.SegmentExtension.NoExtension, global::SoldeVik.TelroDor.aicq.edru(this) as global::ArcGIS.Core.Geometry.MapPoint, global::ArcGIS.Core.Geometry.AsRatioOrLength.AsLength, ref distanceAlongCurve, ref distanceFromCurve, ref side);
            if (!global::SoldeVik.TelroDor.aicr.edrw(dc))
            {
                SoldeVik.TelroDor.yke.dkgw(other, global::SoldeVik.TelroDor.sfa.cxxd(nearest));
                SoldeVik.TelroDor.ykf.dkgy(other, global::SoldeVik.TelroDor.sfb.cxxf(nearest));
                return distanceFromCurve;
            }
            double nearestX = 0;
            double nearestY = 0;
            var distance = global::SoldeVik.TelroDor.aics.edry(dc, global::SoldeVik.TelroDor.aicq.edru(this) as global::ArcGIS.Core.Geometry.MapPoint, global::SoldeVik.TelroDor.yjm.dkfm(other), ref nearestX, ref nearestY);
            SoldeVik.TelroDor.yke.dkgw(other, nearestX);
            SoldeVik.TelroDor.ykf.dkgy(other, nearestY);
            return distance;
        }

        /// <summary>
        /// Distance to target polygon
        /// </summary>
        /// <param name="dc">underlying math dicstance computation provider</param>
        /// <param name="other">other point to which distance is to be computed (coordinates will be set to nearest point on polygon boundary on return</param>
        /// <returns> distance between two geometries</returns>
        public virtual double DistanceToPolygon(global::SoldeVik.TelroDor.ehg dc, global::SoldeVik.TelroDor.ehn other)
        {
            global::ArcGIS.Core.Geometry.Polygon polygon = global::SoldeVik.TelroDor.yjm.dkfm(other) as global::ArcGIS.Core.Geometry.Polygon;
            var boundary = global::SoldeVik.TelroDor.aiax.edoi();
            global::SoldeVik.TelroDor.tjz.dagz(boundary, global::SoldeVik.TelroDor.sga.cxzd(global::SoldeVik.TelroDor.fhl.bydx(), polygon) as global::ArcGIS.Core.Geometry.Polyline);
            var pl = boundary;
            var distance = global::SoldeVik.TelroDor.tkw.dait(this, dc, pl);
            SoldeVik.TelroDor.yke.dkgw(other, global::SoldeVik.TelroDor.tkc.dahf(pl));
            SoldeVik.TelroDor.ykf.dkgy(other, global::SoldeVik.TelroDor.tkd.dahh(pl));
            return distance;
        }
    }

    /// <summary>
    /// Exception that is thrown if an error occurs during splitting overlapping polygons.
    /// </summary>
    public sealed class SplitOverlappingPolygonsException : global::System.Exception
    {
        private const string ErrorKey = "Error";

        private readonly SplitOverlappingPolygonsError error;

        /// <summary>
        /// Initializes an instance of the <see cref="T:SplitOverlappingPolygonsException" /> class.
        /// </summary>
        public SplitOverlappingPolygonsException()
        {
        }

        /// <summary>
        /// Initializes an instance of the <see cref="T:SplitOverlappingPolygonsException" /> class.
        /// </summary>
        /// <param name="error">Error code.</param>
        public SplitOverlappingPolygonsException(SplitOverlappingPolygonsError error)
        {
            this.error = error;
        }

        /// <summary>
        /// Initializes an instance of the <see cref="T:SplitOverlappingPolygonsException" /> class.
        /// </summary>
        /// <param name="message">Error message.</param>
        public SplitOverlappingPolygonsException(string message)
            : base(message)
        {
        }

        /// <summary>
        /// Initializes an instance of the <see cref="T:SplitOverlappingPolygonsException" /> class.
        /// </summary>
        /// <param name="message">Error message.</param>
        /// <param name="innerException">Inner exception.</param>
        public SplitOverlappingPolygonsException(string message, global::System.Exception innerException)
            : base(message, innerException)
        {
        }

        private SplitOverlappingPolygonsException(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context)
            : base(info, context)
        {
            error = (SplitOverlappingPolygonsError)info.GetValue("Error", typeof(SplitOverlappingPolygonsError));
        }

        /// <summary>
        /// The error code of the exception.
        /// </summary>
        public SplitOverlappingPolygonsError Error => error;

        /// <summary>
        /// Sets the <see cref="T:System.Runtime.Serialization.SerializationInfo" /> with information about the exception.
        /// </summary>
        /// <param name="info">The <see cref="T:System.Runtime.Serialization.SerializationInfo" /> that holds the serialized object data about the exception being thrown.</param>
        /// <param name="context">The <see cref="T:System.Runtime.Serialization.StreamingContext" /> that contains contextual information about the source or destination.</param>
        [global::System.Security.Permissions.SecurityPermission(global::System.Security.Permissions.SecurityAction.Demand, SerializationFormatter = true)]
        public override void GetObjectData(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context)
        {
            if (info == null)
            {
                throw new global::System.ArgumentNullException("info");
            }
            SoldeVik.TelroDor.adhy.duck(info, "Error", SoldeVik.TelroDor.aijs.eefy(this));
            SoldeVik.TelroDor.agqt.eaua(this, info, context);
        }
    }

    /// <summary>
    /// Contains the geometry resulting from splitting overlapping polygons.
    /// </summary>
    public sealed class SplitOverlappingPolygonsResultGeometry
    {
        private readonly global::ArcGIS.Core.Geometry.Polygon geometry;

        private readonly int oid;

        /// <summary>
        /// Initializes an instance of the <see cref="T:SplitOverlappingPolygonsResultGeometry" /> class.
        /// </summary>
        /// <param name="geometry">The split geometry.</param>
        /// <param name="oid">The object id of the polygon in the feature class which contains the split geometry.</param>
        public SplitOverlappingPolygonsResultGeometry(global::ArcGIS.Core.Geometry.Polygon geometry, int oid)
        {
            this.geometry = geometry;
            this.oid = oid;
        }

        /// <summary>
        /// The split geometry.
        /// </summary>
        public global::ArcGIS.Core.Geometry.Polygon Geometry => geometry;

        /// <summary>
        /// The object id of the polygon in the feature clas containing the split geometry.
        /// </summary>
        public int OID => oid;
    }
}
