// Stand-in for the GIS host's SDK: a block of raster cells, a plane per band: its values (an array indexed [column, row]) and
// no-data mask (true where a cell holds data), held and handed back.
using System;

namespace ArcGIS.Core.Data.Raster {
	public class PixelBlock {
		private readonly Array[] _planes;
		private readonly bool[][] _masks;

		internal PixelBlock(int width, int height, int planeCount) {
			_planes = new Array[planeCount];
			_masks = new bool[planeCount][];
			for (int plane = 0; plane < planeCount; plane++) {
				_planes[plane] = new object[width, height];
				_masks[plane] = new bool[width * height];
				Array.Fill(_masks[plane], true);
			}
		}

		public int GetWidth() => _planes.Length == 0 ? 0 : _planes[0].GetLength(0);

		public int GetHeight() => _planes.Length == 0 ? 0 : _planes[0].GetLength(1);

		public int GetPlaneCount() => _planes.Length;

		public Array GetPixelData(int plane, bool copy) => copy ? (Array)_planes[plane].Clone() : _planes[plane];

		public void SetPixelData(int plane, Array data) => _planes[plane] = data;

		// The mask runs row by row: (column, row) is at row * width + column.
		public void SetNoDataMask(int plane, bool[] mask) => _masks[plane] = mask;

		public byte GetNoDataMaskValue(int plane, int column, int row) => _masks[plane][row * GetWidth() + column] ? (byte)1 : (byte)0;

		internal object GetValue(int plane, int column, int row) => _planes[plane].GetValue(column, row);

		internal void SetCell(int plane, int column, int row, object value) {
			_planes[plane].SetValue(value, column, row);
			_masks[plane][row * GetWidth() + column] = value != null;
		}
	}
}
