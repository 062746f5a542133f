using ArcGIS.Core.Data;
using ArcGIS.Core.Geometry;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Calculate Geometry for lines: writes the length of each line into <see cref="LengthField"/>.
/// </summary>
internal sealed class LineDraft : GeometryTarget
{
    public LineDraft(FeatureSource source, bool selectedOnly) : base(source, selectedOnly)
    {
    }

    public string LengthField { get; set; }

    protected override void WriteMeasures(Feature feature, Geometry shape)
    {
        if (shape is Polyline line)
            SetValue(feature, LengthField, MeasureLength(line));
    }
}
