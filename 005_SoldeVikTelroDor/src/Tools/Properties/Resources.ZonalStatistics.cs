// Members of the resource class that the raster zonal statistics tools read and no designer file of the part holds; the resources are
// absent, so each returns what the part's resource manager gives for its name.
namespace SoldeVik.TelroDor.Tools.Properties
{
    internal sealed partial class Resources
    {
        public static string RasterZonalStatisticsBaseTool_InputFeaturesParameterDisplayName => ResourceManager.GetString(nameof(RasterZonalStatisticsBaseTool_InputFeaturesParameterDisplayName), resourceCulture);
        public static string RasterZonalStatisticsBaseTool_InputRasterParameterDisplayName => ResourceManager.GetString(nameof(RasterZonalStatisticsBaseTool_InputRasterParameterDisplayName), resourceCulture);
        public static string RasterZonalStatisticsBaseTool_StatisticsParameterDisplayName => ResourceManager.GetString(nameof(RasterZonalStatisticsBaseTool_StatisticsParameterDisplayName), resourceCulture);
        public static string RasterZonalStatisticsBaseTool_ValidateInputRaster_InvalidRaster => ResourceManager.GetString(nameof(RasterZonalStatisticsBaseTool_ValidateInputRaster_InvalidRaster), resourceCulture);
    }
}
