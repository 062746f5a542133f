// Stand-in for the GIS host's SDK: a band of a raster dataset.
using System;

namespace ArcGIS.Core.Data.Raster {
	public class RasterBand : IDisposable {
		public RasterBand(string name) {
			Name = name;
		}

		public string Name { get; }

		public void Dispose() {
		}
	}
}
