/*
 * Converts distances between ArcGIS units and the native units of a spatial reference, and
 * supplies a shared palette of RGB colors. Both spatial-reference methods call
 * ConvertBetweenUnits, which requires the two units to be of the same type and then hands off to
 * MathUtils by unit type. Projected references go through meters and geographic ones through
 * degrees before the reference unit's ConversionFactor is applied. ColorPresets is a single
 * eagerly built instance whose colors are new objects on every access.
 */
using System;
using ArcGIS.Core.Geometry;
using ArcGIS.Core.CIM;
using SoldeVik.TelroDor.Internal;

namespace SoldeVik.TelroDor.Internal
{
	internal sealed class UnitConverter2
	{
		public static double ConvertBetweenUnits(double distance, ArcGIS.Core.Geometry.Unit inUnit, ArcGIS.Core.Geometry.Unit outUnit)
		{
			ArgumentNullException.ThrowIfNull(inUnit, nameof(inUnit));
			ArgumentNullException.ThrowIfNull(outUnit, nameof(outUnit));
			// Mixing unit types, such as a linear unit with an area unit, is rejected before any
			// cast, so each arm of the switch only sees units of the type it handles.
			if (inUnit.UnitType != outUnit.UnitType) throw new ArgumentOutOfRangeException(message: $"{nameof(inUnit.UnitType)} ({inUnit.UnitType}) != {nameof(outUnit.UnitType)} ({outUnit.UnitType})", null);
			return inUnit.UnitType switch { UnitType.Angular => MathUtils.ConvertAngular(distance, (AngularUnit)inUnit, (AngularUnit)outUnit),
				UnitType.Area => MathUtils.ConvertArea(distance, (AreaUnit)inUnit, (AreaUnit)outUnit),
				UnitType.Linear => MathUtils.ConvertLinear(distance, (LinearUnit)inUnit, (LinearUnit)outUnit),
				var x => throw new ArgumentOutOfRangeException(nameof(inUnit), $"Wrong {nameof(inUnit.UnitType)} {x}"), };
		}

		public static double ConvertFromSpatialReference(double distance, ArcGIS.Core.Geometry.Unit inUnit, SpatialReference outSr)
		{
			ArgumentNullException.ThrowIfNull(inUnit, nameof(inUnit));
			ArgumentNullException.ThrowIfNull(outSr, nameof(outSr));
			if (outSr.IsProjected)
			{
				LinearUnit crsLinUnit = (LinearUnit)outSr.Unit;
				double tempDist = ConvertBetweenUnits(distance, inUnit, LinearUnit.Meters);
				// With a ConversionFactor of 0.3048, 1000 meters becomes about 3280.8 units of the
				// reference.
				return tempDist / crsLinUnit.ConversionFactor;
			}
			else if (outSr.IsGeographic)
			{
				AngularUnit crsAngUnit = (AngularUnit)outSr.Unit;
				double tempDist = ConvertBetweenUnits(distance, inUnit, AngularUnit.Degrees);
				return tempDist * (0.017453292519943295 / crsAngUnit.ConversionFactor);
			}
			// A reference that is neither projected nor geographic leaves the value unchanged.
			return distance;
		}

		public static double ConvertToSpatialReference(double distance, SpatialReference inSr, ArcGIS.Core.Geometry.Unit outUnit)
		{
			ArgumentNullException.ThrowIfNull(inSr, nameof(inSr));
			ArgumentNullException.ThrowIfNull(outUnit, nameof(outUnit));
			if (inSr.IsProjected)
			{
				LinearUnit crsLinUnit = (LinearUnit)inSr.Unit;
				double tempDist = ConvertBetweenUnits(distance, LinearUnit.Meters, outUnit);
				// With a factor of 0.3048 and meters as outUnit, 3280.8 becomes about 1000, the
				// reverse of the ConvertFromSpatialReference example.
				return tempDist * crsLinUnit.ConversionFactor;
			}
			else if (inSr.IsGeographic)
			{
				AngularUnit crsAngUnit = (AngularUnit)inSr.Unit;
				double tempDist = ConvertBetweenUnits(distance, AngularUnit.Degrees, outUnit);
				return tempDist / (0.017453292519943295 / crsAngUnit.ConversionFactor);
			}
			return distance;
		}
	}

	internal sealed class ColorPresets : IColorPalette
	{
		private ColorPresets() { }

		private static readonly IColorPalette InstanceValue = new ColorPresets();

		public static IColorPalette Instance => InstanceValue;

		/// <summary>
		/// Each access builds a new color object, and alpha 100 is the default used for every
		/// preset.
		/// </summary>
		public CIMColor Black => MakeRgb(r: 0, g: 0, b: 0, alpha: 100);

		public CIMColor White => MakeRgb(r: 255, g: 255, b: 255, alpha: 100);

		public CIMRGBColor MakeRgb(double r, double g, double b, double alpha = 100)
		{
			CIMRGBColor result = new() {
				R = (float)r, G = (float)g,
				B = (float)b, Alpha = (float)alpha, };
			return result;
		}
	}
}
