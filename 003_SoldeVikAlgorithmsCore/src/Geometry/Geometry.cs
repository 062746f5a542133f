namespace SoldeVik.Algorithms.Core.Geometry
{
    /// <summary>
    /// Base of the library's own plain geometries.
    /// </summary>
    public abstract class Geometry
    {
        public abstract GeometryType GeometryType { get; }

        public abstract int PointCount { get; }

        public abstract Point[] Points { get; }
    }
}
