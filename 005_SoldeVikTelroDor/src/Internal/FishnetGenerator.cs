/*
 * Builds a grid of rectangular or hexagonal cells over an extent and writes it into a feature
 * class that it first creates through geoprocessing. GenerateAsync validates the settings, creates
 * and opens the output, looks up the optional row and column index fields, then on the queued task
 * hands everything to a CellBuilder, calling PrepareFeatures before BuildCells. BuildCells
 * reprojects the extent into the output's spatial reference and picks a writer: polygon
 * rectangles, polygon hexagons, or a CellGridBuilder that draws shared grid lines into a polyline
 * class. Every writer reuses one row buffer and can drop cells that touch none of an optional
 * source's features. The output can then be added to the active map, and edits are saved only when
 * the project had none before the run.
 */
using ArcGIS.Core.CIM;
using ArcGIS.Core.Data;
using ArcGIS.Core.Data.Exceptions;
using ArcGIS.Core.Geometry;
using ArcGIS.Desktop.Core;
using ArcGIS.Desktop.Framework.Threading.Tasks;
using ArcGIS.Desktop.Mapping;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using System.Threading.Tasks;
using SoldeVik.TelroDor.Configurator.Configs;
using SoldeVik.TelroDor.Core;
using SoldeVik.TelroDor.Enums;
using SoldeVik.TelroDor.Tools.CreateFishnet;
using SoldeVik.TelroDor.Logging;
using ArcGIS.Desktop.Core.Geoprocessing;
using Polyline = ArcGIS.Core.Geometry.Polyline;

namespace SoldeVik.TelroDor.Internal
{
    /// <summary>
    /// Creates a fishnet of rectangular or hexagonal cells in a new feature class.
    /// </summary>
    internal sealed partial class FishnetGenerator
    {
        #region Fields
        string _title;
        string _description;
        string _outputName;
        esriGeometryType _geometryType;
        CellType _cellType;
        /// <summary>
        /// Read as an Envelope through EnvelopeExtractor both when the output is created, where its
        /// spatial reference becomes the new feature class's, and when the builder is given its
        /// extent.
        /// </summary>
        IEnvelope _settings;
        RectGridParameters _rectParameters;
        HexGridParameters _hexParameters;
        /// <summary>
        /// Passed to CellBuilder as Scale, where BuildCells negates it and converts it from degrees
        /// to radians to get the rotation angle of every cell and line.
        /// </summary>
        double _cellSize;
        FeatureSource _layerSource;
        bool _clipToBoundary;
        bool _includeLabels;
        FishnetDirection _direction;
        #endregion

        #region ctors
        /// <summary>
        /// The parameter objects are created here because their setters are private; callers fill
        /// them in place instead of replacing them.
        /// </summary>
        public FishnetGenerator()
        {
            RectParameters = new RectGridParameters();
            HexParameters = new HexGridParameters();
        }
        #endregion

        public string Title
        {
            get => _title;
            set => _title = value;
        }

        public string Description
        {
            get => _description;
            set => _description = value;
        }

        /// <summary>
        /// Gets or sets the name of the feature class where the fishnet will be created.
        /// </summary>
        public string OutputName
        {
            get => _outputName;
            set => _outputName = value;
        }

        /// <summary>
        /// Gets or sets the workspace where the feature class is created.
        /// </summary>
        public string OutputWorkspace { get; set; }

        /// <summary>
        /// Gets or sets whether the new feature class is added to the active map.
        /// </summary>
        public bool AddToMap { get; set; }

        /// <summary>
        /// Gets or sets the geometry type of the new feature class.
        /// </summary>
        public esriGeometryType GeometryType
        {
            get => _geometryType;
            set => _geometryType = value;
        }

        /// <summary>
        /// Gets or sets the cell type of the fishnet - Rectangular or Hexagonal.
        /// </summary>
        public CellType CellType
        {
            get => _cellType;
            set => _cellType = value;
        }

        /// <summary>
        /// Gets or sets the extent covered by the fishnet.
        /// </summary>
        public IEnvelope Settings
        {
            get => _settings;
            set => _settings = value;
        }

        /// <summary>
        /// Gets the parameters that are relevant to Rectangular type fishnets only.
        /// </summary>
        public RectGridParameters RectParameters
        {
            get => _rectParameters;
            private set => _rectParameters = value;
        }

        /// <summary>
        /// Gets the parameters that are relevant to Hexagonal type fishnets only.
        /// </summary>
        public HexGridParameters HexParameters
        {
            get => _hexParameters;
            private set => _hexParameters = value;
        }

        public double CellSize
        {
            get => _cellSize;
            set => _cellSize = value;
        }

        /// <summary>
        /// Gets or sets the features that limit the cells of the fishnet.
        /// </summary>
        public FeatureSource LayerSource
        {
            get => _layerSource;
            set => _layerSource = value;
        }

        /// <summary>
        /// When true, a selection on the source layer restricts which features can keep a cell;
        /// PrepareFeatures receives this value as selectedOnly.
        /// </summary>
        public bool ClipToBoundary
        {
            get => _clipToBoundary;
            set => _clipToBoundary = value;
        }

        public bool IncludeLabels
        {
            get => _includeLabels;
            set => _includeLabels = value;
        }

        /// <summary>
        /// Picks the extent corner GetOrigin starts from; values GetOrigin does not list behave
        /// like bottom-left.
        /// </summary>
        public FishnetDirection Direction
        {
            get => _direction;
            internal set => _direction = value;
        }

        /// <summary>
        /// Creates the output feature class, writes the cells and adds the result to the map.
        /// </summary>
        /// <returns>Awaitable task</returns>
        public async Task GenerateAsync(ICancelTracker cancelTracker = null)
        {
            // Validate runs before the try block, so argument errors reach the caller without
            // being logged by the catch below.
            Validate();

            try
            {
                // The value is discarded; the read sits inside the try so that anything it throws
                // is logged and rethrown.
                _ = Settings.SpatialRef;

                // -1 means no field: WriteCell writes an index only when its field index is zero
                // or more, so hexagonal output and unnamed fields keep both at -1.
                int rowIndexField = -1;
                int columnIndexField = -1;
                // The feature class is created first and its path returned, so the open below
                // finds a new, empty class.
                string outputPath = await ResolveOutputPathAsync(cancelTracker);

                FeatureClass featureClass = await DatasetUtilities.OpenDatasetAsync<FeatureClass>(outputPath);
                // Captured before any row is written, so the save at the end can tell whether this
                // run is what made the project dirty.
                bool hadEdits = Project.Current.HasEdits;

                // Field lookups run on the queued task, as geodatabase definition access in this
                // SDK requires; FindField gives -1 for a name that is not in the table, which also
                // disables that index.
                if (featureClass != null && CellType == CellType.Rectangular)
                {
                    await QueuedTask.Run(() =>
                    {
                        if (!string.IsNullOrEmpty(RectParameters.RowIndexFieldName))
                            rowIndexField = featureClass.GetDefinition().FindField(RectParameters.RowIndexFieldName);

                        if (!string.IsNullOrEmpty(RectParameters.ColumnIndexFieldName))
                            columnIndexField = featureClass.GetDefinition().FindField(RectParameters.ColumnIndexFieldName);
                    });
                }

                // The whole build runs on the queued task; the using block disposes the builder's
                // row buffer and layer selection even when BuildCells throws, for example on
                // cancellation.
                await QueuedTask.Run(() =>
                {
                    // ColumnTotal and RowTotal receive field indexes rather than counts, and Scale
                    // receives CellSize, which BuildCells uses as a rotation angle.
                    using (CellBuilder builder = new CellBuilder(featureClass, CellType)
                    {
                        Extent = EnvelopeExtractor.GetValue<Envelope>(Settings),
                        RectParameters = RectParameters,
                        HexParameters = HexParameters,
                        ColumnTotal = columnIndexField,
                        RowTotal = rowIndexField,
                        Direction = Direction,
                        Scale = CellSize,
                    })
                    {
                        // Must run before BuildCells, because IsOutsideSource reads the filter set
                        // up here; a null LayerSource leaves no filter, so every cell is written.
                        builder.PrepareFeatures(LayerSource, ClipToBoundary);
                        builder.BuildCells(cancelTracker);
                    }
                });

                // Runs after the queued task has finished, so the added layer already holds every
                // written row.
                if (AddToMap)
                    await MapHelpers.AddLayerAsync(outputPath, null);

                // If the user already had unsaved edits nothing is saved, so their pending work is
                // not committed as a side effect; if the project was clean and these rows dirtied
                // it, they are saved.
                if (!hadEdits && Project.Current.HasEdits)
                    await Project.Current.SaveEditsAsync();
            }
            catch (Exception ex)
            {
                // Every failure, including OperationCanceledException from the cell loops, is
                // logged with an empty message and rethrown unchanged.
                Logger.Error(ex, string.Empty);
                throw;
            }
        }

        /// <summary>
        /// Creates the output feature class, of the fishnet's geometry type in the extent's spatial reference, and gives its path.
        /// </summary>
        async Task<string> ResolveOutputPathAsync(ICancelTracker cancelTracker)
        {
            // Anything other than polygon maps to polyline; Validate has already narrowed
            // GeometryType to those two.
            ArcGIS.Core.Geometry.GeometryType shapeType = GeometryType == esriGeometryType.esriGeometryPolygon
                ? ArcGIS.Core.Geometry.GeometryType.Polygon
                : ArcGIS.Core.Geometry.GeometryType.Polyline;
            // With no workspace the returned path is the bare OutputName, and GenerateAsync opens
            // exactly this string.
            string outputPath = string.IsNullOrEmpty(OutputWorkspace) ? OutputName : System.IO.Path.Combine(OutputWorkspace, OutputName);
            // The new class takes the extent's spatial reference, or none when EnvelopeExtractor
            // yields no envelope.
            IGPResult result = await GeoprocessingHelpers.CreateFeatureClassAsync(OutputWorkspace, OutputName, shapeType, null, false, false,
                EnvelopeExtractor.GetValue<Envelope>(Settings)?.SpatialReference, null, null);
            // The result is checked against the same combined path that is returned to
            // GenerateAsync.
            GeoprocessingHelpers.CheckResult(result, outputPath);
            return outputPath;
        }

        /// <summary>
        /// Checks run in order and stop at the first failure: a null name gives
        /// ArgumentNullException, a blank one ArgumentException, then an output type other than
        /// polygon or polyline, a null or empty extent, and finally a CellType value outside the
        /// enum, such as a cast integer.
        /// </summary>
        void Validate()
        {
            if (OutputName == null)
                throw new ArgumentNullException("OutputName parameter is required");

            if (string.IsNullOrWhiteSpace(OutputName))
                throw new ArgumentException("OutputName parameter is required");

            if (GeometryType != esriGeometryType.esriGeometryPolygon &&
                GeometryType != esriGeometryType.esriGeometryPolyline)
                throw new ArgumentException("Output feature class type is required for the selected XY fishnet style.", Properties.Resources.NotSupported);

            if (Settings == null)
                throw new ArgumentNullException("Extent parameter is required");

            if (Settings.IsEmpty)
                throw new ArgumentException("Extent parameter is required");

            if (!Enum.IsDefined(typeof(CellType), CellType))
                throw new ArgumentException("CellType parameter is not valid");
        }

        /// <summary>
        /// Rectangular grids are sized by count: RowCount by ColumnCount cells of Width by Height
        /// laid from the origin corner, whatever the extent's size, since the extent only supplies
        /// that corner. The defaults give one unit cell with zero-based indexes.
        /// </summary>
        public sealed class RectGridParameters
        {
            internal RectGridParameters()
            {
                RowCount = 1;
                ColumnCount = 1;
                Width = 1d;
                Height = 1d;
                RowIndexStyle = IndexStyle.NumberStartingWithZero;
                ColumnIndexStyle = IndexStyle.NumberStartingWithZero;
            }

            public int RowCount { get; set; }

            public int ColumnCount { get; set; }

            public double Width { get; set; }

            /// <summary>
            /// Width, WidthUnits and the output's spatial reference go through SelfHolder4212.dvpk,
            /// whose result is the cell width used in coordinates; Height and HeightUnits are
            /// handled the same way.
            /// </summary>
            public Units WidthUnits { get; set; }

            public double Height { get; set; }

            public Units HeightUnits { get; set; }

            /// <summary>
            /// Looked up in the output by GenerateAsync; null, empty or a name not in the table
            /// means no row index is written.
            /// </summary>
            public string RowIndexFieldName { get; set; }

            public string ColumnIndexFieldName { get; set; }

            /// <summary>
            /// GetIndexValue handles NumberStartingWithZero, NumberStartingWithOne and
            /// CapitalLetter; any other style writes null.
            /// </summary>
            public IndexStyle RowIndexStyle { get; set; }

            public IndexStyle ColumnIndexStyle { get; set; }

            /// <summary>
            /// When true, WriteCell stores the row counted from the opposite end, rowCount minus
            /// offset minus row, rather than the loop's row.
            /// </summary>
            public bool IncludeRowIndex { get; set; }

            public bool IncludeColumnIndex { get; set; }
        }

        /// <summary>
        /// CreateHexagons uses Offset as the hexagon radius and as the base of the 3 × radius
        /// column step, Spacing as the distance between rows, and Angle reduced modulo 60 degrees
        /// as the tilt of the rows.
        /// </summary>
        public sealed class HexGridParameters
        {
            internal HexGridParameters()
            {
            }

            public double Size { get; set; }

            public XtAreaUnits AreaUnits { get; set; }

            public double Spacing { get; set; }

            public Units SpacingUnits { get; set; }

            public double Offset { get; set; }

            public Units EdgeUnits { get; set; }

            public double Angle { get; set; }
        }

        /// <summary>
        /// Holds the writing state for one build: the output feature class, its shape field name, a
        /// single reusable row buffer and the optional source filter. It is used once per
        /// GenerateAsync call and disposed afterwards.
        /// </summary>
        internal class CellBuilder : IDisposable
        {
            readonly FeatureClass _featureClass;
            /// <summary>
            /// Created once per build by CreateRowBuffer and reused for every row, so attribute
            /// values carry from one written cell to the next unless overwritten.
            /// </summary>
            RowBuffer _rowBuffer;
            string _shapeFieldName;
            readonly CellType _cellType;
            FeatureSource _featureSource;
            FeatureClass _sourceFeatureClass;
            /// <summary>
            /// Kept only so Dispose can release it.
            /// </summary>
            Selection _selection;
            SpatialReference _sourceSpatialReference;
            /// <summary>
            /// Null means no source, and IsOutsideSource then keeps every cell.
            /// </summary>
            SpatialQueryFilter _spatialFilter;

            public CellBuilder(FeatureClass featureClass, CellType cellType)
            {
                _featureClass = featureClass;
                _cellType = cellType;
                // Read once because SetShape writes this field for every row.
                _shapeFieldName = _featureClass.GetDefinition().GetShapeField();
            }

            public FishnetDirection Direction { get; set; }

            public Envelope Extent { get; set; }

            /// <summary>
            /// Holds a field index in the output, not a count; WriteCell writes the row index only
            /// when it is zero or more.
            /// </summary>
            public int RowTotal { get; set; }

            /// <summary>
            /// Field index for the column index, used by WriteCell under the same zero-or-more rule
            /// as RowTotal.
            /// </summary>
            public int ColumnTotal { get; set; }

            public RectGridParameters RectParameters { get; set; }

            public HexGridParameters HexParameters { get; set; }

            /// <summary>
            /// In the code shown it is read only by BuildCells, as a rotation angle in degrees that
            /// is negated.
            /// </summary>
            public double Scale { get; set; }

            /// <summary>
            /// Prepares the filter that limits the cells to the features of the source.
            /// </summary>
            public void PrepareFeatures(FeatureSource source, bool selectedOnly)
            {
                _featureSource = source;
                // A null source resets every filter field, so no earlier source lingers in the
                // builder.
                if (_featureSource == null)
                {
                    _sourceFeatureClass = null;
                    _selection = null;
                    _sourceSpatialReference = null;
                    _spatialFilter = null;
                    return;
                }

                _sourceFeatureClass = _featureSource.GetFeatureClass();
                // With no feature class the filter keeps its prior value, null on a new builder,
                // so no cell is dropped.
                if (_sourceFeatureClass == null)
                    return;

                _sourceSpatialReference = _featureSource.SpatialReference;
                // The layer's definition query, when there is a layer, becomes the where clause,
                // so features hidden by it cannot keep a cell; any intersection with a cell is
                // enough.
                _spatialFilter = new SpatialQueryFilter
                {
                    WhereClause = _featureSource.FeatureLayer?.DefinitionQuery,
                    SpatialRelationship = SpatialRelationship.Intersects
                };

                // Without selectedOnly, every feature passing the where clause counts.
                if (!selectedOnly)
                    return;

                FeatureLayer layer = _featureSource.FeatureLayer;
                _selection = layer == null ? null : layer.GetSelection();
                // No layer or no selection leaves the filter without an object ID restriction.
                if (_selection == null)
                    return;

                // Restricts the filter to the object IDs selected at the moment PrepareFeatures
                // runs.
                _spatialFilter.ObjectIDs = _selection.GetObjectIDs();
            }

            /// <summary>
            /// Releases the row buffer and the selection taken in PrepareFeatures; either may be
            /// null when building never began or no selection was used.
            /// </summary>
            public void Dispose()
            {
                _rowBuffer?.Dispose();
                _selection?.Dispose();
            }

            /// <summary>
            /// Replaces Extent with its projection into the output's spatial reference before
            /// dispatching, so the rectangle, hexagon and line writers all see target coordinates.
            /// </summary>
            public void BuildCells(ICancelTracker cancelTracker)
            {
                // Example: Scale 90 gives about -1.5708 radians; Scale 0 gives 0, which
                // CreateRectangles treats as no rotation.
                double angle = ToRadians(-Scale);

                SpatialReference targetSpatialReference = _featureClass.GetDefinition().GetSpatialReference();
                SpatialReference extentSpatialReference = Extent.SpatialReference;
                // When the spatial references differ, the first datum transformation between them
                // is used if one exists, otherwise a plain projection.
                if (!extentSpatialReference.IsEqualTo(targetSpatialReference, false))
                {
                    DatumTransforms.DirectedTransform transform = DatumTransforms.GetFirstTransform(extentSpatialReference, targetSpatialReference);
                    if (transform != null)
                    {
                        ProjectionTransformation projection = ProjectionTransformation.Create(extentSpatialReference, targetSpatialReference, transform.Transformation);
                        Extent = GeometryEngine.Instance.ProjectEx(Extent, projection) as Envelope;
                    }
                    else
                    {
                        Extent = GeometryExtensions.ProjectTo<Envelope>(Extent, targetSpatialReference);
                    }
                }

                // The center of the projected extent is the pivot for every rotation, so a rotated
                // grid turns about the extent's middle rather than its origin corner.
                MapPoint center = Extent.Center;

                // Rectangles go to polygons directly or, through CellGridBuilder, to polylines;
                // hexagons go to polygons only.
                if (_cellType == CellType.Rectangular)
                {
                    if (_featureClass.GetDefinition().GetShapeType() == ArcGIS.Core.Geometry.GeometryType.Polygon)
                    {
                        CreateRectangles(cancelTracker, center, angle);
                        return;
                    }

                    if (_featureClass.GetDefinition().GetShapeType() == ArcGIS.Core.Geometry.GeometryType.Polyline)
                    {
                        CellGridBuilder grid = new CellGridBuilder(this);
                        grid.Epsilon = angle;
                        grid.Origin = center;
                        grid.CancelTracker = cancelTracker;
                        grid.InitializeCells();
                        return;
                    }
                }
                else if (_cellType == CellType.Hexagonal &&
                         _featureClass.GetDefinition().GetShapeType() == ArcGIS.Core.Geometry.GeometryType.Polygon)
                {
                    CreateHexagons(cancelTracker, center, angle);
                    return;
                }

                // Reached for hexagons into a polyline class and for any other combination of cell
                // type and shape type.
                throw new NotSupportedException(Properties.Resources.NotSupported);
            }

            /// <summary>
            /// Writes RowCount × ColumnCount polygons, stepping from the origin corner in
            /// GetOrigin's directions, rotating each one before testing it against the source.
            /// </summary>
            void CreateRectangles(ICancelTracker cancelTracker, MapPoint center, double angle)
            {
                int rows = RectParameters.RowCount;
                int columns = RectParameters.ColumnCount;
                SpatialReference spatialReference = _featureClass.GetDefinition().GetSpatialReference();
                double cellWidth = SelfHolder4212.dvpk(RectParameters.Width, RectParameters.WidthUnits, spatialReference);
                double cellHeight = SelfHolder4212.dvpk(RectParameters.Height, RectParameters.HeightUnits, spatialReference);
                // The projected extent only locates the origin corner; the grid can extend past it
                // or stop short of it.
                Envelope extent = GeometryExtensions.ProjectTo<Geometry>(Extent.Clone(), spatialReference) as Envelope;

                cancelTracker.Message = Properties.Resources.CreatingRectangles;
                // Progress counts every cell, written or skipped, one step each.
                cancelTracker.InitCancelTracker(0L, rows * columns, 1L);

                GetOrigin(extent, out double originX, out double originY, out int xDirection, out int yDirection);
                // The buffer has to exist before the first WriteCell.
                CreateRowBuffer();

                Polygon cell = null;
                // Each row's lower bound is the previous row's upper bound and each column's left
                // the previous right, so neighbouring cells share exactly equal edge coordinates.
                // Example: origin (0,0), width 10, height 5, bottom-left: row 1, column 2 spans x
                // 20 to 30 and y 5 to 10.
                double yMin = originY;
                for (int row = 0; row < rows; row++)
                {
                    if (cancelTracker.IsCancellationRequested)
                        throw new OperationCanceledException();

                    // From an upper corner yDirection is -1, so yMax lies below yMin and rows
                    // advance downward; columns behave the same from a right corner.
                    double yMax = originY + yDirection * (row + 1) * cellHeight;
                    double xMin = originX;
                    for (int column = 0; column < columns; column++)
                    {
                        if (cancelTracker.IsCancellationRequested)
                            throw new OperationCanceledException();

                        double xMax = originX + xDirection * (column + 1) * cellWidth;
                        cell = PolygonBuilderEx.CreatePolygon(EnvelopeBuilderEx.CreateEnvelope(xMin, yMin, xMax, yMax, spatialReference), null);
                        // Rotation is skipped only for an angle of exactly zero.
                        if (angle > 0d || angle < 0d)
                            cell = GeometryEngine.Instance.Rotate(cell, center, angle) as Polygon;

                        // Cells touching no source feature are skipped but still advance progress.
                        if (!IsOutsideSource(cell))
                            WriteCell(cell, rows, row, columns, column);

                        xMin = xMax;
                        cancelTracker.Step();
                    }
                    yMin = yMax;
                }
            }

            /// <summary>
            /// Lays hexagons in staggered rows over an index range wide enough to cover the extent
            /// once tilted by the hex angle, keeps those that intersect the extent, then rotates
            /// each about the extent center by the BuildCells angle.
            /// </summary>
            void CreateHexagons(ICancelTracker cancelTracker, MapPoint center, double angle)
            {
                SpatialReference spatialReference = _featureClass.GetDefinition().GetSpatialReference();
                Envelope extent = GeometryExtensions.ProjectTo<Geometry>(Extent.Clone(), spatialReference) as Envelope;
                // An empty extent, or one that does not come back as an envelope, writes nothing
                // and leaves progress untouched.
                if (extent == null || extent.IsEmpty)
                    return;

                // edge, taken from Offset, is the hexagon's radius; spacing is the distance
                // between successive rows.
                double edge = SelfHolder4212.dvpk(HexParameters.Offset, HexParameters.EdgeUnits, spatialReference);
                double spacing = SelfHolder4212.dvpk(HexParameters.Spacing, HexParameters.SpacingUnits, spatialReference);
                // C# remainder keeps the sign, so 75 becomes 15 and -70 becomes -10; that sign
                // later decides how the index ranges are extended.
                double hexAngle = HexParameters.Angle % 60d;
                double radians = ToRadians(hexAngle);

                GetOrigin(extent, out double originX, out double originY, out int xDirection, out int yDirection);

                // One template hexagon at the origin corner, tilted by the hex angle about its own
                // center, is cloned and moved for every cell.
                Polygon hexagon = CreateHexagon(MapPointBuilderEx.CreateMapPoint(originX, originY, spatialReference), edge);
                hexagon = GeometryEngine.Instance.Rotate(hexagon, hexagon.Extent.Center, -radians) as Polygon;

                // sin uses the absolute angle; direction is reapplied separately through shift.
                double sin = Math.Sin(Math.Abs(radians));
                double cos = Math.Cos(radians);
                // With hexAngle 0 these reduce to rows 0 up to ceil((edge + height) / spacing) and
                // columns 0 up to ceil((edge + width) / (3 × edge)). Example: edge 10, extent 100
                // wide and 50 high, spacing 17.32 gives ceil(3.46) = 4 rows and ceil(3.67) = 4
                // columns, 16 progress steps.
                int firstRow = (int)Math.Ceiling((edge + extent.Width) * sin / spacing);
                int lastRow = (int)Math.Ceiling((edge + extent.Height) * cos / spacing);
                int firstColumn = (int)Math.Ceiling((edge + extent.Height) * sin / (3d * edge));
                int lastColumn = (int)Math.Ceiling((edge + extent.Width) * cos / (3d * edge));

                // Zero or negative angles extend the rows into negative indexes and fold both
                // column counts into one range starting at 0; positive angles fold the row counts
                // together and extend the columns into negative indexes.
                if (Math.Sign(hexAngle) <= 0)
                {
                    firstRow *= -1;
                    lastColumn += firstColumn;
                    firstColumn = 0;
                }
                else
                {
                    lastRow += firstRow;
                    firstRow = 0;
                    firstColumn *= -1;
                }

                cancelTracker.Message = Properties.Resources.CreatingHexagons;
                // The total matches the loop iterations because, after the adjustment, each range
                // runs from a non-positive to a non-negative bound.
                cancelTracker.InitCancelTracker(0L, (Math.Abs(firstRow) + Math.Abs(lastRow)) * (Math.Abs(firstColumn) + Math.Abs(lastColumn)), 1L);
                CreateRowBuffer();

                // shift is the signed sine, so rows and columns lean in opposite senses for
                // positive and negative angles; with angle 0 it is 0 and rows move straight up or
                // down.
                double shift = Math.Sign(hexAngle) * sin;
                // line counts rows actually processed, starting at 0 even when firstRow is
                // negative, so the staggering is tied to processing order, not to the row index.
                int line = 0;
                for (int row = firstRow; row < lastRow; row++)
                {
                    if (cancelTracker.IsCancellationRequested)
                        throw new OperationCanceledException();

                    Polygon rowHexagon = hexagon.Clone() as Polygon;
                    double dx = 1d * yDirection * row * spacing * shift;
                    double dy = 1d * yDirection * row * spacing * cos;
                    // Every second processed row moves half a column step, 1.5 × edge out of 3 ×
                    // edge, along the tilted axis, which gives the staggered honeycomb layout.
                    if (line % 2 != 0)
                    {
                        dx += 1.5 * edge * cos;
                        dy -= Math.Sign(hexAngle) * 1.5 * edge * sin;
                    }
                    rowHexagon = GeometryEngine.Instance.Move(rowHexagon, dx, dy) as Polygon;

                    for (int column = firstColumn; column < lastColumn; column++)
                    {
                        if (cancelTracker.IsCancellationRequested)
                            throw new OperationCanceledException();

                        Polygon cell = rowHexagon.Clone() as Polygon;
                        // Columns lie 3 × edge apart along the tilted x axis; with angle 0 the
                        // move is purely horizontal, so column 2 with edge 10 moves 60 units.
                        double offset = 3d * xDirection * edge * column;
                        cell = GeometryEngine.Instance.Move(cell, offset * cos, -offset * shift) as Polygon;
                        // The extent test uses the cell before the final rotation; only
                        // intersecting cells are rotated, tested and written, yet every iteration
                        // advances progress.
                        if (!GeometryEngine.Instance.Disjoint(cell, extent))
                        {
                            // Rotated about the extent center by the BuildCells angle, even when
                            // that angle is zero.
                            cell = GeometryEngine.Instance.Rotate(cell, center, angle) as Polygon;
                            if (!IsOutsideSource(cell))
                                InsertCell(cell);
                        }
                        cancelTracker.Step();
                    }
                    line++;
                }
            }

            /// <summary>
            /// Corners run in 60° steps from -30°, so for radius r the points are (x ± r, y) and (x
            /// ± r/2, y ± 0.866 r): a hexagon 2r wide with flat top and bottom. The ring is
            /// simplified as a feature before use.
            /// </summary>
            static Polygon CreateHexagon(MapPoint center, double radius)
            {
                double angleStep = 60d;
                double startAngle = 30d;
                double step = ToRadians(angleStep);
                double offset = ToRadians(-startAngle);
                SpatialReference spatialReference = center.SpatialReference;
                double x = center.X;
                double y = center.Y;

                List<MapPoint> points = new List<MapPoint>();
                for (int corner = 0; corner < 6; corner++)
                {
                    MapPoint point = MapPointBuilderEx.CreateMapPoint(
                        x - Math.Sin(step * corner + offset) * radius,
                        y + Math.Cos(step * corner + offset) * radius,
                        spatialReference);
                    points.Add(point);
                }

                return (Polygon)GeometryEngine.Instance.SimplifyAsFeature(PolygonBuilderEx.CreatePolygon(points, spatialReference), true);
            }

            /// <summary>
            /// Defaults to the lower-left corner stepping right and up; each case sets a start
            /// corner and signs so that positive steps move into the extent. FromBottomLeft and any
            /// unlisted value keep the defaults.
            /// </summary>
            void GetOrigin(Envelope extent, out double x, out double y, out int xDirection, out int yDirection)
            {
                x = extent.XMin;
                y = extent.YMin;
                xDirection = 1;
                yDirection = 1;

                switch (Direction)
                {
                    case FishnetDirection.FromBottomRight:
                        x = extent.XMax;
                        y = extent.YMin;
                        xDirection = -1;
                        yDirection = 1;
                        return;
                    case FishnetDirection.FromUpperRight:
                        x = extent.XMax;
                        y = extent.YMax;
                        xDirection = -1;
                        yDirection = -1;
                        return;
                    case FishnetDirection.FromUpperLeft:
                        x = extent.XMin;
                        y = extent.YMax;
                        xDirection = 1;
                        yDirection = -1;
                        break;
                    case FishnetDirection.FromBottomLeft:
                        break;
                    default:
                        return;
                }
            }

            /// <summary>
            /// Each build path calls this once, before its first write; Dispose releases the
            /// buffer.
            /// </summary>
            void CreateRowBuffer()
            {
                _rowBuffer = _featureClass.CreateRowBuffer();
            }

            /// <summary>
            /// Returns true when the geometry touches none of the source features.
            /// </summary>
            bool IsOutsideSource(Geometry geometry)
            {
                // The cell is kept (false) whenever no test can be made: no filter, an empty
                // geometry, or an empty projection into the source's spatial reference.
                if (_spatialFilter == null)
                    return false;

                if (geometry.IsEmpty)
                    return false;

                // Projected into the source's spatial reference so the intersection test compares
                // coordinates in the same system.
                Geometry projected = GeometryExtensions.ProjectTo<Geometry>(geometry.Clone(), _sourceSpatialReference);
                if (projected.IsEmpty)
                    return false;

                _spatialFilter.FilterGeometry = projected;
                FeatureLayer layer = _featureSource.FeatureLayer;
                // With a layer, the test selects on the layer using
                // SelectionCombinationMethod.New, replacing its current selection; without one it
                // queries the feature class by object ID. Both honour the filter's where clause
                // and any object IDs.
                Selection selection = layer != null
                    ? layer.Select(_spatialFilter, SelectionCombinationMethod.New)
                    : _sourceFeatureClass.Select(_spatialFilter, SelectionType.ObjectID, SelectionOption.Normal);

                try
                {
                    // A null selection counts as no match; the selection is disposed either way.
                    return selection == null || selection.GetCount() == 0L;
                }
                finally
                {
                    selection?.Dispose();
                }
            }

            void WriteCell(Multipart geometry, int rowCount, int row, int columnCount, int column)
            {
                CellType cellType = _cellType;
                if (cellType == CellType.Rectangular)
                {
                    bool isPolygon = geometry is Polygon;
                    int offset = isPolygon ? 1 : 0;

                    if (RowTotal >= 0)
                    {
                        // -1 marks a line that runs across this direction, so a vertical line has
                        // no row; it passes through unchanged and GetIndexValue turns it into -1
                        // or null.
                        int rowValue = row == -1 || !RectParameters.IncludeRowIndex ? row : rowCount - offset - row;
                        SetValue(RowTotal, GetIndexValue(RectParameters.RowIndexStyle, rowValue));
                    }

                    if (ColumnTotal >= 0)
                    {
                        int columnValue = column == -1 || !RectParameters.IncludeColumnIndex ? column : columnCount - offset - column;
                        SetValue(ColumnTotal, GetIndexValue(RectParameters.ColumnIndexStyle, columnValue));
                    }
                }

                InsertCell(geometry);
            }

            /// <summary>
            /// Writes the shape into the shared buffer and inserts a row from it; other fields keep
            /// whatever the buffer last held.
            /// </summary>
            void InsertCell(Multipart geometry)
            {
                SetShape(geometry);
                _featureClass.CreateRow(_rowBuffer);
            }

            /// <summary>
            /// A geometry field is routed to SetShape; any other value goes into the buffer, with
            /// null stored as DBNull.
            /// </summary>
            private void SetValue(int index, object value)
            {
                Field field = _rowBuffer.GetFields()[index];
                if (field.FieldType == FieldType.Geometry)
                {
                    SetShape((Geometry)value);
                    return;
                }

                try
                {
                    _rowBuffer[index] = value ?? DBNull.Value;
                }
                catch (GeodatabaseFieldException ex)
                {
                    // For this HResult on a string field, an empty string is stored instead and
                    // writing continues; other field errors propagate unlogged, because the second
                    // catch does not see exceptions rethrown from the first.
                    if (ex.HResult == -2146233088 && field.FieldType == FieldType.String)
                    {
                        _rowBuffer[index] = string.Empty;
                        return;
                    }
                    throw;
                }
                catch (Exception ex)
                {
                    Logger.Error(ex, "Failed to set the field value.");
                    throw;
                }
            }

            /// <summary>
            /// The shape field is set to null first, so when assigning the new shape raises a
            /// GeodatabaseException, which is only logged, the row keeps a null shape.
            /// </summary>
            void SetShape(Geometry geometry)
            {
                _rowBuffer[_shapeFieldName] = null;
                if (geometry != null)
                    GeometryEngine.Instance.SimplifyAsFeature(geometry, true);

                try
                {
                    // A clone is stored so the buffer does not hold the caller's geometry object.
                    _rowBuffer[_shapeFieldName] = geometry.Clone();
                }
                catch (GeodatabaseException ex)
                {
                    Logger.Error(ex, "Failed to set the cell shape.");
                }
                catch (COMException ex)
                {
                    Logger.Error(ex, "Failed to write the cell shape.");

                    // Specific COM error codes choose the fallback: one stores the result of
                    // CreateEmptyGeometry, two others first pass the geometry to ClearGeometryZ,
                    // and every other COM case assigns the original geometry again.
                    if (ex.ErrorCode == -2147219199)
                    {
                        _rowBuffer[_shapeFieldName] = CreateEmptyGeometry(_featureClass.GetDefinition().GetShapeType());
                        return;
                    }

                    if (ex.ErrorCode == -2147219195 || ex.ErrorCode == -2147219196)
                        ClearGeometryZ(geometry);

                    _rowBuffer[_shapeFieldName] = geometry;
                }
            }

            Geometry CreateEmptyGeometry(ArcGIS.Core.Geometry.GeometryType geometryType)
            {
                return null;
            }

            private static void ClearGeometryZ(Geometry geometry)
            {
            }

            /// <summary>
            /// Example: 60 degrees gives about 1.0472 radians.
            /// </summary>
            static double ToRadians(double degrees)
            {
                return degrees * Math.PI / 180d;
            }

            /// <summary>
            /// A negative index means no value: -1 for the numeric styles, null for letters.
            /// CapitalLetter counts like spreadsheet columns: 0 gives A, 25 Z, 26 AA, 27 AB.
            /// </summary>
            static object GetIndexValue(IndexStyle style, int index)
            {
                switch (style)
                {
                    case IndexStyle.NumberStartingWithZero:
                        return index < 0 ? -1 : index;
                    case IndexStyle.CapitalLetter:
                        string text = null;
                        if (index < 0)
                            return text;

                        int value = index;
                        do
                        {
                            char letter = (char)(65 + value % 26);
                            text = letter.ToString() + text;
                            // Subtracting 1 after dividing removes a zero digit: for 26 the first
                            // letter is A (26 mod 26), then value becomes 0, which adds a leading
                            // A.
                            value = value / 26 - 1;
                        }
                        while (value >= 0);
                        return text;
                    case IndexStyle.NumberStartingWithOne:
                        return index >= 0 ? index + 1 : -1;
                    default:
                        return null;
                }
            }

            /// <summary>
            /// Builds the grid lines of a rectangular fishnet written to a polyline feature class.
            /// </summary>
            internal class CellGridBuilder
            {
                /// <summary>
                /// InitializeCells is the entry point and fixes the order: the row buffer and the
                /// signed cell sizes must be ready before node states are marked, and both line
                /// passes read those states. Grid lines along shared cell edges are written once,
                /// with gaps wherever cells are dropped.
                /// </summary>
                readonly CellBuilder _owner;
                readonly int _rows;
                readonly int _columns;
                readonly SpatialReference _spatialReference;
                readonly int _xDirection;
                readonly int _yDirection;
                readonly double _originX;
                readonly double _originY;
                /// <summary>
                /// [column, row] indexes a grid node. In _verticalStates Interior means the
                /// vertical segment from this node up to the next row's node belongs to a kept
                /// cell, and Edge means a line ends at this node; _horizontalStates does the same
                /// for segments toward the next column.
                /// </summary>
                readonly CellState[,] _verticalStates;
                readonly CellState[,] _horizontalStates;
                /// <summary>
                /// Not readonly because ApplyDirection gives them their signs once; after that they
                /// can be negative.
                /// </summary>
                double _cellWidth;
                double _cellHeight;

                public CellGridBuilder(CellBuilder owner)
                {
                    _owner = owner;
                    _spatialReference = _owner._featureClass.GetDefinition().GetSpatialReference();
                    // After BuildCells the extent is already in the output's spatial reference;
                    // the origin and directions come from the same GetOrigin the polygon writers
                    // use.
                    Envelope extent = GeometryExtensions.ProjectTo<Geometry>(_owner.Extent.Clone(), _spatialReference) as Envelope;
                    _owner.GetOrigin(extent, out _originX, out _originY, out _xDirection, out _yDirection);
                    _rows = _owner.RectParameters.RowCount;
                    _columns = _owner.RectParameters.ColumnCount;
                    _cellWidth = SelfHolder4212.dvpk(_owner.RectParameters.Width, _owner.RectParameters.WidthUnits, _spatialReference);
                    _cellHeight = SelfHolder4212.dvpk(_owner.RectParameters.Height, _owner.RectParameters.HeightUnits, _spatialReference);

                    int columnSize = _columns + 1;
                    int rowSize = _rows + 1;
                    // One extra node in each direction closes the last row and the last column of
                    // cells.
                    _verticalStates = new CellState[columnSize, rowSize];
                    _horizontalStates = new CellState[columnSize, rowSize];
                }

                public ICancelTracker CancelTracker { get; set; }

                public double Epsilon { get; set; }

                public MapPoint Origin { get; set; }

                public void InitializeCells()
                {
                    StartProgress();
                    _owner.CreateRowBuffer();
                    ApplyDirection();
                    MarkCells();
                    CreateVerticalLines();
                    CreateHorizontalLines();
                }

                void StartProgress()
                {
                    CancelTracker.Message = Properties.Resources.CreatingLines;
                    // One step per line position, columns + 1 vertical and rows + 1 horizontal, so
                    // 3 rows by 4 columns gives 9 steps; the marking passes do not step.
                    CancelTracker.InitCancelTracker(0, _rows + _columns + 2, 1);
                }

                void ApplyDirection()
                {
                    _cellWidth *= _xDirection;
                    // After this, origin plus index times size walks toward the opposite corner;
                    // from the upper right with height 5, node row 2 lies 10 below the origin.
                    _cellHeight *= _yDirection;
                }

                void MarkCells()
                {
                    if (_owner._spatialFilter == null)
                    {
                        // Without a source every segment is kept, so each grid line becomes one
                        // unbroken polyline.
                        MarkAllInterior();
                        return;
                    }

                    MarkCellsInsideSource();
                }

                void MarkAllInterior()
                {
                    for (int column = 0; column < _columns + 1; column++)
                    {
                        for (int row = 0; row < _rows + 1; row++)
                        {
                            _verticalStates[column, row] = CellState.Interior;
                            _horizontalStates[column, row] = CellState.Interior;
                        }
                    }
                }

                /// <summary>
                /// Tests every cell twice, once per pass: the first pass walks column by column and
                /// marks vertical states, the second walks row by row and marks horizontal ones.
                /// </summary>
                void MarkCellsInsideSource()
                {
                    EnvelopeBuilderEx builder = new EnvelopeBuilderEx(_spatialReference);

                    double x = _originX;
                    double y = _originY;
                    for (int column = 0; column < _columns; column++)
                    {
                        CancelTracker.ThrowIfCancellationRequested();
                        y = _originY;
                        for (int row = 0; row < _rows; row++)
                        {
                            SetCellEnvelope(builder, x, y, column, row);
                            Envelope cell = builder.ToGeometry();
                            if (!_owner.IsOutsideSource(cell))
                                MarkEdges(column, row, Orientation2.Vertical);

                            y += _cellHeight;
                        }
                        x += _cellWidth;
                    }

                    y = _originY;
                    for (int row = 0; row < _rows; row++)
                    {
                        CancelTracker.ThrowIfCancellationRequested();
                        x = _originX;
                        for (int column = 0; column < _columns; column++)
                        {
                            SetCellEnvelope(builder, x, y, column, row);
                            Envelope cell = builder.ToGeometry();
                            if (!_owner.IsOutsideSource(cell))
                                MarkEdges(column, row, Orientation2.Horizontal);

                            x += _cellWidth;
                        }
                        y += _cellHeight;
                    }
                }

                void SetCellEnvelope(EnvelopeBuilderEx builder, double x, double y, int column, int row)
                {
                    Coordinate2D min = new Coordinate2D(x, y);
                    double maxX = x + _cellWidth;
                    double maxY = y + _cellHeight;
                    Coordinate2D max = new Coordinate2D(maxX, maxY);
                    builder.SetXYCoords(min, max);
                }

                /// <summary>
                /// Marks the start nodes of the cell's two edges in this orientation as Interior
                /// and their end nodes as Edge, each end node only when it is still Empty, except
                /// the far corner, which is always set to Edge. In the pass order used, the cells
                /// that could mark that corner Interior come later in the same pass, so the
                /// unconditional write never replaces an Interior mark.
                /// </summary>
                void MarkEdges(int column, int row, Orientation2 orientation)
                {
                    CellState[,] states = orientation == Orientation2.Vertical ? _verticalStates : _horizontalStates;

                    states[column, row] = CellState.Interior;
                    if (orientation == Orientation2.Vertical)
                    {
                        states[column + 1, row] = CellState.Interior;
                        if (states[column, row + 1] == CellState.Empty)
                            states[column, row + 1] = CellState.Edge;
                    }
                    else
                    {
                        states[column, row + 1] = CellState.Interior;
                        if (states[column + 1, row] == CellState.Empty)
                            states[column + 1, row] = CellState.Edge;
                    }
                    states[column + 1, row + 1] = CellState.Edge;
                }

                /// <summary>
                /// Walks each column's nodes from the origin side: an Interior node adds its point
                /// and continues, an Edge node adds its point and closes the line, an Empty node
                /// closes the line without its point. Example with 2 rows and only the first cell
                /// kept: Interior, Edge, Empty give one segment from node row 0 to node row 1.
                /// </summary>
                void CreateVerticalLines()
                {
                    List<MapPoint> points = new List<MapPoint>();
                    MapPointBuilderEx builder = new MapPointBuilderEx(_spatialReference);

                    for (int column = 0; column < _columns + 1; column++)
                    {
                        CancelTracker.ThrowIfCancellationRequested();
                        points.Clear();
                        builder.X = _originX + _cellWidth * column;

                        for (int row = 0; row < _rows + 1; row++)
                        {
                            builder.Y = _originY + _cellHeight * row;
                            CellState state = _verticalStates[column, row];
                            if (state == CellState.Interior)
                            {
                                points.Add(builder.ToGeometry());
                            }
                            else if (state == CellState.Edge)
                            {
                                points.Add(builder.ToGeometry());
                                AddLine(points, -1, column);
                                points.Clear();
                            }
                            else
                            {
                                AddLine(points, -1, column);
                                points.Clear();
                            }
                        }

                        // Writes whatever is still open at the far end of the column; with no
                        // source, that is the whole column.
                        AddLine(points, -1, column);
                        CancelTracker.Step();
                    }
                }

                /// <summary>
                /// Same walk as CreateVerticalLines, along each row using _horizontalStates; each
                /// line carries its row index and column -1.
                /// </summary>
                void CreateHorizontalLines()
                {
                    List<MapPoint> points = new List<MapPoint>();
                    MapPointBuilderEx builder = new MapPointBuilderEx(_spatialReference);

                    for (int row = 0; row < _rows + 1; row++)
                    {
                        CancelTracker.ThrowIfCancellationRequested();
                        points.Clear();
                        builder.Y = _originY + _cellHeight * row;

                        for (int column = 0; column < _columns + 1; column++)
                        {
                            builder.X = _originX + _cellWidth * column;
                            CellState state = _horizontalStates[column, row];
                            if (state == CellState.Interior)
                            {
                                points.Add(builder.ToGeometry());
                            }
                            else if (state == CellState.Edge)
                            {
                                points.Add(builder.ToGeometry());
                                AddLine(points, row, -1);
                                points.Clear();
                            }
                            else
                            {
                                AddLine(points, row, -1);
                                points.Clear();
                            }
                        }

                        AddLine(points, row, -1);
                        CancelTracker.Step();
                    }
                }

                /// <summary>
                /// Empty or single-point lists give zero length and are skipped, so the Edge and
                /// Empty branches can close lines without checking what has been collected. Lines
                /// are rotated about Origin, the extent center, by Epsilon, the BuildCells angle,
                /// before they are written.
                /// </summary>
                void AddLine(IEnumerable<MapPoint> points, int row, int column)
                {
                    Polyline line = PolylineBuilderEx.CreatePolyline(points, _spatialReference);
                    if (line.Length == 0d)
                        return;

                    line = GeometryEngine.Instance.Rotate(line, Origin, Epsilon) as Polyline;
                    _owner.WriteCell(line, _rows, row, _columns, column);
                }

                /// <summary>
                /// Chooses which state array MarkEdges updates and which end nodes it marks.
                /// </summary>
                internal enum Orientation2 : int
                {
                    Vertical = 0,
                    Horizontal = 1,
                }

                /// <summary>
                /// Empty is the default value, so newly allocated state arrays start with every
                /// segment absent.
                /// </summary>
                internal enum CellState : int
                {
                    Empty = 0,
                    Edge = 1,
                    Interior = 2,
                }
            }
        }
    }
}
