/*
 * Declares the contracts for geometry and for descriptors that are read asynchronously. An
 * envelope carries minimum and maximum bounds for the X, Y, Z and M axes, plus centre values.
 * IEnvelope and IGeometry refer to each other: an envelope is itself a geometry, and every
 * geometry reports its extent as an envelope. Named descriptors expose their name, alias, extent,
 * spatial reference and shape type through IValueAsync, so callers await each value instead of
 * reading it directly.
 */
using SoldeVik.TelroDor.Objects.Geometry;

namespace SoldeVik.TelroDor.Internal
{
    internal interface IAxisScale : IEntity
    {
        double X { get; }

        double Y { get; }

        double Z { get; }
    }

    public interface IEnvelope : IGeometry, IEntity
    {
        double XMin { get; }

        double XMax { get; }

        double YMin { get; }

        double YMax { get; }

        double ZMin { get; }

        double ZMax { get; }

        double MMin { get; }

        double MMax { get; }

        double CenterX { get; }

        double CenterY { get; }

        double CenterZ { get; }
    }

    public interface IGeometry : IEntity
    {
        IEnvelope Extent { get; }

        ISpatialReference SpatialRef { get; }

        bool IsEmpty { get; }

        GeometryType GeometryType { get; }

        bool HasZ { get; }

        bool IsMeasured { get; }

        int PartCount { get; }
    }

    public interface INamedValue
    {
        IValueAsync<string> Name { get; }
    }

    internal interface IShapeDescriptor : IModelNames, INamedValue
    {
        IValueAsync<IEnvelope> ExtentValue { get; }

        IValueAsync<ISpatialReference> SpatialRefValue { get; }

        IValueAsync<GeometryType> ShapeType { get; }
    }

    public interface IModelNames : INamedValue
    {
        IValueAsync<string> AliasName { get; }

        IValueAsync<string> ModelName { get; }
    }

    public interface IFieldContainer : IEntity, INamedValue
    {
        IValueAsync<IDatasetSource2> Fields { get; }
    }
}
