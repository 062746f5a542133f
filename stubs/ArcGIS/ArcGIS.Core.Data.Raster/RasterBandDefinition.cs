// Stand-in for the GIS host's SDK: the definition of a raster band: the size, mean cell size, spatial reference of its dataset's raster
// and the type of the cells held (from the values written: none written or no raster -> UNKNOWN).
using System;
using System.Linq;
using ArcGIS.Core.Data;
using ArcGIS.Core.Geometry;

namespace ArcGIS.Core.Data.Raster {
	public class RasterBandDefinition : BasicRasterDatasetDefinition {
		private readonly Raster _raster;
		private readonly int _bandIndex;

		internal RasterBandDefinition(string name, Raster raster, int bandIndex) : base(name, DatasetType.RasterBand, raster) {
			_raster = raster;
			_bandIndex = bandIndex;
		}

		public int GetWidth() => _raster?.GetWidth() ?? 0;

		public int GetHeight() => _raster?.GetHeight() ?? 0;

		public Tuple<double, double> GetMeanCellSize() => _raster?.GetMeanCellSize();

		public RasterPixelType GetPixelType() {
			if (_raster == null || _bandIndex < 0 || _bandIndex >= _raster.GetBandCount()) return RasterPixelType.UNKNOWN;
			var value = Enumerable.Range(0, _raster.GetHeight()).SelectMany(row => Enumerable.Range(0, _raster.GetWidth()).Select(column => _raster.GetPixelValue(_bandIndex, column, row)))
				.FirstOrDefault(cell => cell != null);
			return value switch {
				byte => RasterPixelType.UCHAR,
				sbyte => RasterPixelType.CHAR,
				ushort => RasterPixelType.USHORT,
				short => RasterPixelType.SHORT,
				uint => RasterPixelType.ULONG,
				int => RasterPixelType.LONG,
				float => RasterPixelType.FLOAT,
				double => RasterPixelType.DOUBLE,
				_ => RasterPixelType.UNKNOWN
			};
		}
	}
}
