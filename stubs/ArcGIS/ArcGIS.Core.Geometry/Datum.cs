// Stand-in for the GIS host's SDK: the datum of a spatial reference, by the name its WKT gives.
namespace ArcGIS.Core.Geometry {
	public sealed class Datum {
		internal Datum(string name) {
			Name = name;
		}

		public string Name { get; }
	}
}
