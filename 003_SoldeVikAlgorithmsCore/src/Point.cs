/*
 * Mutable coordinate holders. Point3D adds a Z height to Point2D.
 */
namespace SoldeVik.Algorithms.Core
{
    public class Point2D
    {
        public double X { get; set; }
        public double Y { get; set; }
    }

    public class Point3D : Point2D
    {
        public double Z { get; set; }
    }
}
