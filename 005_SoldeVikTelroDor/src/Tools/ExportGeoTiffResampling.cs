/*
 * Three resampling methods, kept separate from the string-typed resampling setting in
 * ExportGeoTiffOptions.
 */
namespace SoldeVik.TelroDor.Tools
{
    public enum ExportGeoTiffResampling
    {
        NearestNeighbor,
        Bilinear,
        Cubic
    }
}
