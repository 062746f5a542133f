using ArcGIS.Core.Data;
using ArcGIS.Core.Geometry;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Calculate Geometry for polygons: writes the perimeter, the area, and the area in acres (international or
/// US survey) and hectares into the fields named.
/// </summary>
internal sealed class PolygonDraft : GeometryTarget
{
    private const double SquareMetresPerAcre = 4046.8564224;
    private const double SquareMetresPerUSSurveyAcre = 4046.872609874252;
    private const double SquareMetresPerHectare = 10000d;

    public PolygonDraft(FeatureSource source, bool selectedOnly) : base(source, selectedOnly)
    {
    }

    public string PerimeterField { get; set; }

    public string AreaField { get; set; }

    public string AcresField { get; set; }

    public bool UseUSSurveyAcre { get; set; }

    public string HectaresField { get; set; }

    protected override void WriteMeasures(Feature feature, Geometry shape)
    {
        if (shape is not Polygon polygon)
            return;
        SetValue(feature, PerimeterField, MeasureLength(polygon));
        SetValue(feature, AreaField, MeasureArea(polygon));
        if (!string.IsNullOrEmpty(AcresField) || !string.IsNullOrEmpty(HectaresField))
        {
            double squareMetres = MeasureSquareMetres(polygon);
            SetValue(feature, AcresField, squareMetres / (UseUSSurveyAcre ? SquareMetresPerUSSurveyAcre : SquareMetresPerAcre));
            SetValue(feature, HectaresField, squareMetres / SquareMetresPerHectare);
        }
    }
}
