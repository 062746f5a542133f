using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using ArcGIS.Core.Geometry;

namespace SoldeVik.TelroDor.Internal
{
    internal static class UnitCatalog
    {
        public static readonly IReadOnlyCollection<Units> MetricUnits = new[] { Units.Unknown, Units.Millimeters, Units.Decimeters, Units.Meters, Units.Kilometers };
        public static readonly IReadOnlyCollection<Units> LinearUnits = Enum.GetValues<Units>().Where(u => u != Units.Unknown && (int)u < (int)Units.Radian).ToArray();
        public static readonly IReadOnlyCollection<Units> GeographicUnits = Enum.GetValues<Units>().Where(u => u != Units.Unknown).ToArray();
        public static readonly IReadOnlyCollection<Units> AllUnits = Enum.GetValues<Units>();

        /// <summary>The angular units: those of a geographic coordinate system that aren't linear.</summary>
        public static readonly IReadOnlyCollection<Units> AngularUnits = GeographicUnits.Except(LinearUnits).ToArray();

        public static readonly IReadOnlyCollection<XtAreaUnits> AreaUnits = Enum.GetValues<XtAreaUnits>().Where(u => u != XtAreaUnits.UnknownAreaUnits).ToArray();
        public static readonly IReadOnlyCollection<XtAreaUnits> ExtendedAreaUnits;

        /// <summary>The units a projected coordinate system measures in: the linear ones.</summary>
        public static IReadOnlyCollection<Units> ProjectedUnits => LinearUnits;

        /// <summary>The area units offered while the coordinate system is unknown: all, the unknown unit among them.</summary>
        public static readonly IReadOnlyCollection<XtAreaUnits> DefaultAreaUnits = Enum.GetValues<XtAreaUnits>();

        /// <summary>The unit's factor to meters (linear units) or radians (angular units).</summary>
        public static double GetConversionFactor(Units unit) =>
            typeof(Units).GetField(unit.ToString()).GetCustomAttribute<ConversionFactorAttribute>().Factor;

        /// <summary>The host's unit for a member of <see cref="Units"/> (angular for the angular members, else linear); null for <see cref="Units.Unknown"/>.</summary>
        public static Unit ToUnit(Units unit)
        {
            if (unit == Units.Unknown)
                return null;
            string wkt = $"UNIT[\"{unit}\",{GetConversionFactor(unit).ToString(System.Globalization.CultureInfo.InvariantCulture)}]";
            return AngularUnits.Contains(unit) ? AngularUnit.CreateAngularUnit(wkt) : LinearUnit.CreateLinearUnit(wkt);
        }

        /// <summary>The member of <see cref="Units"/> whose conversion factor is the unit's, of the unit's kind; <see cref="Units.Unknown"/> if none.</summary>
        public static Units FromUnit(Unit unit)
        {
            if (unit is null)
                return Units.Unknown;
            var kind = unit is AngularUnit ? GeographicUnits.Except(LinearUnits) : LinearUnits;
            return kind.FirstOrDefault(u => Math.Abs(typeof(Units).GetField(u.ToString()).GetCustomAttribute<ConversionFactorAttribute>().Factor - unit.ConversionFactor) < 1e-12 * unit.ConversionFactor);
        }
    }
}
