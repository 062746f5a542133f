// Stand-in for the GIS host's SDK: a unit of measure, its name and factor to the base unit (metres, radians).
namespace ArcGIS.Core.Geometry {
	public abstract class Unit {
		internal Unit(int factoryCode, string name, double conversionFactor) { FactoryCode = factoryCode; Name = name; ConversionFactor = conversionFactor; }
		public int FactoryCode { get; }
		public string Name { get; }
		public double ConversionFactor { get; }
		public abstract UnitType UnitType { get; }
	}
}
