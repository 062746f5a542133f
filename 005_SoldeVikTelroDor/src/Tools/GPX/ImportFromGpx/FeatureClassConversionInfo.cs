/*
 * A plain settable property bag with no validation, so callers must fill each property themselves
 * before the values are used.
 */
using ArcGIS.Core.Data;
using ArcGIS.Core.Geometry;
using ArcGIS.Desktop.Mapping;

namespace SoldeVik.TelroDor.Tools.GPX.ImportFromGpx
{
    public class FeatureClassConversionInfo
    {
        public FeatureClassConversionInfo()
        {
        }

        public ArcGIS.Core.Geometry.GeometryType GeometryType { get; set; }
        /// <summary>
        /// Defaults to false; every property here keeps its type's default until a caller sets it.
        /// </summary>
        public bool HasZ { get; set; }
        public FeatureClass InputFeatureClass { get; set; }
        public BasicFeatureLayer InputLayer { get; set; }
        public string OutputDatasetName { get; set; }
    }
}
