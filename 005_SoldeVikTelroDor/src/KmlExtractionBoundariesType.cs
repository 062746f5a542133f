/*
 * Limits what is extracted: no boundary, an extent, or the selected features, numbered 0 to 2.
 * Members have resource keys and no setting identifier.
 */
using System;
using SoldeVik.TelroDor.Internal;
using SoldeVik.TelroDor.Properties;

namespace SoldeVik.TelroDor
{
	////// KML Extraction Boundaries Type
	/// 
	[Serializable]
	public enum KmlExtractionBoundariesType
    {
        /// <summary>
        /// Being 0, NO_BOUNDARIES is the value an unset field holds.
        /// </summary>
        [LocalizedDescription(typeof(EnumRes), "KmlExtractionBoundariesType_NO_BOUNDARIES_Description")]
        [LocalizedDisplayName(typeof(EnumRes), "KmlExtractionBoundariesType_NO_BOUNDARIES")]
        NO_BOUNDARIES = 0,

        [LocalizedDescription(typeof(EnumRes), "KmlExtractionBoundariesType_EXTENT_Description")]
        [LocalizedDisplayName(typeof(EnumRes), "KmlExtractionBoundariesType_EXTENT")]
        EXTENT = 1,

        [LocalizedDescription(typeof(EnumRes), "KmlExtractionBoundariesType_SELECTED_FEATURES_Description")]
        [LocalizedDisplayName(typeof(EnumRes), "KmlExtractionBoundariesType_SELECTED_FEATURES")]
        SELECTED_FEATURES = 2
    }
}
