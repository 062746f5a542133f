/*
 * Helpers for ArcGIS Pro rasters: they read datasets and bands from layers and rasters, map map
 * coordinates to pixels, size output grids, resize a raster while scaling its extent, convert
 * between raster types, suffixes and display names, and pack bit arrays into bytes. All members
 * are static and share no state.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using ArcGIS.Core.Data.Raster;
using ArcGIS.Core.Geometry;
using ArcGIS.Desktop.Mapping;
using SoldeVik.TelroDor.ArcGISPro;

namespace SoldeVik.TelroDor.Internal
{
	///<summary>Helper functions dealing with Raster layers.</summary>
	static class RasterExtensions
	{
		/// <summary>
		/// Returns null when the layer is null or not connected. The temporary Raster is disposed
		/// in the finally block, but the dataset obtained from it is still returned to the caller.
		/// </summary>
		public static BasicRasterDataset GetDataset(this BasicRasterLayer layer)
		{
			if (layer == null) return null;
			if (layer.ConnectionStatus != ConnectionStatus.Connected) return null;
			Raster raster = layer.GetRaster();
			try {
				return raster != null ? raster.GetRasterDataset() : null;
			} finally {
				if (raster != null) raster.Dispose();
			}
		}

		/// <summary>
		/// Yields bands lazily, so the null check and the band count run only when enumeration
		/// starts, not when the method is called.
		/// </summary>
		public static IEnumerable<RasterBand> GetBands(this Raster raster)
		{
			if (raster == null) yield break;
			int count = raster.GetBandCount();
			for (int i = 0; i < count; i++) yield return raster.GetBand(i);
		}

		public static IEnumerable<RasterBand> GetDatasetBands(this RasterDataset raster)
		{
			if (raster == null) yield break;
			int count = raster.GetBandCount();
			for (int i = 0; i < count; i++) yield return raster.GetBand(i);
		}

		/// <summary>
		/// If the path lacks the decoded marker, the band name wrapped in the decoded prefix and
		/// suffix is removed from the file name without extension. Otherwise the dot-separated path
		/// segments are joined up to the first segment equal to the decoded stop value.
		/// </summary>
		public static string GetBandSourceName(this RasterBand r)
		{
			var name = DatasetNameResolver.GetBandName(r);
			var path = r.GetPath().OriginalString;
			if (!path.Contains(StringResourceDecoder.Decrypt("", 59955)))
				return Path.GetFileNameWithoutExtension(path).Replace(StringResourceDecoder.Decrypt("", 57843) + name + StringResourceDecoder.Decrypt("", 58318), "");
			return string.Join(StringResourceDecoder.Decrypt("", 59916), path.Split('.').TakeWhile(e => e != StringResourceDecoder.Decrypt("", 57908)));
		}

		/// <summary>
		/// Column counts from XMin and row counts down from YMax. The int cast truncates toward
		/// zero, so a point just outside the left or top edge still maps to 0.
		/// </summary>
		public static Tuple<int, int> ToPixelCoordinates(this Raster r, double x, double y)
		{
			var p = r.GetMeanCellSize();
			var i = r.GetExtent();
			return Tuple.Create((int)((x - i.XMin) / p.Item1), (int)((i.YMax - y) / p.Item2));
		}

		/// <summary>
		/// Calculates the number of columns and rows for the given extent and cell size. The longer side is limited to <paramref name="max"/> and the other side follows the ratio.
		/// </summary>
		public static Tuple<int, int> ComputeGridDimensions(double w, double h, double cellsize, int max = Int32.MaxValue)
		{
			// Example: w=1000, h=500, cellsize=1, max=200 gives 1000x500, ratio 2, so width is
			// capped at 200 and height becomes 100. When h is 0 the ratio is infinite and the
			// width branch applies; when both are 0 the ratio is NaN and neither branch caps.
			int outw;
			int outh;
			double ratio;
			if (cellsize <= 0) return Tuple.Create(0, 0);
			outw = (int)Math.Round(w / cellsize);
			outh = (int)Math.Round(h / cellsize);
			ratio = w / h;
			if (ratio >= 1)
			{
				if (outw > max)
				{
					outw = max;
					outh = (int)Math.Round(outw / ratio);
				}
			}
			else if (ratio < 1)
			{
				if (outh > max)
				{
					outh = max;
					outw = (int)Math.Round(outh * ratio);
				}
			}
			// Each side is at least 1, even when rounding gives 0.
			return Tuple.Create(Math.Max(outw, 1), Math.Max(outh, 1));
		}

		/// <summary>
		/// Old dimensions are read before the new ones are set, because they give the scale
		/// factors. With asRatio true the extent is scaled by the same factor as each dimension,
		/// e.g. 100 to 200 columns doubles the width, so the extent per pixel stays as before.
		/// </summary>
		public static void SetSize(this Raster raster, int width, int height) {
			var owidth = raster.GetWidth();
			int oheight = raster.GetHeight();
			raster.SetWidth(width);
			raster.SetHeight(height);
			var oenve = new EnvelopeBuilderEx(raster.GetExtent());
			oenve.Expand((double)width / (double)owidth, (double)height / (double)oheight, true);
			raster.SetExtent(oenve.ToGeometry());
		}

		public static string GetFileSuffix(this RasterType rasterType)
		{
			switch (rasterType)
			{
				case RasterType.ESRI_GRID:
					return string.Empty;
				case RasterType.TIFF:
					return ".tif";
				case RasterType.ERDAS_IMAGINE:
					return ".img";
			}

			// Unlisted types get an empty suffix, whereas GetFormatDisplayName throws for them.
			return string.Empty;
		}

		public static RasterType ParseRasterType(string fileName)
		{
			// Leading dots are trimmed, so ".tif" and "tif" compare the same. Any value that
			// matches nothing, a full file name included, falls back to ESRI_GRID.
			string extension = fileName.TrimStart('.');
			if (extension.EqualsIgnoreCase(StringResourceDecoder.Decrypt("", 63098)))
			{
				return RasterType.ERDAS_IMAGINE;
			}
			if (extension.EqualsIgnoreCase(StringResourceDecoder.Decrypt("", 60558)) || extension.EqualsIgnoreCase(StringResourceDecoder.Decrypt("", 59840)))
			{
				return RasterType.TIFF;
			}
			return RasterType.ESRI_GRID;
		}

		public static string GetFormatDisplayName(this RasterType rasterType)
		{
			switch (rasterType)
			{
				case RasterType.ESRI_GRID:
					return StringResourceDecoder.Decrypt("", 62650);
				case RasterType.TIFF:
					return StringResourceDecoder.Decrypt("", 62344);
				case RasterType.ERDAS_IMAGINE:
					return StringResourceDecoder.Decrypt("", 63234);
				default:
					throw new ArgumentOutOfRangeException(nameof(rasterType), rasterType, null);
			}
		}

		/// <summary>
		/// Bits are packed most significant first. For 10 bits with bits 0 and 9 set, the result is
		/// two bytes: 128 and 64.
		/// </summary>
		public static byte[] PackBitsToBytes(BitArray ba)
		{
			int length = ba.Length;
			byte[] array = new byte[(int)Math.Ceiling(length / 8.0)];
			for (int i = 0; i < length; i++)
			{
				if (ba.Get(i))
					array[i / 8] += (byte)Math.Pow(2, 7 - (i % 8));
			}
			return array;
		}

		public static bool IsSupportedFormat(string folder, string name)
		{
			// Requires the decoded suffix and a combined folder and name path of at most 128
			// characters.
			return name.EndsWith(StringResourceDecoder.Decrypt("", 57360)) && Path.Combine(folder, name).Length <= 128;
		}

		public static class RasterFormatNames
		{
			public const string ImagineImageFormat = "IMAGINE Image";
			public const string TiffFormat = "TIFF";
			public const string GridFormat = "GRID";
			public const string JfifFormat = "JFIF";
			public const string JpgFormat = "JPG";
			public const string Jp2Format = "JP2";
			public const string BmpFormat = "BMP";
			public const string PngFormat = "PNG";
			public const string GifFormat = "GIF";
			public const string PixFormat = "PIX";
			public const string XpmFormat = "XPM";
			public const string MapFormat = "MAP";
			public const string MemFormat = "MEM";
			public const string Hdf4Format = "HDF4";
			public const string RstFormat = "RST";
			public const string BilFormat = "BIL";
			public const string BipFormat = "BIP";
			public const string BsqFormat = "BSQ";
			public const string EnviFormat = "ENVI";
			public const string GdbFormat = "GDB";
			public const string FileGeodatabaseRasterFormat = "File Geodatabase Raster";
			public const string PersonalGeodatabaseRasterFormat = "Personal Geodatabase Raster";
			public const string SdeRasterFormat = "SDE Raster";
		}
	}
}
