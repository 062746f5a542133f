// Stand-in for the GIS host's SDK: the linear units the host knows by name.
namespace ArcGIS.Core.Geometry {
	public sealed class LinearUnit : Unit {
		internal LinearUnit(int factoryCode, string name, double conversionFactor) : base(factoryCode, name, conversionFactor) { }
		public double ConvertTo(double value, LinearUnit target) => value * ConversionFactor / target.ConversionFactor;
		public override UnitType UnitType => UnitType.Linear;
		public double MetersPerUnit => ConversionFactor;
		public static LinearUnit Meters { get; } = new LinearUnit(9001, "Meter", 1.0);
		public static LinearUnit Feet { get; } = new LinearUnit(9002, "Foot", 0.3048);
	}
}
