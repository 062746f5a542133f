/*
 * Declares read-only geometry views over proxied objects: a coordinate, an envelope with X, Y, Z
 * and M bounds and sizes, a base geometry with extent, spatial reference and Z and M flags, and a
 * segment between two map points.
 */
namespace SoldeVik.TelroDor.Objects.Geometry
{
    public interface ICoordinate : IProxy
    {
        double X { get; }

        double Y { get; }

        double Z { get; }
    }

    /// <summary>
    /// IEnvelope is itself an IGeometry, so an envelope also exposes an Extent that is an envelope.
    /// </summary>
    public interface IEnvelope : IProxy, IGeometry
    {
        double XMin { get; }

        double XMax { get; }

        double YMin { get; }

        double YMax { get; }

        double ZMin { get; }

        double ZMax { get; }

        double MMin { get; }

        double MMax { get; }

        double Width { get; }

        double Height { get; }

        double Depth { get; }
    }

    public interface IGeometry : IProxy
    {
        IEnvelope Extent { get; }

        ISpatialReference SpatialReference { get; }

        bool IsEmpty { get; }

        GeometryType GeometryType { get; }

        bool HasZ { get; }

        bool HasM { get; }

        int PointCount { get; }
    }

    public interface ISegment : IProxy
    {
        ISpatialReference SpatialReference { get; }

        IMapPoint StartPoint { get; }

        IMapPoint EndPoint { get; }
    }
}
