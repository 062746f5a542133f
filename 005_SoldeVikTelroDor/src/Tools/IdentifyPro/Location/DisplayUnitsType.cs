/*
 * Units for showing a location: linear units, angle formats, grid systems, the spatial reference
 * and an unknown value. Each value carries a LocalizedDisplayName that names a key in
 * DisplayUnitsTypeResources.
 */
using System;
using SoldeVik.TelroDor.Internal;

namespace SoldeVik.TelroDor.Tools.IdentifyPro.Location
{
	[Serializable]
	public enum DisplayUnitsType
	{
		[LocalizedDisplayName(typeof(DisplayUnitsTypeResources), "Kilometers")]
		Kilometers = 0,
		[LocalizedDisplayName(typeof(DisplayUnitsTypeResources), "Meters")]
		Meters = 1,
		[LocalizedDisplayName(typeof(DisplayUnitsTypeResources), "Decimeters")]
		Decimeters = 2,
		[LocalizedDisplayName(typeof(DisplayUnitsTypeResources), "Centimeters")]
		Centimeters = 3,
		[LocalizedDisplayName(typeof(DisplayUnitsTypeResources), "Millimeters")]
		Millimeters = 4,
		[LocalizedDisplayName(typeof(DisplayUnitsTypeResources), "Miles")]
		Miles = 5,
		[LocalizedDisplayName(typeof(DisplayUnitsTypeResources), "NauticalMiles")]
		NauticalMiles = 6,
		[LocalizedDisplayName(typeof(DisplayUnitsTypeResources), "Yards")]
		Yards = 7,
		[LocalizedDisplayName(typeof(DisplayUnitsTypeResources), "Feet")]
		Feet = 8,
		[LocalizedDisplayName(typeof(DisplayUnitsTypeResources), "Inches")]
		Inches = 9,
		/// <summary>
		/// DecimalDegrees through DegreesDecimalMinutes (10 to 12) are angle formats rather than
		/// lengths.
		/// </summary>
		[LocalizedDisplayName(typeof(DisplayUnitsTypeResources), "DecimalDegrees")]
		DecimalDegrees = 10,
		[LocalizedDisplayName(typeof(DisplayUnitsTypeResources), "DegreesMinutesSeconds")]
		DegreesMinutesSeconds = 11,
		[LocalizedDisplayName(typeof(DisplayUnitsTypeResources), "DegreesDecimalMinutes")]
		DegreesDecimalMinutes = 12,
		/// <summary>
		/// The resource key here is MGRS, not the member name, so resource keys do not always match
		/// member names.
		/// </summary>
		[LocalizedDisplayName(typeof(DisplayUnitsTypeResources), "MGRS")]
		MilitaryGridReference = 13,
		[LocalizedDisplayName(typeof(DisplayUnitsTypeResources), "USNationalGrid")]
		USNationalGrid = 14,
		[LocalizedDisplayName(typeof(DisplayUnitsTypeResources), "UTM")]
		UTM = 15,
		[LocalizedDisplayName(typeof(DisplayUnitsTypeResources), "SpatialReference")]
		SpatialReference = 16,
		/// <summary>
		/// Unknown is the last value, 17, not 0, so a default-initialized DisplayUnitsType is
		/// Kilometers.
		/// </summary>
		[LocalizedDisplayName(typeof(DisplayUnitsTypeResources), "Unknown")]
		Unknown = 17,
	}
}
