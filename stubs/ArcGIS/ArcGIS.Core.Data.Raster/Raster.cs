// Stand-in for the GIS host's SDK: a raster: its size, extent, spatial reference, no-data values and cell values, held and handed
// back; pixel blocks are written into and read from the cells (row 0 at the top of the extent). No raster engine stands behind it.
using System;
using System.Linq;
using ArcGIS.Core.Data;
using ArcGIS.Core.Geometry;

namespace ArcGIS.Core.Data.Raster {
	public class Raster : IDisposable {
		private object[,,] _values;
		private Envelope _extent;
		private SpatialReference _spatialReference;
		private object _noDataValue;

		public Raster(int width, int height, int bandCount) {
			_values = new object[bandCount, height, width];
		}

		public int GetWidth() => _values.GetLength(2);

		public int GetHeight() => _values.GetLength(1);

		public int GetBandCount() => _values.GetLength(0);

		// The raster dataset that handed it back, or null.
		internal RasterDataset RasterDataset { get; set; }

		public RasterDataset GetRasterDataset() => RasterDataset;

		// The band of its dataset (a band of no dataset when it has none).
		public RasterBand GetBand(int index) => RasterDataset?.GetBand(index) ?? (index >= 0 && index < GetBandCount() ? new RasterBand($"Band_{index + 1}") : null);

		public object GetPixelValue(int bandIndex, int columnIndex, int rowIndex) => _values[bandIndex, rowIndex, columnIndex];

		// A new size keeps the extent; the cells start empty.
		public void SetDimensions(int width, int height) => _values = new object[GetBandCount(), height, width];

		public void SetWidth(int width) => SetDimensions(width, GetHeight());

		public void SetHeight(int height) => SetDimensions(GetWidth(), height);

		// The extent set, else one cell unit per cell from the origin.
		public Envelope GetExtent() => _extent ?? EnvelopeBuilderEx.CreateEnvelope(new Coordinate3D(0, 0, 0), new Coordinate3D(GetWidth(), GetHeight(), 0), _spatialReference);

		public void SetExtent(Envelope extent) => _extent = extent;

		public Tuple<double, double> GetMeanCellSize() {
			var extent = GetExtent();
			return Tuple.Create(extent.Width / GetWidth(), extent.Height / GetHeight());
		}

		public SpatialReference GetSpatialReference() => _spatialReference;

		public void SetSpatialReference(SpatialReference spatialReference) => _spatialReference = spatialReference;

		// One no-data value per band (an array), or null.
		public object GetNoDataValue() => _noDataValue;

		public void SetNoDataValue(object noDataValue) => _noDataValue = noDataValue;

		// The cell (column, row) that holds the point.
		public Tuple<int, int> MapToPixel(double x, double y) {
			var extent = GetExtent();
			var (cellWidth, cellHeight) = GetMeanCellSize();
			return Tuple.Create((int)Math.Floor((x - extent.XMin) / cellWidth), (int)Math.Floor((extent.YMax - y) / cellHeight));
		}

		// A raster of that one band: its cells, extent, spatial reference and no-data value.
		internal Raster CopyBand(int bandIndex) {
			var copy = new Raster(GetWidth(), GetHeight(), 1) { _extent = _extent, _spatialReference = _spatialReference,
				_noDataValue = _noDataValue is Array noData && bandIndex < noData.Length ? new[] { noData.GetValue(bandIndex) } : _noDataValue };
			for (int row = 0; row < GetHeight(); row++)
				for (int column = 0; column < GetWidth(); column++)
					copy._values[0, row, column] = _values[bandIndex, row, column];
			return copy;
		}

		public PixelBlock CreatePixelBlock(int width, int height) => new PixelBlock(width, height, GetBandCount());

		// The block's values go into the cells from (column, row); a value its mask marks as no data leaves the cell empty.
		public void Write(int column, int row, PixelBlock pixelBlock) {
			for (int plane = 0; plane < pixelBlock.GetPlaneCount() && plane < GetBandCount(); plane++)
				for (int r = 0; r < pixelBlock.GetHeight(); r++)
					for (int c = 0; c < pixelBlock.GetWidth(); c++)
						if (column + c < GetWidth() && row + r < GetHeight())
							_values[plane, row + r, column + c] = pixelBlock.GetNoDataMaskValue(plane, c, r) != 0 ? pixelBlock.GetValue(plane, c, r) : null;
		}

		// The block takes the cells' values from (column, row); an empty cell (or one outside the raster) is marked as no data.
		public void Read(int column, int row, PixelBlock pixelBlock) {
			for (int plane = 0; plane < pixelBlock.GetPlaneCount() && plane < GetBandCount(); plane++)
				for (int r = 0; r < pixelBlock.GetHeight(); r++)
					for (int c = 0; c < pixelBlock.GetWidth(); c++) {
						bool inside = column + c < GetWidth() && row + r < GetHeight() && column + c >= 0 && row + r >= 0;
						pixelBlock.SetCell(plane, c, r, inside ? _values[plane, row + r, column + c] : null);
					}
		}

		// A raster dataset of that name and format over this raster, added to the datastore (no file is written; a name already there fails).
		public RasterDataset SaveAs(string name, Datastore datastore, string format, RasterStorageDef storageDef = null) {
			if (datastore.Datasets.Any(dataset => string.Equals(dataset.GetName(), name, StringComparison.OrdinalIgnoreCase)))
				throw new InvalidOperationException($"A dataset named {name} is there already.");
			var saved = new RasterDataset(datastore, name, this, format);
			datastore.Add(saved);
			return saved;
		}

		public void Dispose() {
		}
	}
}
