using System;
using ArcGIS.Core.Data;
using ArcGIS.Core.Geometry;
using SoldeVik.TelroDor.Enums;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Writes measures of each feature's shape (projected to <see cref="OutputSpatialReference"/> when one is set) into
/// fields of the feature, for Calculate Geometry. Planar measures are in the units of the shape's spatial reference,
/// converted from <see cref="InputUnit"/> to <see cref="OutputUnit"/> when both are given; geodesic measures are in
/// metres, converted to <see cref="OutputUnit"/> when one is given.
/// </summary>
internal abstract class GeometryTarget : FeatureOperation
{
    protected GeometryTarget(FeatureSource source, bool selectedOnly) : base(source, selectedOnly)
    {
    }

    public Unit InputUnit { get; set; }

    public Unit OutputUnit { get; set; }

    public LengthMeasurementType MeasurementType { get; set; }

    public SpatialReference OutputSpatialReference { get => SpatialReference; set => SpatialReference = value; }

    public ProjectionTransformation Transformation { get => ProjectionTransformation; set => ProjectionTransformation = value; }

    private bool Geodesic => MeasurementType == LengthMeasurementType.Geodesic;

    /// <summary>Metres in one unit of the shape's measures before any output conversion.</summary>
    private double MetresPerUnit(Geometry shape)
    {
        if (Geodesic)
            return 1d;
        if (InputUnit is LinearUnit input)
            return input.ConversionFactor;
        return shape.SpatialReference?.Unit is LinearUnit unit ? unit.ConversionFactor : 1d;
    }

    /// <summary>Factor from the shape's measure units to the output units (1 when no conversion is asked).</summary>
    private double OutputFactor(Geometry shape)
    {
        if (OutputUnit is not LinearUnit output)
            return 1d;
        if (Geodesic)
            return 1d / output.ConversionFactor;
        return InputUnit is LinearUnit ? MetresPerUnit(shape) / output.ConversionFactor : 1d;
    }

    protected double MeasureLength(Multipart shape)
    {
        double length = Geodesic ? GeometryEngine.Instance.GeodesicLength(shape) : shape.Length;
        return length * OutputFactor(shape);
    }

    protected double MeasureArea(Polygon shape)
    {
        double factor = OutputFactor(shape);
        return RawArea(shape) * factor * factor;
    }

    /// <summary>Area in square metres.</summary>
    protected double MeasureSquareMetres(Polygon shape)
    {
        double factor = MetresPerUnit(shape);
        return RawArea(shape) * factor * factor;
    }

    private double RawArea(Polygon shape) => Geodesic ? GeometryEngine.Instance.GeodesicArea(shape) : shape.Area;

    /// <summary>Hands each shape to <see cref="WriteMeasures"/> and stores the feature.</summary>
    protected sealed class MeasureWriter : FeatureProcessor
    {
        private readonly GeometryTarget _owner;

        public MeasureWriter(GeometryTarget owner) : base(owner)
        {
            _owner = owner;
        }

        protected override void ApplyGeometry(Feature feature, int featureType, Geometry output)
        {
            if (output == null || output.IsEmpty)
                return;
            _owner.WriteMeasures(feature, output);
            feature.Store();
        }
    }

    protected abstract void WriteMeasures(Feature feature, Geometry shape);

    protected override FeatureProcessor CreateProcessor(SoldeVik.TelroDor.Core.ICancelTracker cancelTracker) => new MeasureWriter(this);

    protected static void SetValue(Feature feature, string fieldName, double value)
    {
        if (!string.IsNullOrEmpty(fieldName))
            feature[fieldName] = value;
    }
}
