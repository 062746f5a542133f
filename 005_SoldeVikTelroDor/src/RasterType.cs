using SoldeVik.TelroDor.Internal;
using SoldeVik.TelroDor.Properties;

namespace SoldeVik.TelroDor
{
    [System.Serializable]
    public enum RasterType
    {
        [LocalizedDescription(typeof(EnumRes), "XtRasterType_ESRI_GRID")]
        [LocalizedDisplayName(typeof(EnumRes), "XtRasterType_ESRI_GRID_Description")]
        ESRI_GRID = 1,
        [LocalizedDescription(typeof(EnumRes), "XtRasterType_TIFF")]
        [LocalizedDisplayName(typeof(EnumRes), "XtRasterType_TIFF_Description")]
        TIFF,
        [LocalizedDescription(typeof(EnumRes), "XtRasterType_ERDAS_IMAGINE")]
        [LocalizedDisplayName(typeof(EnumRes), "XtRasterType_ERDAS_IMAGINE_Description")]
        ERDAS_IMAGINE
    }
}
