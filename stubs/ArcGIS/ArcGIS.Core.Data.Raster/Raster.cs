// Stand-in for the GIS host's SDK: a raster: its size and cell values, held and handed back.
using System;

namespace ArcGIS.Core.Data.Raster {
	public class Raster : IDisposable {
		private readonly object[,,] _values;

		public Raster(int width, int height, int bandCount) {
			_values = new object[bandCount, height, width];
		}

		public int GetWidth() => _values.GetLength(2);

		public int GetHeight() => _values.GetLength(1);

		public int GetBandCount() => _values.GetLength(0);

		public object GetPixelValue(int bandIndex, int columnIndex, int rowIndex) => _values[bandIndex, rowIndex, columnIndex];

		public void Dispose() {
		}
	}
}
