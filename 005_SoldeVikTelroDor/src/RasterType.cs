/*
 * Three serializable choices numbered from 1, ESRI_GRID = 1, TIFF = 2 and ERDAS_IMAGINE = 3, so 0
 * names no member. Their resource keys start with XtRasterType rather than the type name.
 */
using SoldeVik.TelroDor.Internal;
using SoldeVik.TelroDor.Properties;

namespace SoldeVik.TelroDor
{
    [System.Serializable]
    public enum RasterType
    {
        [LocalizedDescription(typeof(EnumRes), "XtRasterType_ESRI_GRID_Description")]
        [LocalizedDisplayName(typeof(EnumRes), "XtRasterType_ESRI_GRID")]
        ESRI_GRID = 1,
        [LocalizedDescription(typeof(EnumRes), "XtRasterType_TIFF_Description")]
        [LocalizedDisplayName(typeof(EnumRes), "XtRasterType_TIFF")]
        TIFF,
        [LocalizedDescription(typeof(EnumRes), "XtRasterType_ERDAS_IMAGINE_Description")]
        [LocalizedDisplayName(typeof(EnumRes), "XtRasterType_ERDAS_IMAGINE")]
        ERDAS_IMAGINE
    }
}
