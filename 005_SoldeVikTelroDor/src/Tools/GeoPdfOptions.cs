/*
 * Mutable switches for GeoPDF content, where the constructor turns on the four feature kinds
 * (points, polygons, polylines, text) and leaves the three metadata options off, so metadata must
 * be enabled explicitly.
 */
namespace SoldeVik.TelroDor.Tools
{
    public class GeoPdfOptions
    {
        public bool IncludeGeoPoints { get; set; }
        public bool IncludePolygons { get; set; }
        public bool IncludePolylines { get; set; }
        public bool IncludeText { get; set; }
        public bool IncludeGeneralMetadata { get; set; }
        public bool IncludeAllMetadata { get; set; }
        public bool IncludeViewAndDataMetadata { get; set; }

        public GeoPdfOptions()
        {
            IncludeGeoPoints = true;
            IncludePolygons = true;
            IncludePolylines = true;
            IncludeText = true;
            IncludeGeneralMetadata = false;
            IncludeAllMetadata = false;
            IncludeViewAndDataMetadata = false;
        }
    }
}
