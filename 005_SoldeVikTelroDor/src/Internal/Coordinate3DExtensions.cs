/*
 * Wraps ArcGIS Coordinate3D values behind IAxisScale and gets them back. AsCoordinate and
 * CreateCoordinate both build a Coordinate3DAdapter, whose X, Y and Z read from the stored struct.
 * ToCoordinate3D hands an IAxisScale to EnvelopeExtractor.Unwrap, and the adapter exposes its
 * struct through IWrapper<Coordinate3D>.Inner.
 */
using ArcGIS.Core.Geometry;

namespace SoldeVik.TelroDor.Internal;

internal static class Coordinate3DExtensions
{
    public static IAxisScale AsCoordinate(this Coordinate3D a)
    {
        return new Coordinate3DAdapter(a);
    }

    /// <summary>
    /// When c is omitted, the Z passed to Coordinate3D is NaN, so CreateCoordinate(3, 4) gives X 3,
    /// Y 4, Z NaN.
    /// </summary>
    public static IAxisScale CreateCoordinate(double a, double b, double c = double.NaN, double d = double.NaN)
    {
        return new Coordinate3DAdapter(new Coordinate3D(a, b, c));
    }

    public static Coordinate3D ToCoordinate3D(this IAxisScale a)
    {
        return EnvelopeExtractor.Unwrap<Coordinate3D>(a);
    }

    internal class Coordinate3DAdapter : IAxisScale, IEntity, IWrapper<Coordinate3D>
    {
        private readonly Coordinate3D _coordinate;

        public Coordinate3DAdapter(Coordinate3D a)
        {
            _coordinate = a;
        }

        public double X => _coordinate.X;

        public double Y => _coordinate.Y;

        public double Z => _coordinate.Z;

        Coordinate3D IWrapper<Coordinate3D>.Inner => _coordinate;
    }
}
