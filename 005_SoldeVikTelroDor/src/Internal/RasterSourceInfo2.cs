using ArcGIS.Core.Data.Raster;
using ArcGIS.Core.Geometry;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// What Grid to Contours hands to its worker: the raster band to trace, the contour levels and the output feature class.
/// </summary>
internal sealed class RasterSourceInfo2
{
    public Raster Raster { get; set; }

    public int BandIndex { get; set; }

    public SpatialReference SpatialReference { get; set; }

    public string WorkspacePath { get; set; }

    public string FeatureDatasetName { get; set; }

    public string OutputName { get; set; }

    public string ZFieldName { get; set; }

    public double BaseLevel { get; set; }

    public double Interval { get; set; }

    public double ZFactor { get; set; } = 1d;

    public int Smoothing { get; set; }

    public bool DropBoundingContours { get; set; }

    public ProfileLineWriter CreateContourBuilder() => new ProfileLineWriter(this);
}
