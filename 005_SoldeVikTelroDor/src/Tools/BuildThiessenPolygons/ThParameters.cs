/*
 * Adds an optional output rectangle and an expand flag to feature-conversion settings.
 */
using ArcGIS.Core.Geometry;

namespace SoldeVik.TelroDor.Tools.BuildThiessenPolygons
{
    public class ThParameters : FeatureConversionParameters
    {
        public Envelope Extent { get; set; }
        public bool ExpandExtent { get; set; }
    }
}
