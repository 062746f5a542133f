// Stand-in for the GIS host's SDK: an area unit, its name and factor to square metres.
namespace ArcGIS.Core.Geometry {
	public sealed class AreaUnit : Unit {
		internal AreaUnit(int factoryCode, string name, double conversionFactor) : base(factoryCode, name, conversionFactor) { }
		public double ConvertTo(double value, AreaUnit target) => value * ConversionFactor / target.ConversionFactor;
		public override UnitType UnitType => UnitType.Area;
	}
}
