// Stand-in for the GIS host's SDK: the angular units the host knows by name.
namespace ArcGIS.Core.Geometry {
	public sealed class AngularUnit : Unit {
		internal AngularUnit(int factoryCode, string name, double conversionFactor) : base(factoryCode, name, conversionFactor) { }
		public double ConvertTo(double value, AngularUnit target) => value * ConversionFactor / target.ConversionFactor;
		public override UnitType UnitType => UnitType.Angular;
		public double RadiansPerUnit => ConversionFactor;
		public static AngularUnit Degrees { get; } = new AngularUnit(9102, "Degree", 0.017453292519943295);
		// UNIT["<name>",<radians per unit>] (an AUTHORITY part gives the factory code).
		public static AngularUnit CreateAngularUnit(string unitWkt) {
			var (name, factor, code) = ParseWkt(unitWkt);
			return new AngularUnit(code, name, factor);
		}
	}
}
