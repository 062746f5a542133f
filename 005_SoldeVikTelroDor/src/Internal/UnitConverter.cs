/*
 * Converts numeric values between two units, and between a unit and a spatial reference's own
 * unit. ConvertBetweenUnits first requires both units to be non-null and of the same unit type,
 * then hands angular, area and linear values to type-specific conversions; anything else throws.
 * The two spatial-reference methods mirror each other. Projected references go through a meters
 * unit and the reference's meters per unit, geographic ones go through degrees and its radians per
 * unit, and any other reference returns the value unchanged.
 */
using System;
using System.Runtime.CompilerServices;
using ArcGIS.Core.Geometry;

namespace SoldeVik.TelroDor.Internal
{
	internal sealed class UnitConverter
	{
		public static double ConvertBetweenUnits(double value, Unit sourceUnit, Unit targetUnit)
		{
			// Both throw paths build their message in this handler; the constructor arguments are
			// only capacity hints for literal length and the number of holes.
			DefaultInterpolatedStringHandler message = default;
			ArgumentGuard.NotNull(sourceUnit, StringResourceDecoder.Decrypt("", 59046));
			ArgumentGuard.NotNull(targetUnit, StringResourceDecoder.Decrypt("", 59820));
			UnitType sourceType = SelfHolder3762.GetUnitType(sourceUnit);
			UnitType targetType = SelfHolder3762.GetUnitType(targetUnit);
			if (sourceType == targetType)
			{
				UnitType unitType = SelfHolder3762.GetUnitType(sourceUnit);
				switch (unitType)
				{
				case UnitType.Angular:
					return SelfHolder4082.ConvertAngular((AngularUnit)sourceUnit, value, (AngularUnit)targetUnit);
				case UnitType.Area:
					return SelfHolder4092.ConvertArea((AreaUnit)sourceUnit, value, (AreaUnit)targetUnit);
				case UnitType.Linear:
					return SelfHolder4102.ConvertLinear((LinearUnit)sourceUnit, value, (LinearUnit)targetUnit);
				}
				// Reached only when the shared unit type is not angular, area or linear; the
				// exception names the source argument.
				message = new DefaultInterpolatedStringHandler(22, 1);
				SingletonHolder1325.AppendLiteral(ref message, StringResourceDecoder.Decrypt("", 60895));
				message.AppendFormatted(SelfHolder3762.GetUnitType(sourceUnit));
				SingletonHolder1325.AppendLiteral(ref message, StringResourceDecoder.Decrypt("", 57936));
				throw SingletonHolder2776.CreateArgumentException(SingletonHolder1345.ToStringAndClear(ref message), StringResourceDecoder.Decrypt("", 59046));
			}
			// Mismatched unit types, such as linear against angular, end here with an exception
			// naming both units.
			message = new DefaultInterpolatedStringHandler(29, 2);
			SingletonHolder1325.AppendLiteral(ref message, StringResourceDecoder.Decrypt("", 63549));
			SingletonHolder1335.AppendFormatted(ref message, InstanceHolder05912.GetName(sourceUnit));
			SingletonHolder1325.AppendLiteral(ref message, StringResourceDecoder.Decrypt("", 63195));
			SingletonHolder1335.AppendFormatted(ref message, InstanceHolder05912.GetName(targetUnit));
			SingletonHolder1325.AppendLiteral(ref message, StringResourceDecoder.Decrypt("", 57936));
			throw StaticInstanceHolder340.CreateException(SingletonHolder1345.ToStringAndClear(ref message));
		}

		public static double ConvertUnitToSpatialReference(double value, Unit unit, SpatialReference spatialReference)
		{
			ArgumentGuard.NotNull(unit, StringResourceDecoder.Decrypt("", 58020));
			ArgumentGuard.NotNull(spatialReference, StringResourceDecoder.Decrypt("", 61162));
			if (SelfHolder4132.IsProjected(spatialReference))
			{
				LinearUnit linearUnit = (LinearUnit)InstanceHolder05813.GetUnit(spatialReference);
				// Example: if the conversion to meters gives 1000 and the reference's unit is
				// 0.3048 meters per unit, the result is 1000 / 0.3048 ≈ 3280.84.
				return SingletonHolder28412.Convert(value, unit, SelfHolder3872.GetMeters()) / InstanceHolder06012.GetMetersPerUnit(linearUnit);
			}
			if (SelfHolder4152.IsGeographic(spatialReference))
			{
				AngularUnit angularUnit = (AngularUnit)InstanceHolder05813.GetUnit(spatialReference);
				// This factor converts degrees to the reference's angular unit. For degrees (π/180
				// radians per unit) it is 1; for radians (1 per unit) it is π/180, so 90 becomes
				// about 1.5708.
				return SingletonHolder28412.Convert(value, unit, SelfHolder4162.GetDegrees()) * (Math.PI / 180.0 / InstanceHolder06112.GetRadiansPerUnit(angularUnit));
			}
			// References that are neither projected nor geographic leave the value untouched.
			return value;
		}

		public static double ConvertSpatialReferenceToUnit(double value, SpatialReference spatialReference, Unit unit)
		{
			ArgumentGuard.NotNull(spatialReference, StringResourceDecoder.Decrypt("", 61406));
			ArgumentGuard.NotNull(unit, StringResourceDecoder.Decrypt("", 60333));
			if (SelfHolder4132.IsProjected(spatialReference))
			{
				LinearUnit linearUnit = (LinearUnit)InstanceHolder05813.GetUnit(spatialReference);
				// Multiplies by meters per unit where the forward method divides; here the Convert
				// call runs from meters to the requested unit.
				return SingletonHolder28412.Convert(value, SelfHolder3872.GetMeters(), unit) * InstanceHolder06012.GetMetersPerUnit(linearUnit);
			}
			if (SelfHolder4152.IsGeographic(spatialReference))
			{
				AngularUnit angularUnit = (AngularUnit)InstanceHolder05813.GetUnit(spatialReference);
				// Divides by the same factor the forward geographic case multiplies by; for a
				// radian reference that factor is π/180.
				return SingletonHolder28412.Convert(value, SelfHolder4162.GetDegrees(), unit) / (Math.PI / 180.0 / InstanceHolder06112.GetRadiansPerUnit(angularUnit));
			}
			return value;
		}
	}
}
