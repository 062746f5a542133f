// Stand-in for the GIS host's SDK: a unit of measure, its name and factor to the base unit (metres, radians); read from a unit's well-known text by the unit kinds' factories.
namespace ArcGIS.Core.Geometry {
	public abstract class Unit {
		internal Unit(int factoryCode, string name, double conversionFactor) { FactoryCode = factoryCode; Name = name; ConversionFactor = conversionFactor; }
		public int FactoryCode { get; }
		public string Name { get; }
		public double ConversionFactor { get; }
		public abstract UnitType UnitType { get; }

		// Reads UNIT["<name>",<factor>] with an optional AUTHORITY["EPSG",<code>] part (the factory code; 0 without one).
		internal static (string Name, double Factor, int Code) ParseWkt(string unitWkt) {
			var match = System.Text.RegularExpressions.Regex.Match(unitWkt ?? string.Empty,
				@"^\s*UNIT\s*\[\s*""([^""]*)""\s*,\s*([-+0-9.eE]+)\s*(?:,\s*AUTHORITY\s*\[\s*""[^""]*""\s*,\s*""?(\d+)""?\s*\]\s*)?\]\s*$");
			if (!match.Success) throw new System.ArgumentException("Not a unit's well-known text: " + unitWkt, nameof(unitWkt));
			return (match.Groups[1].Value, double.Parse(match.Groups[2].Value, System.Globalization.CultureInfo.InvariantCulture),
				match.Groups[3].Success ? int.Parse(match.Groups[3].Value, System.Globalization.CultureInfo.InvariantCulture) : 0);
		}
	}
}
