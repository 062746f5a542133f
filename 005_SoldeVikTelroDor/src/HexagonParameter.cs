/*
 * Selects which measure sets a hexagon's size: edge length, inscribed circle radius or area. Each
 * carries one resource key used for both description and name, and a setting identifier under the
 * SoldeVik_CreateFishnet_ prefix.
 */
using System;
using SoldeVik.TelroDor.Internal;
using SoldeVik.TelroDor.Properties;

namespace SoldeVik.TelroDor
{
	////// Parameter defining the hexagon size
	/// 
	[Serializable]
	public enum HexagonParameter
    {
        /// <summary>
        /// EDGE_LENGTH is 0, the value an unset field holds.
        /// </summary>
        [LocalizedDescription(typeof(EnumRes), "HexagonParameter_EDGE_LENGTH")]
        [LocalizedDisplayName(typeof(EnumRes), "HexagonParameter_EDGE_LENGTH")]
        [SettingIdentifier("SoldeVik_CreateFishnet_EDGE_LENGTH")]
        EDGE_LENGTH = 0,

        [LocalizedDescription(typeof(EnumRes), "HexagonParameter_INSCRIBED_CIRCLE_RADIUS")]
        [LocalizedDisplayName(typeof(EnumRes), "HexagonParameter_INSCRIBED_CIRCLE_RADIUS")]
        [SettingIdentifier("SoldeVik_CreateFishnet_INSCRIBED_CIRCLE_RADIUS")]
        INSCRIBED_CIRCLE_RADIUS = 1,

        [LocalizedDescription(typeof(EnumRes), "HexagonParameter_AREA")]
        [LocalizedDisplayName(typeof(EnumRes), "HexagonParameter_AREA")]
        [SettingIdentifier("SoldeVik_CreateFishnet_AREA")]
        AREA = 2
    }
}
