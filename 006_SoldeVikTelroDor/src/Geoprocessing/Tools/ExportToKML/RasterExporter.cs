/*
 * Cuts a georeferenced raster image into tiles of at most 1024 pixels and turns each tile into a
 * KML ground overlay. The constructor fixes the altitude settings and computes the tile list from
 * the MapGrid's extent, clipped to the geometries' extent when those are given. Export then crops
 * and saves each tile image, maps the tile's corner cells back to map coordinates and collects the
 * overlays. Finish has to run after Export to place the collected overlays in one folder of the
 * primary document. Tile ranges are kept relative to the start cell held in _startTileX and
 * _startTileY.
 */
using ArcGIS.Core.Geometry;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using SoldeVik.TelroDor.Internal;
using SoldeVik.KML;
using KmlIcon = SoldeVik.TelroDor.Internal.Icon;

namespace SoldeVik.TelroDor.Geoprocessing.Tools.ExportToKML
{

    public class RasterExporter
    {
        /// <summary>
        /// Mode and height written on every overlay; set once in the constructor.
        /// </summary>
        private AltitudeMode _altitudeMode;
        private double _altitudeMeters;

        /// <summary>
        /// Gets the total number of tiles.
        /// </summary>
        /// <value>
        /// The total number of tiles.
        /// </value>
        public int TilesCount
        {
            // Counts the precomputed tile list, so it equals how often Export invokes its
            // callback.
            get { return _tiles.Count(); }
        }

        private readonly ItemSource _itemSource;
        private readonly string _dir;
        private readonly string _imageFormat;
        private readonly MapGrid _dataset;

        /// <summary>
        /// Gets the raster path.
        /// </summary>
        /// <returns></returns>
        public string GetRasterPath()
        {
            // The temporary folder is created on the first call and reused afterwards; Export
            // deletes it when done.
            if (_rasterPath == null)
            {
                _rasterPath = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
                Directory.CreateDirectory(_rasterPath);
            }

            return Path.Combine(_rasterPath, string.Concat("", _imageFormat));
        }

        private readonly List<KmlFeature> _overlays = new List<KmlFeature>();
        /// <summary>
        /// Pixel ranges relative to the start cell, with exclusive ends, as yielded by TileGrid.
        /// </summary>
        private List<(int startX, int startY, int endX, int endY)> _tiles;
        private int _startTileX;
        private int _startTileY;
        private string _rasterPath;

        internal RasterExporter(string dir, ItemSource itemSource, AltitudeSettings altitudeSettings, string imageFormat, MapGrid dataset, Geometry allGeometries)
        {
            this._itemSource = itemSource;
            this._dir = dir;
            this._imageFormat = imageFormat;
            this._dataset = dataset;

            SetAltitudeMode(altitudeSettings);

            CalculateTiles(allGeometries);
        }

        private void SetAltitudeMode(AltitudeSettings altitudeSettings)
        {
            AltitudeValue arguments = altitudeSettings.Altitude;

            // Without an altitude value the overlays clamp to the ground at 0 m; otherwise the
            // value is converted by its unit, and Offset is added after conversion, unconverted.
            _altitudeMode = arguments != null ? arguments.Mode : AltitudeMode.ClampToGround;
            _altitudeMeters = arguments != null ? KmlGeometryConverter.ConvertDistance(arguments.Unit, arguments.Value) + arguments.Offset : 0;
        }

        private void CalculateTiles(Geometry allGeometries)
        {
            var width = _dataset.Width;
            var height = _dataset.Height;
            Envelope extent = _dataset.Extent;
            if (allGeometries is not null)
            {
                // Only the part of the raster under the geometries is tiled.
                extent = extent.Intersection(allGeometries.Extent);
            }

            // A -1 from MapToCell makes the start corner fall back to the first cell and the end
            // corner fall back to the last cell.
            var startTile = _dataset.MapToCell(extent.XMin, extent.YMin);
            _startTileX = startTile.Item1;

            if (_startTileX == -1)
            {
                _startTileX = 0;
            }

            _startTileY = startTile.Item2;
            if (_startTileY == -1)
            {
                _startTileY = 0;
            }

            var endTile = _dataset.MapToCell(extent.XMax, extent.YMax);

            int endx = endTile.Item1;
            if (endx == -1)
            {
                endx = width - 1;
            }

            int endy = endTile.Item2;
            if (endy == -1)
            {
                endy = height - 1;
            }

            // From here on, width and height are the cell spans between the two corners, so tiles
            // start at 0 and Export adds the start cell back.
            width = endx - _startTileX;
            height = endy - _startTileY;

            _tiles = new TileGrid(width, height, 1024)
                .EnumerateTiles()
                .ToList();
        }

        /// <summary>
        /// Exports the specified path.
        /// </summary>
        /// <param name="path">The path.</param>
        /// <param name="callback">The callback.</param>
        public void Export(string path, dynamic callback)
        {
            // Only the exact string "jpg" selects JPEG; any other format is saved as PNG.
            bool useCompression = string.Equals(this._imageFormat, "jpg");
            ImageFormat imageFormat = useCompression ? ImageFormat.Jpeg : ImageFormat.Png;

            var extension = Path.GetExtension(path);
            var imagesFolder = _itemSource.GetLocation();
            var relativeFolder = Path.GetFileName(imagesFolder);
            // Read once, so every overlay of this export shares one DrawOrder.
            var drawOrder = _itemSource.Generation;

            using (Bitmap bitmap = new Bitmap(path))
            {
                foreach (var tile in this._tiles)
                {
                    int startX = tile.startX;
                    int startY = tile.startY;
                    int endX = tile.endX;
                    int endY = tile.endY;

                    var name = _itemSource.Lookups.Translate("rasterLayer_");
                    var imageName = name + extension;

                    var tilePath = Path.Combine(imagesFolder, imageName);
                    // Example: with start cell (10, 5), the tile (1024, 0, 2048, 1024) crops a
                    // 1024 by 1024 rectangle at left 1034 and top 5, and right and bottom become
                    // 2058 and 1029.
                    int left = startX + _startTileX;
                    int right = endX + _startTileX;
                    int top = startY + _startTileY;
                    int bottom = endY + _startTileY;

                    Rectangle rect = new Rectangle(left, top, endX - startX, endY - startY);
                    using (FileStream fileStream = File.Create(tilePath))
                    using (Bitmap tileImage = bitmap.Clone(rect, bitmap.PixelFormat))
                    {
                        tileImage.Save(fileStream, imageFormat);
                    }

                    //Convert tile positions to x and ys
                    (double, double) originCoordinates = _dataset.CellToMap(left, top);
                    var originXCoor = originCoordinates.Item1;
                    var originYCoor = originCoordinates.Item2;

                    (double, double) oppositeCoordinates = _dataset.CellToMap(right, bottom);
                    var oppositeXCoor = oppositeCoordinates.Item1;
                    var oppositeYCoor = oppositeCoordinates.Item2;

                    // The corner cells become the box, with West and North taken from the top-left
                    // cell and East and South from the bottom-right one; Href uses only the images
                    // folder's name, so the link stays relative.
                    var overlay = new GroundOverlay
                    {
                        Name = name,
                        Icon = new KmlIcon { Href = Path.Combine(relativeFolder, imageName) },
                        BoundingBox = new LatLonBox
                        {
                            West = originXCoor,
                            East = oppositeXCoor,
                            North = originYCoor,
                            South = oppositeYCoor,
                        },
                        DrawOrder = drawOrder,
                        AltitudeMode = _altitudeMode,
                        Altitude = this._altitudeMeters,
                    };
                    _overlays.Add(overlay);

                    // Called once per tile, after that tile's overlay is stored.
                    callback();
                }
            }

            // A later Export on the same item source reads a value one lower for its DrawOrder.
            _itemSource.Generation--;

            // A failure to remove the temporary folder is swallowed, so it cannot fail the export.
            try
            {
                if (_rasterPath != null)
                {
                    Directory.Delete(_rasterPath, true);
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Finishes this instance.
        /// </summary>
        public void Finish()
        {
            // Nothing is written without a folder name or without overlays collected by Export.
            if (this._dir is null || this._overlays.Count == 0)
            {
                return;
            }

            KmlFolder folder = new KmlFolder { Name = this._dir };

            folder.AddRange(_overlays);

            _itemSource.PrimaryDocument.Add(folder);

            // Clearing means a second Finish call adds nothing.
            _overlays.Clear();
        }
    }
}
