/*
 * Turns a raster layer or dataset into KML ground overlays, cut into tiles of up to 1024 pixels.
 * ExportLayer and ExportDataset obtain a Raster and pass it with this exporter to acue.efnw.
 * ExportRaster measures the raster, finds the pixel window to export, writes a temporary copy and
 * creates the output folder. It then fills a TileSpec and a TileGrid for EnumerateTiles, which
 * crops each tile from one shared bitmap, writes it as an image file and yields an overlay placed
 * by its corner coordinates. The tile counter and draw order are fields, so they carry on across
 * every export made by one instance.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using ArcGIS.Core.CIM;
using ArcGIS.Core.Data;
using ArcGIS.Core.Data.Raster;
using ArcGIS.Core.Geometry;
using ArcGIS.Desktop.Mapping;
using SoldeVik.KML;
using SoldeVik.TelroDor.Core;

namespace SoldeVik.TelroDor.Internal;

internal sealed class RasterKmlExporter
{
	private readonly ExportOptions2 options;

	/// <summary>
	/// Not readonly: replaced per layer when the altitude type is LAYER, and cleared by
	/// ExportDataset in that case.
	/// </summary>
	private AltitudeOptions altitudeOptions;

	private readonly Geometry clipGeometry;

	private readonly ISymbolEditor symbolEditor;

	private AltitudeMode altitudeMode;

	private double altitude;

	/// <summary>
	/// Starts at 0 and drops by one after each ExportRaster call; every overlay of one raster takes
	/// the current value.
	/// </summary>
	private int drawOrder;

	/// <summary>
	/// Set to 0 only here and incremented per tile, so tile names keep counting across rasters
	/// exported by this instance.
	/// </summary>
	private int tileIndex;

	private readonly SpatialReference spatialReference = InstanceHolder3382.eegk();

	internal RasterKmlExporter(ExportOptions2 options, Geometry clipGeometry, ISymbolEditor symbolEditor)
	{
		this.options = options;
		this.clipGeometry = clipGeometry;
		tileIndex = 0;
		drawOrder = 0;
		altitudeOptions = InstanceHolder4412.eeoi(this.options);
		this.symbolEditor = symbolEditor;
	}

	internal List<KmlFeature> ExportLayer(BasicRasterLayer layer, ICancelTracker cancelTracker)
	{
		// A null or not-connected layer gives null rather than an empty list.
		if (layer == null || acuc.efns(layer) != ConnectionStatus.Connected)
		{
			return null;
		}
		string name = LayerNameReader.GetName(layer);
		wei.dsiq(cancelTracker);
		InstanceHolder13512.dtgq(cancelTracker, name);
		// With layer-based altitude, the layer's own definition supplies the options, and they
		// remain for later exports until replaced.
		if (InstanceHolder4392.eeoe(InstanceHolder3942.eeks(options)) == KmlAltitudeType.LAYER)
		{
			altitudeOptions = acud.efnu(SingletonHolder01612.drju(layer));
		}
		Raster raster = SelfHolder1352.dutk(layer);
		return acue.efnw(this, raster, name, cancelTracker);
	}

	internal static AltitudeOptions CreateDefaultAltitudeOptions(CIMBaseLayer layer)
	{
		// The unit comes from the layer's 3D properties; SelfHolder3872.dvmu supplies it when
		// there are no properties or they give no unit.
		double height = InstanceHolder511.eets(InstanceHolder510.eetq(layer));
		CIM3DLayerProperties properties = InstanceHolder512.eetu(layer);
		Unit unit = ((properties != null) ? InstanceHolder514.eety(properties) : null);
		if (unit == null)
		{
			unit = SelfHolder3872.dvmu();
		}
		AltitudeOptions result = InstanceHolder3522.eehm();
		InstanceHolder515.eeua(result, InstanceHolder1992.edvs(unit, height));
		InstanceHolder3562.eehu(result, unit);
		InstanceHolder3572.eehw(result, AltitudeMode.ClampToGround);
		return result;
	}

	internal List<KmlFeature> ExportDataset(BasicRasterDataset dataset, ICancelTracker cancelTracker)
	{
		// Datasets have no layer definition, so layer-based altitude is cleared and ExportRaster
		// falls back to ClampToGround at 0.
		if (InstanceHolder4392.eeoe(InstanceHolder3942.eeks(options)) == KmlAltitudeType.LAYER)
		{
			altitudeOptions = null;
		}
		Raster raster = acuf.efny(dataset);
		// The raster is disposed here even if the export throws or is cancelled.
		try
		{
			string name = DatasetNameResolver.drgc(dataset);
			wei.dsiq(cancelTracker);
			InstanceHolder13512.dtgq(cancelTracker, name);
			return acue.efnw(this, raster, name, cancelTracker);
		}
		finally
		{
			if (raster != null)
			{
				raster.Dispose();
			}
		}
	}

	/// <summary>
	/// Returns null for a raster with zero width or height, or one whose extent cannot be projected
	/// to spatialReference.
	/// </summary>
	internal List<KmlFeature> ExportRaster(Raster raster, string name, ICancelTracker cancelTracker)
	{
		int width = SelfHolder2622.dvde(raster);
		int height = SelfHolder1882.duxm(raster);
		if (height == 0 || width == 0)
		{
			return null;
		}
		Envelope extent = GeometryExtensions.ProjectTo<Envelope>(SelfHolder1872.duxk(raster), spatialReference);
		if (extent == null)
		{
			return null;
		}
		string format = ((acsa.efjo(InstanceHolder3942.eeks(options)) == default) ? StringResourceDecoder.Decrypt("", 61808) : StringResourceDecoder.Decrypt("", 62729));
		acug.efoa(raster, spatialReference);
		string tempDirectory = acuh.efoc();
		string imagePath = acui.efoe(raster, tempDirectory, format);
		PixelGrid grid = acuj.efog(width, height, extent);
		List<KmlFeature> features = InstanceHolder4162.eemk();
		// Clipping applies only when a clip geometry was given and the option flag is set; the
		// extent then becomes acrz.efjm of itself and the clip geometry's projected envelope.
		if (clipGeometry != null && InstanceHolder3952.eeku(InstanceHolder3942.eeks(options)))
		{
			extent = acrz.efjm(extent, GeometryExtensions.ProjectTo<Envelope>(InstanceHolder27711.dtro(clipGeometry), spatialReference));
		}
		var (minColumn, minRow) = acuk.efoi(grid, InstanceHolder28011.dtru(extent), InstanceHolder27911.dtrs(extent));
		var (maxColumn, maxRow) = acuk.efoi(grid, InstanceHolder27811.dtrq(extent), InstanceHolder28111.dtrw(extent));
		// A -1 from acuk.efoi for a corner is replaced by the first or last pixel index, so a
		// corner that yields -1 takes the raster edge on that side.
		minColumn = ((minColumn == -1) ? 0 : minColumn);
		minRow = ((minRow != -1) ? minRow : 0);
		maxColumn = ((maxColumn == -1) ? (width - 1) : maxColumn);
		maxRow = ((maxRow == -1) ? (height - 1) : maxRow);
		int columns = maxColumn - minColumn;
		int rows = maxRow - minRow;
		FileReference output = acul.efok(symbolEditor);
		// The output folder is created when it does not exist, before any tile file is written.
		if (!InstanceHolder4717.cuhq(InstanceHolder4182.eemo(output)))
		{
			StaticInstanceHolder419.crbw(InstanceHolder4182.eemo(output));
		}
		TileGrid tiles = acum.efom(columns, rows, 1024);
		// Without altitude options, overlays are clamped to ground at altitude 0; otherwise
		// altitude is InstanceHolder1992.edvs over two option values plus a third.
		altitudeMode = ((altitudeOptions != null) ? ((AltitudeMode)InstanceHolder4512.eepc(altitudeOptions)) : AltitudeMode.ClampToGround);
		altitude = ((altitudeOptions != null) ? (InstanceHolder1992.edvs(InstanceHolder4432.eeom(altitudeOptions), InstanceHolder4452.eeoq(altitudeOptions)) + InstanceHolder4462.eeos(altitudeOptions)) : 0.0);
		TileSpec spec = acun.efoo();
		acuo.efoq(spec, imagePath);
		acup.efos(spec, format);
		acuq.efou(spec, columns);
		acur.efow(spec, rows);
		acus.efoy(spec, minColumn);
		acut.efpa(spec, minRow);
		IEnumerable<GroundOverlay> overlays = acuu.efpc(this, grid, spec, tiles, cancelTracker);
		InstanceHolder4832.eero(features, overlays);
		try
		{
			actw.efng(tempDirectory, true);
		}
		catch (Exception)
		{
		}
		// Cancellation is checked again after the tiles are handed to eero, and raised with the
		// exception acuv.efpe returns instead of giving a partial list.
		if (aabo.eacq(cancelTracker))
		{
			throw acuv.efpe();
		}
		drawOrder--;
		return features;
	}

	/// <summary>
	/// Runs as an iterator, so no tile is written until the caller enumerates it; the shared bitmap
	/// is disposed when enumeration ends or the enumerator is disposed.
	/// </summary>
	internal IEnumerable<GroundOverlay> EnumerateTiles(PixelGrid grid, TileSpec spec, TileGrid tiles, ICancelTracker cancelTracker)
	{
		string format = acvf.efpy(spec);
		ImageFormat imageFormat = (SingletonHolder2835.cobp(format, StringResourceDecoder.Decrypt("", 57469)) ? ImageFormatDefaults.dqyg() : JpegFormatProvider.dqyi());
		string extension = SingletonHolder1515.cnrl(StringResourceDecoder.Decrypt("", 63330), NameFormatter.Format(format));
		int width = acvg.efqa(spec);
		int height = acvh.efqc(spec);
		int offsetX = acvi.efqe(spec);
		int offsetY = acvj.efqg(spec);
		Bitmap bitmap = acvl.efqk(acvk.efqi(spec));
		try
		{
			bool isLastTile = false;
			int column = 0;
			int row = 0;
			// Cancellation is polled before each tile; when it fires, the loop ends quietly and no
			// more overlays are yielded.
			while (!aabo.eacq(cancelTracker))
			{
				PixelBounds bounds = acvm.efqm(tiles, column, row);
				column++;
				tileIndex++;
				// Tiles go left to right; a tile whose XMax reaches width ends the row, and one
				// that also reaches height is the last. For a 2500×1500 window with 1024-pixel
				// tiles, row 0 ends at column 2 (XMax 2500), and the tile at row 1, column 2
				// reaches YMax 1500, giving six tiles.
				if (acvn.efqo(bounds) == width && acvo.efqq(bounds) == height)
				{
					isLastTile = true;
				}
				if (acvn.efqo(bounds) == width)
				{
					row++;
					column = 0;
				}
				string tileName = SingletonHolder3345.cofo(ref tileIndex, SingletonHolder4055.cypi());
				string fileName = SingletonHolder1515.cnrl(tileName, extension);
				FileReference.ItemTarget target = acqi.efge(symbolEditor, fileName);
				FileStream stream = SingletonHolder1019.dijk(actd.eflu(target));
				try
				{
					// Tile bounds are relative to the window, so offsetX and offsetY shift them
					// into the source bitmap; XMax and YMax are exclusive ends, since width is
					// XMax minus XMin.
					Rectangle region = new Rectangle(acvp.efqs(bounds) + offsetX, acvq.efqu(bounds) + offsetY, acvn.efqo(bounds) - acvp.efqs(bounds), acvo.efqq(bounds) - acvq.efqu(bounds));
					Bitmap tile = acvs.efqy(bitmap, region, acvr.efqw(bitmap));
					try
					{
						acvt.efra(tile, stream, imageFormat);
					}
					finally
					{
						// The tile bitmap and its file stream are disposed even when encoding
						// fails.
						if (tile != null)
						{
							tile.Dispose();
						}
					}
				}
				finally
				{
					if (stream != null)
					{
						stream.Dispose();
					}
				}
				// The tile's top-left pixel gives west and north, and its bottom-right pixel gives
				// east and south, both through the same grid and offsets used for cropping.
				var (west, north) = acvu.efrc(grid, acvp.efqs(bounds) + offsetX, acvq.efqu(bounds) + offsetY);
				var (east, south) = acvu.efrc(grid, acvn.efqo(bounds) + offsetX, acvo.efqq(bounds) + offsetY);
				GroundOverlay overlay = acso.efkq();
				InstanceHolder4122.eemc(overlay, tileName);
				Icon icon = acqm.efgm();
				acqo.efgq(icon, acqn.efgo(target));
				acsp.efks(overlay, icon);
				LatLonBox box = acsr.efkw();
				acss.efky(box, north);
				acst.efla(box, south);
				acsu.eflc(box, east);
				acsv.efle(box, west);
				acsw.eflg(overlay, box);
				acsq.efku(overlay, drawOrder);
				acvv.efre(overlay, altitudeMode);
				acvw.efrg(overlay, altitude);
				yield return overlay;
				if (isLastTile)
				{
					break;
				}
			}
		}
		finally
		{
			if (bitmap != null)
			{
				bitmap.Dispose();
			}
		}
	}

	internal static string CreateTempDirectory()
	{
		string value = SharedHolder331.dcyd();
		string value2 = actl.efmk();
		string text = Slot153.cotu(value, value2);
		StaticInstanceHolder419.crbw(text);
		return text;
	}

	/// <summary>
	/// Writes the raster as a dataset named from a decoded prefix plus the format extension in the
	/// folder given by path, and returns that file's full path; the dataset and datastore are
	/// disposed before the method returns.
	/// </summary>
	internal static string CreateTemporaryRaster(Raster raster, string path, string format)
	{
		FileSystemDatastore fileSystemDatastore = new FileSystemDatastore(new FileSystemConnectionPath(SingletonHolder0774.cnlt(path), FileSystemDatastoreType.Raster));
		try
		{
			string name = SingletonHolder1515.cnrl(StringResourceDecoder.Decrypt("", 59267), NameFormatter.Format(format));
			RasterDataset dataset = RasterDatasetCreator.efpi(raster, name, fileSystemDatastore, format, null);
			try
			{
				return Slot153.cotu(path, name);
			}
			finally
			{
				if (dataset != null)
				{
					dataset.Dispose();
				}
			}
		}
		finally
		{
			if (fileSystemDatastore != null)
			{
				fileSystemDatastore.Dispose();
			}
		}
	}

	/// <summary>
	/// Plain mutable holder with no validation; each property stores what it is given.
	/// </summary>
	public class TileSpec
	{
		private string path;

		private string format;

		private int width;

		private int height;

		private int minColumn;

		private int minRow;

		public string Path
		{
			get
			{
				return path;
			}
			set
			{
				path = value;
			}
		}

		public string Format
		{
			get
			{
				return format;
			}
			set
			{
				format = value;
			}
		}

		public int Width
		{
			get
			{
				return width;
			}
			set
			{
				width = value;
			}
		}

		public int Height
		{
			get
			{
				return height;
			}
			set
			{
				height = value;
			}
		}

		public int MinColumn
		{
			get
			{
				return minColumn;
			}
			set
			{
				minColumn = value;
			}
		}

		public int MinRow
		{
			get
			{
				return minRow;
			}
			set
			{
				minRow = value;
			}
		}
	}

	internal class TileGrid
	{
		private readonly int width;

		private readonly int height;

		private readonly int tileSize;

		internal TileGrid(int width, int height, int tileSize)
		{
			this.width = width;
			this.height = height;
			this.tileSize = tileSize;
		}

		/// <summary>
		/// The start and end of a tile are its index times tileSize and the next index times
		/// tileSize, after acuy.efpk, and each is clamped to the grid size. For width 2500 and
		/// tileSize 1024, column 2 runs from 2048 to 2500, not to 3072.
		/// </summary>
		internal PixelBounds GetTileBounds(int column, int row)
		{
			int num = acuy.efpk(column * tileSize);
			int num2 = acuy.efpk(row * tileSize);
			int num3 = acuy.efpk((column + 1) * tileSize);
			int num4 = acuy.efpk((row + 1) * tileSize);
			PixelBounds val = acuz.efpm();
			val.XMin = ((num <= width) ? num : width);
			val.XMax = ((num3 <= width) ? num3 : width);
			val.YMin = ((num2 <= height) ? num2 : height);
			val.YMax = ((num4 <= height) ? num4 : height);
			return val;
		}
	}

	/// <summary>
	/// Pixel rectangle relative to the export window, with exclusive maxima; an empty constructor
	/// leaves all four at 0.
	/// </summary>
	internal class PixelBounds
	{
		private int xMin;

		private int xMax;

		private int yMin;

		private int yMax;

		internal PixelBounds()
		{
		}

		internal int XMin
		{
			get
			{
				return xMin;
			}
			set
			{
				xMin = value;
			}
		}

		internal int XMax
		{
			get
			{
				return xMax;
			}
			set
			{
				xMax = value;
			}
		}

		internal int YMin
		{
			get
			{
				return yMin;
			}
			set
			{
				yMin = value;
			}
		}

		internal int YMax
		{
			get
			{
				return yMax;
			}
			set
			{
				yMax = value;
			}
		}
	}
}
