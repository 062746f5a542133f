// Stand-in for the GIS host's SDK: the type of the cells of a raster.
namespace ArcGIS.Core.Data.Raster {
	public enum RasterPixelType {
		UNKNOWN = -1,
		U1 = 0,
		U2 = 1,
		U4 = 2,
		UCHAR = 3,
		CHAR = 4,
		USHORT = 5,
		SHORT = 6,
		ULONG = 7,
		LONG = 8,
		FLOAT = 9,
		DOUBLE = 10
	}
}
