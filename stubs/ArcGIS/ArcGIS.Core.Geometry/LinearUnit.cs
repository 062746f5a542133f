// Stand-in for the GIS host's SDK: the linear units the host knows by name; a unit's well-known text is written as CreateLinearUnit reads it.
using System;

namespace ArcGIS.Core.Geometry {
	public sealed class LinearUnit : Unit {
		internal LinearUnit(int factoryCode, string name, double conversionFactor) : base(factoryCode, name, conversionFactor) { }
		public double ConvertTo(double value, LinearUnit target) => value * ConversionFactor / target.ConversionFactor;
		public override UnitType UnitType => UnitType.Linear;
		public double MetersPerUnit => ConversionFactor;
		public double ConvertToMeters(double value) => value * ConversionFactor;
		public string Wkt => FormattableString.Invariant($"UNIT[\"{Name}\",{ConversionFactor:R}") + (FactoryCode != 0 ? FormattableString.Invariant($",AUTHORITY[\"EPSG\",{FactoryCode}]]") : "]");
		public static LinearUnit Meters { get; } = new LinearUnit(9001, "Meter", 1.0);
		public static LinearUnit Feet { get; } = new LinearUnit(9002, "Foot", 0.3048);
		// UNIT["<name>",<metres per unit>] (an AUTHORITY part gives the factory code).
		public static LinearUnit CreateLinearUnit(string unitWkt) {
			var (name, factor, code) = ParseWkt(unitWkt);
			return new LinearUnit(code, name, factor);
		}
	}
}
