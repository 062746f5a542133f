/*
 * Chooses whether import takes only the visible placemarks or all of them. VISIBLE_PLACEMARKS_ONLY
 * is 0 and hence the default. Members have resource keys but no setting identifier.
 */
using System;
using SoldeVik.TelroDor.Internal;
using SoldeVik.TelroDor.Properties;

namespace SoldeVik.TelroDor
{
	////// KML Import Placemarks Type
	/// 
	[Serializable]
	public enum KmlImportPlacemarksType
    {
        [LocalizedDescription(typeof(EnumRes), "KmlImportPlacemarksType_VISIBLE_PLACEMARKS_ONLY")]
        [LocalizedDisplayName(typeof(EnumRes), "KmlImportPlacemarksType_VISIBLE_PLACEMARKS_ONLY_Description")]
        VISIBLE_PLACEMARKS_ONLY = 0,

        [LocalizedDescription(typeof(EnumRes), "KmlImportPlacemarksType_ALL_PLACEMARKS")]
        [LocalizedDisplayName(typeof(EnumRes), "KmlImportPlacemarksType_ALL_PLACEMARKS_Description")]
        ALL_PLACEMARKS = 1
    }
}
