namespace SoldeVik.Algorithms.Core.Geometry
{
    /// <summary>
    /// Possible types of geometries.
    /// </summary>
    public enum GeometryType
    {
        /// <summary>
        /// Unknown geometry type.
        /// </summary>
        Unknown = 0,

        /// <summary>
        /// A point geometry defined by an X,Y point pair.
        /// </summary>
        Point = 1,

        /// <summary>
        /// A rectangle defined by xmin, ymin, xmax, ymax extents.
        /// </summary>
        Envelope = 2,

        /// <summary>
        /// A bag geometry which contains non-homogeneous types of geometries.
        /// </summary>
        GeometryBag = 3,

        /// <summary>
        /// A multipoint geometry which is defined by a list of X,Y points.
        /// </summary>
        Multipoint = 4,

        /// <summary>
        /// A polyline geometry which consists of one or more paths and defined
        /// byX,Y points. A path is a sequence of connected segments.
        /// </summary>
        Polyline = 5,

        /// <summary>
        /// A polygon geometry which consists of one or more rings and defined
        /// byX,Y points. A ring is a sequence of connected segments.
        /// </summary>
        Polygon = 6,

        /// <summary>
        /// Provided only for interoperability.
        /// </summary>
        Multipatch = 7
    }
}
