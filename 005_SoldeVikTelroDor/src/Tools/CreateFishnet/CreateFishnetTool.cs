/*
 * Builds fishnet grids in ArcGIS Pro from tool parameters. Execute reads FishnetCellShape and runs
 * the rectangle builder for RECTANGULAR or the hexagon builder for NOPOLYGONS; any other value
 * does nothing. The rectangle builder prepares point, polygon and line feature classes, runs the
 * CreateFishnet geoprocessing tool (with an Intersect step when the mask is a polygon layer), then
 * adds spatial indexes, expands extents and post-processes records. The hexagon builder creates
 * hexagon geometries through HexagonP and inserts them with row and column values through an
 * insert cursor. Validation hooks recompute derived parameters when a named parameter changes, and
 * geodatabase work runs inside QueuedTask.Run.
 */
#nullable disable
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using ArcGIS.Core.CIM;
using ArcGIS.Core.Data;
using ArcGIS.Core.Events;
using ArcGIS.Core.Geometry;
using ArcGIS.Desktop.Catalog;
using ArcGIS.Desktop.Core;
using ArcGIS.Desktop.Core.Geoprocessing;
using ArcGIS.Desktop.Editing;
using ArcGIS.Desktop.Framework;
using ArcGIS.Desktop.Framework.Contracts;
using ArcGIS.Desktop.Framework.Dialogs;
using ArcGIS.Desktop.Framework.Threading.Tasks;
using ArcGIS.Desktop.GeoProcessing;
using ArcGIS.Desktop.Mapping;
using ArcGIS.Desktop.Mapping.Events;
using SoldeVik.TelroDor.Core;
using SoldeVik.TelroDor.Core.Customization_old;
using SoldeVik.TelroDor.Internal;
using SoldeVik.TelroDor.Objects.Geometry;
using ITrackCancel = SoldeVik.TelroDor.Core.ICancelTracker;
using GeometryType = ArcGIS.Core.Geometry.GeometryType;

#nullable enable

namespace SoldeVik.TelroDor.Tools.CreateFishnet
{
    [Customizable(CustomizableAttribute.CustomizationGroup.Components, IsHidden = false)]
    public sealed partial class CreateFishnetTool : ToolBase
    {
        public const string ToolNameToGenerateDefaultPath = "CreateFishnet";

        /// <summary>
        /// Computes three geodesic distances and an area value from _p and stores them in
        /// SmallerDistance, MiddleDistance, LargerDistance and Area. The distances run from the
        /// projected origin point to vertices 2, 0 and 1 of a HexagonP polyline built at the same
        /// origin with half of _p.Interval and projected to WGS84. The polyline must have at least
        /// three points, or the index lookups throw.
        /// </summary>
        private async Task UpdateHexagonParameters()
        {
            // A negative Y is shifted by 500 and a zero or positive Y is used as is. For example,
            // Y = -120 gives hexY = 380, and Y = 40 stays 40.
            int hexY = _p.Y + 500;

            if (_p.Y >= 0)
                hexY = _p.Y;

            var p = new Point(_p.X, hexY);
            var geom = await GeometryEngine.Instance.ProjectAsync(p, SpatialReference);

            HexagonP hp = new HexagonP { OriginX = _p.X, OriginY = hexY, RowAxis = 0, ColAxis = 0, Interval = _p.Interval / 2 };
            var geomh = await GeometryEngine.Instance.ProjectAsync(hp.ToPolyline(), SpatialReferences.WGS84);

            SmallerDistance = GeometryEngine.Instance.GeodesicDistance(geom, geomh.Points[2]);
            MiddleDistance = GeometryEngine.Instance.GeodesicDistance(geom, geomh.Points[0]);
            LargerDistance = GeometryEngine.Instance.GeodesicDistance(geom, geomh.Points[1]);

            // Worked example with Interval 10: (10 / 2.0)² = 25, times 6 times 3 gives 450, times
            // √3 / 2 gives about 389.7, which rounds to 390. Math.Round uses banker's rounding
            // here, so an exact .5 goes to the even neighbour.
            Area = Math.Round(Math.Pow(_p.Interval / 2.0, 2) * 6.0 * 3.0 * Math.Sqrt(3.0) / 2.0);
        }

        /// <summary>
        /// Sets the output feature class parameter to Polygon when the geometry-type selection is
        /// POLYGON and to Polyline for every other value, including the default. The method does
        /// its work synchronously and returns a completed task so it can be awaited from the
        /// validation switch.
        /// </summary>
        private Task UpdateOutputFeatureClassParameter()
        {
            var geometryTypeSelection = (EnumValueParameter<FishnetGeometryType>)Parameters[@"FishnetGeometryType"];
            OutputFeatureClassParameter outputFeatureClassParameter = (OutputFeatureClassParameter)Parameters[@"OutputFeatureClass"];
            outputFeatureClassParameter.Geometry = geometryTypeSelection.Value switch
            {
                FishnetGeometryType.POLYGON => Objects.Geometry.GeometryType.Polygon,
                _ => Objects.Geometry.GeometryType.Polyline,
            };
            return Task.CompletedTask;
        }

        private async Task UpdateRowFieldIndexParameter()
        {
            // Looks up the index of RowField in Input and unboxes ReturnValue to int. The unboxing
            // throws if ReturnValue is null or is not a boxed int.
            RowFieldIndex = (int)(await GeodatabaseTools.GetFieldIndexAsync(@Input, @RowField, @"", CancelableProgressor.None)).ReturnValue;
        }
        
        private async Task UpdateColumnFieldIndexParameter()
        {
            // Same lookup as for the row field, but for ColumnField. The result is stored in
            // ColumnFieldIndex.
            ColumnFieldIndex = (int)(await GeodatabaseTools.GetFieldIndexAsync(@Input, @ColumnField, @"", CancelableProgressor.None)).ReturnValue;
        }
        
        /// <summary>
        /// Reprojects the mask geometry held in _p into the tool's SpatialReference and stores it
        /// in Geometry. The null-forgiving operator means the code assumes _p.Geometry is set when
        /// MaskLayer changes.
        /// </summary>
        public async Task UpdateGeometryParameter()
        {            
                Geometry = await GeometryEngine.Instance.ProjectAsync(_p.Geometry!, SpatialReference);
        }

        /// <summary>
        /// Called once for each changed parameter and dispatched on its name. It refreshes
        /// whichever derived value depends on that parameter and returns the same message log it
        /// received. Names that are not listed fall through with no change.
        /// </summary>
        protected override async Task<IMessageLog> ValidateParameterInternal(IMessageLog result, IParameter param)
        {
            switch (param.Name)
            {
                case @"FishnetCellShape":
                    switch (FishnetCellShape)
                    {
                        case FishnetCellShape.RECTANGULAR:
                            break;
                        case FishnetCellShape.HEXAGONAL:
                            return await ValidateRectangleParameters(result, param);
                        case FishnetCellShape.NOPOLYGONS:
                            return await ValidateHexagonParameters(result, param);
                        default:
                            return await ValidateRectangleParameters(result, param);
                    }
                    break;
                case @"FishnetGeometryType":
                    await UpdateOutputFeatureClassParameter();
                    break;
                case @"RowField":
                    await UpdateRowFieldIndexParameter();
                    break;
                case @"ColumnField":
                    await UpdateColumnFieldIndexParameter();
                    break;
                case @"MaskLayer":
                    await UpdateGeometryParameter();
                    break;
                default:
                    break;
            }
            return result;
        }
        
        /// <summary>
        /// Each of the five grid-defining parameters (row count, column count, template extent,
        /// cell width, cell height) triggers UpdateYCoordinateParameters. Every other name leaves
        /// the log untouched.
        /// </summary>
        public async Task<IMessageLog> ValidateRectangleParameters(IMessageLog result, IParameter param)
        {
            switch (param.Name)
            {
                case @"NumberRows":
                case @"NumberColumns":
                case @"TemplateExtent":
                case @"CellWidth":
                case @"CellHeight":
                    await UpdateYCoordinateParameters();
                    break;
                default:
                    break;
            }
            return result;
        }
        /// <summary>
        /// A change to Interval or to _p recomputes the hexagon distances and area. The braces only
        /// scope the case body.
        /// </summary>
        public async Task<IMessageLog> ValidateHexagonParameters(IMessageLog result, IParameter param)
        {
            switch (param.Name)
            {
                case @"Interval":
                case @"_p":
                {
                    await UpdateHexagonParameters();
                    break;
                }
                default:
                    break;
            }
            return result;
        }

        /// <summary>
        /// Reads the shape from the passed collection, not from the FishnetCellShape property, so
        /// the value used is the one submitted with this run. The trackCancel and options arguments
        /// are forwarded unchanged to the chosen builder.
        /// </summary>
        public override async Task Execute(IParameterCollection parameters, ITrackCancel? trackCancel = null, OptionSet? options = null, IToolMessages? messages = null)
        {
            FishnetCellShape shape = ((EnumValueParameter<FishnetCellShape>)parameters[@"FishnetCellShape"]).Value;

            switch (shape)
            {
                case FishnetCellShape.RECTANGULAR:
                    await ExecuteRectangleBuilder(parameters, trackCancel, options);
                    break;
                case FishnetCellShape.NOPOLYGONS:
                    await ExecuteHexagonBuilder(parameters, trackCancel, options);
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Runs in stages. It creates the output point class and its sibling _poly and _line
        /// classes in one edit operation, then builds CreateFishnet parameters from either the
        /// origin and opposite coordinates or the mask's workspace. Next it reads the mask's
        /// definition and feature count and branches on the mask's shape type. At 80% it adds
        /// spatial indexes, expands extents and post-processes through Target. The _poly and _line
        /// classes are deleted at the end, so only the output class remains.
        /// </summary>
        public async Task ExecuteRectangleBuilder(IParameterCollection parameters, ITrackCancel? trackCancel = null,
            OptionSet? options = null)
        {
            FeatureClass? mask = ((Parameter<FeatureClass>)parameters[@"MaskLayer"]).Value;
            FishnetCellShape shape = ((EnumValueParameter<FishnetCellShape>)parameters[@"FishnetCellShape"]).Value;

            // RowField and ColumnField are read here as int parameter values and are passed to
            // Target later.
            int row = ((Parameter<int>)parameters[@"RowField"]).Value;
            int col = ((Parameter<int>)parameters[@"ColumnField"]).Value;

            // Splits the output path into a prefix and a name. For example, output
            // "C:\data.gdb\Grid" gives name "Grid" and input "C:\data.gdb\", so the scratch
            // classes become "C:\data.gdb\_poly" and "C:\data.gdb\_line". If output ends with a
            // separator, name is empty and input is the whole path.
            var output = GetPath(@"OutputFeatureClass", parameters);
            string name = Path.GetFileName(output);
            string input = output[..^name.Length];

            await QueuedTask.Run(() =>
            {
                // All three classes are created by one edit operation, so they are built in a
                // single ExecuteAsync call.
                BaseEditOperation op = new();
                op.Create(SpatialReference, output, GeometryType.Point, field_index_join.append_join_name);
                op.Create(SpatialReference, input + @"_poly", GeometryType.Polygon,
                    field_index_join.append_join_name);
                op.Create(SpatialReference, input + @"_line", GeometryType.Polyline,
                    field_index_join.append_join_name);
                return op.ExecuteAsync();
            }).ConfigureAwait(false);

            var p = CreateFeatureClassParameters();

            p[@"SpatialReference"] = SpatialReferenceParameter();

            FeatureClass? fc = null;
            int templateFeatureCount = 0;

            // With no mask, the extent is written as "XMin YMin XMax YMax" separated by spaces;
            // for example, origin 0,0 and opposite 100,50 give "0 0 100 50". With a mask, a
            // "format|datastore name" workspace string is used instead.
            if (mask == null)
                p[@"TemplateExtent"] = $@"{OriginCoordX} {OriginCoordY} {OppositeCoordX} {OppositeCoordY}";
            else
                p[@"TemplateWorkspace"] = mask.Format(DataFormat.ArcProGeodatabase) + @"|" +
                                          ((Container)mask.GetDatastore()).Name;
            
            FeatureClassDefinition? fcDef = null;
            // The mask's definition and feature count are read inside QueuedTask.Run, as the Pro
            // SDK requires for these Core data calls. A null mask leaves fcDef null and the count
            // at 0.
            await QueuedTask.Run(() =>
            {
                fc = mask;
                fcDef = mask?.GetDefinition();
                templateFeatureCount = (int)(fc?.GetCount() ?? 0);
            }).ConfigureAwait(false);

            // With no mask, fcDef is null, so geomType becomes Unknown and the final else branch
            // runs CreateFishnet once with p.
            GeometryType geomType = fcDef?.GetShapeType() ?? GeometryType.Unknown;

            // xy records the above/below state that later selects the ExpandFeatureClassExtent
            // direction. It starts at below.
            var xy = above_below.below;

            // A polyline mask needs no intersection, so CreateFishnet runs once with the shared
            // parameters.
            if (geomType == GeometryType.Polyline)
            {
                await ExecuteGeoprocessAsync(Tool.Create("management.CreateFishnet", p), null, null,
                    options?.ToGPExecuteToolFlags() ?? DefaultGPExecuteToolFlags).ConfigureAwait(false);
            }
            else if (geomType == GeometryType.Polygon)
            {
                FeatureClassParameters pl;

                double cellWidth;
                double cellHeight;
                int rows;
                int cols;
                await QueuedTask.Run(async () =>
                {
                    // A separate parameter set writes a polyline fishnet named "_fishnetline". It
                    // copies the has_m, has_z and spatial reference values from p so both fishnets
                    // match.
                    pl = new()
                    {
                        { @"out_feature_class", @"_fishnetline" },
                        { @"geometry_type", @"POLYLINE" },
                        { @"has_m", p[@"has_m"] },
                        { @"has_z", p[@"has_z"] },
                        { @"SpatialReference", p[@"SpatialReference"] }
                    };

                    var extent_maks = fcDef?.GetExtent();
                    // Width is |XMax| minus |XMin|, floored at 0.1. For example, XMin 100 and XMax
                    // 350 give 250, while XMin -50 and XMax 30 give -20, which becomes 0.1. A null
                    // extent also gives 0.1. Height is computed the same way from Y.
                    double width =
                        Math.Max(Math.Abs(extent_maks?.XMax ?? 0) - Math.Abs(extent_maks?.XMin ?? 0), 0.1);
                    double height =
                        Math.Max(Math.Abs(extent_maks?.YMax ?? 0) - Math.Abs(extent_maks?.YMin ?? 0), 0.1);
                    
                    cellWidth = ((Parameter<double>)parameters[@"CellWidth"]).Value;
                    cellHeight = ((Parameter<double>)parameters[@"CellHeight"]).Value;
                    // The counts are the truncated maximum of the extent size, the cell size and
                    // 1. For example, height 250.7 and cellHeight 10 give rows = 250.
                    rows = (int)Math.Max(Math.Max(height, cellHeight), 1);
                    cols = (int)Math.Max(Math.Max(width, cellWidth), 1);

                    var templateExtent =
                        $@"{extent_maks?.XMin ?? 0 - cols * 0.2} {extent_maks?.YMin ?? 0 - rows * 0.1} {extent_maks?.XMax ?? 0 + cols * 0.2} {extent_maks?.YMax ?? 0 + rows * 0.1}";

                    pl[@"template"] = templateExtent;
                    p[@"TemplateExtent"] = templateExtent;

                    await ExecuteGeoprocessAsync(Tool.Create("management.CreateFishnet", pl)).ConfigureAwait(false);
                    if (GeometryEngine.Instance.Area(fcDef.GetExtent()) > 0 &&
                        GeometryEngine.Instance.IsSimple(fcDef.GetExtent()) || true)
                    {
                        // Takes the first feature class named "_fishnetline" in the current
                        // workspace. The result is null if none matches.
                        var polyline = FeatureClassTools
                            .GetFeatureClasses(@"CURRENT WORKSPACE", (FeatureType?)geomType, @"ALL", @"_fishnetline")
                            .FirstOrDefault();
                        // The finally part runs whether or not the try steps throw. The second
                        // CreateFishnet and the intersect into the _line class therefore always
                        // run, and xy is below when this block ends.
                        try
                        {
                            xy = above_below.above;
                            // Each bound is padded by 0.2 × cols in X and 0.1 × rows in Y. For
                            // example, XMin 100 with cols 250 gives 100 - 50 = 50. Because of the
                            // nullable arithmetic, a null extent yields empty pieces in the
                            // string.
                            p[@"TemplateExtent"] =
                                $@"{extent_maks?.XMin - 0.2 * cols} {extent_maks?.YMin - 0.1 * rows} {extent_maks?.XMax + 0.2 * cols} {extent_maks?.YMax + 0.1 * rows}";

                            await ExecuteGeoprocessAsync(Tool.Create("management.CreateFishnet", p), null, null,
                                options?.ToGPExecuteToolFlags() ?? DefaultGPExecuteToolFlags).ConfigureAwait(false);
                            await ExecuteGeoprocessAsync(Tool.Create(@"analysis.Intersect",
                                new FeatureClassParameters { polyline, mask, _p.OutputFeatureClass })).ConfigureAwait(false);
                        }
                        finally
                        {
                            xy = above_below.below;
                            await ExecuteGeoprocessAsync(Tool.Create("management.CreateFishnet", p)).ConfigureAwait(false);
                            await ExecuteGeoprocessAsync(Tool.Create(@"analysis.Intersect",
                                new FeatureClassParameters { polyline, mask, input + @"_line" })).ConfigureAwait(false);
                        }
                    }
                }).ConfigureAwait(false);
            }
            else
            {
                await ExecuteGeoprocessAsync(Tool.Create("management.CreateFishnet", p), null, null,
                    options?.ToGPExecuteToolFlags() ?? DefaultGPExecuteToolFlags).ConfigureAwait(false);
            }

            // Progress is set once fishnet generation is done. The geoprocessing calls above were
            // awaited first.
            Percentage = 80;

            await QueuedTask.Run(async () =>
            {
                // One AddSpatialIndex call covers all three classes. The _poly and _line classes
                // must still exist at this point, which is why the delete comes last.
                await ExecuteGeoprocessAsync(Tool.Create("management.AddSpatialIndex",
                    new FeatureClassParameters(output, input + @"_poly", input + @"_line"))).ConfigureAwait(false);

                // Point masks skip extent expansion. Every other type expands all three classes by
                // 200 map units, in the direction xy records.
                if (geomType != GeometryType.Point)
                {
                    if (xy == above_below.above)
                    {
                        await ExecuteGeoprocessAsync(Tool.Create("management.ExpandFeatureClassExtent",
                            new FeatureClassParameters(output, direction.ABOVE, 200, @"MAP_UNITS"))).ConfigureAwait(false);
                        await ExecuteGeoprocessAsync(Tool.Create("management.ExpandFeatureClassExtent",
                            new FeatureClassParameters(input + @"_poly", direction.ABOVE, 200,
                                @"MAP_UNITS"))).ConfigureAwait(false);
                        await ExecuteGeoprocessAsync(Tool.Create("management.ExpandFeatureClassExtent",
                            new FeatureClassParameters(input + @"_line", direction.ABOVE, 200,
                                @"MAP_UNITS"))).ConfigureAwait(false);
                    }
                    else
                    {
                        await ExecuteGeoprocessAsync(Tool.Create("management.ExpandFeatureClassExtent",
                            new FeatureClassParameters(output, direction.BELOW, 200, @"MAP_UNITS"))).ConfigureAwait(false);
                        await ExecuteGeoprocessAsync(Tool.Create("management.ExpandFeatureClassExtent",
                            new FeatureClassParameters(input + @"_poly", direction.BELOW, 200,
                                @"MAP_UNITS"))).ConfigureAwait(false);
                        await ExecuteGeoprocessAsync(Tool.Create("management.ExpandFeatureClassExtent",
                            new FeatureClassParameters(input + @"_line", direction.BELOW, 200,
                                @"MAP_UNITS"))).ConfigureAwait(false);
                    }
                }

                // Target combines the shape, the NumberRows and NumberColumns parameters, and the
                // row and column values read above. Recalc then receives the mask's geometry type
                // and feature count.
                Target target = new(shape, ((Parameter<int>)parameters[@"NumberRows"]).Value,
                    ((Parameter<int>)parameters[@"NumberColumns"]).Value, row, col);
                target.Recalc(geomType, templateFeatureCount);

                if (geomType == GeometryType.Point)
                {
                    // The table name is "input_labels_line" followed by target.NumberField, and it
                    // also receives target.Delta. Recalc must therefore run before this call.
                    var table = TableFromConnectionSDE(mask, input, @"input_labels_line" + target.NumberField,
                        target.Delta);

                    var ps = CreateFeatureClassParameters();
                    ps[@"out_feature_class"] = @"OutFeatureClass";
                    ps[@"geometry_type"] = @"POINT";
                    ps[@"SpatialReference"] = _p.SpatialReference;
                    ps[@"template"] = _p.TemplateExtent;

                    // The point class is created only when options is non-null and ValidateOnly is
                    // false. A null options object skips creation, and the field additions that
                    // follow then target a class this run did not create.
                    if (options is { ValidateOnly: false })
                    {
                        await ExecuteGeoprocessAsync(Tool.Create("management.CreateFeatureClass", ps),
                            null, null, options?.ToGPExecuteToolFlags() ?? DefaultGPExecuteToolFlags).ConfigureAwait(false);
                    }

                    Percentage = 90;

                    // Adds a LONG field named id to OutFeatureClass. The three empty strings leave
                    // its optional settings at their defaults.
                    await ExecuteGeoprocessAsync(Tool.Create(@"management.AddField", new FeatureClassParameters(
                        @"OutFeatureClass",
                        @"id",
                        @"LONG",
                        "",
                        "",
                        ""
                        ))).ConfigureAwait(false);

                    // Adds a Location text field of length 1024 to OutFeatureClass, which receives
                    // the location values in the append below.
                    await ExecuteGeoprocessAsync(Tool.Create(@"management.AddField", new FeatureClassParameters(
                        @"OutFeatureClass",
                        @"Location",
                        @"Text",
                        field_type.TEXT.ToString(),
                        1024,
                        ""
                    ))).ConfigureAwait(false);

                    Percentage = 95;

                    try
                    {
                        // The field-map string sends the table's templatekey to id, AdminUnit to
                        // AdminUnit and location to Location, taking the first value for each.
                        await ExecuteGeoprocessAsync(Tool.Create(@"management.Append", new FeatureClassParameters(
                            table.Name,
                            @"OutFeatureClass",
                            matched_field.TEST.ToString(),
                            $@"""id"" ""id"" false true false 4 Long 0 0 ,First,#,{table.Name},{@"templatekey"},-1,-1;""AdminUnit"" ""AdminUnit"" false true false 512 Text 0 0 ,First,#,{table.Name},{@"AdminUnit"},0,128;""Location"" ""Location"" false true false 1024 Text 0 0 ,First,#,{table.Name},{@"location"},0,128",
                            new FeatureClassParameters
                            {
                                { @"templatekey", @"" },
                                { @"location", @"" }
                            })))
                            .ConfigureAwait(false);
                    }
                    catch (Exception e)
                    {
                        // Tags the exception with a step code and rethrows with throw; so the
                        // original stack trace is kept.
                        e.Data.Add(@"step", @"(MA-0017)");
                        throw;
                    }

                    // Reopens fc over both OutFeatureClass and the output class so
                    // UpdateGeodatabaseRecords can work across them.
                    fc = FeatureClassFactory.Instance.OpenGeodatabase(fc, new[]
                    {
                        new FeatureClassDescription(@"OutFeatureClass"),
                        new FeatureClassDescription(output)
                    });

                    await UpdateGeodatabaseRecords(fc, @"TempTable").ConfigureAwait(false);
                }
                else if (geomType == GeometryType.Polygon)
                {
                    // Polygon masks post-process through UpdateShapeRecords, which receives the
                    // input prefix, the mask and the recalculated Target.
                    await UpdateShapeRecords(fc, input, mask, target);
                }


            }).ConfigureAwait(false);
            // Progress reaches 100 before the scratch _poly and _line classes are deleted.
            Percentage = 100;
            await QueuedTask.Run(async () =>
            {
                    await ExecuteGeoprocessAsync(Tool.Create("management.Delete", new FeatureClassParameters(input + "_poly", input + "_line"))).ConfigureAwait(false);
            });
        }

        /// <summary>
        /// Creates the output class, builds a HexagonP at _p's origin with the full interval, and
        /// generates hexagon geometries. Without a mask it inserts every generated cell. With a
        /// mask it keeps only cells that fall almost wholly inside a matching mask feature. Inserts
        /// are queued as callbacks on op and flushed in batches. The method then runs
        /// UpdateGeodatabaseRecords over the whole output class.
        /// </summary>
        public async Task ExecuteHexagonBuilder(IParameterCollection parameters, ITrackCancel? trackCancel = null, OptionSet? options = null)
        {
            FeatureClass? mask = ((Parameter<FeatureClass>)parameters[@"MaskLayer"]).Value;
            GeometryType geomType = ((Parameter<GeometryType>)parameters[@"OutputFeatureClass"]).Value;
            // This local _p shadows the class field of the same name, so every _p in this method
            // refers to the parameter value.
            Point _p = ((Parameter<Point>)parameters[@"_p"]).Value;

            string path = GetPath(@"OutputFeatureClass", parameters);

            BaseEditOperation op = new();
            await QueuedTask.Run(() =>
            {
                op.Create(SpatialReference, path, geomType, field_index_join.append_join_name);
                return op.ExecuteAsync();
            }).ConfigureAwait(false);

            HexagonP hp = new()
            {
                OriginX = _p.X,
                OriginY = _p.Y,
                RowAxis = 0,
                ColAxis = 0,
                Interval = _p.Interval
            };

            // Progress jumps to 90 before any geometry is generated or inserted.
            Percentage = 90;

            if (mask == null)
            {
                await QueuedTask.Run(async () =>
                {
                    var geometry = hp.ToPolygon(_p.NumberRows, _p.NumberColumns, geomType == GeometryType.Polygon,
                        _p.OriginCoordX, _p.OriginCoordY, _p.OppositeCoordX, _p.OppositeCoordY);
                    var rowColBuilder = new EditOperation
                    {
                        Name = @"RowColBuilder",
                        SelectNewFeatures = false
                    };
                    // The cursor's field order is SHAPE@, ColumnField, RowField. The mask branch
                    // below uses RowField before ColumnField.
                    var cursor = FeatureClassTools.GetInsertCursor(path,
                        new[] { @"SHAPE@", _p.ColumnField, _p.RowField }, new CursorParameters(true));
                    try
                    {
                        for (int i = 0; i < geometry.Count; i++)
                        {
                            var row = cursor.Add().As<Row_Buffer>();
                            row.Cell.SHAPE.Value = geometry[i];
                            // Cells are numbered column by column. With NumberRows 3, i = 7 gives
                            // row 1 and column 2, and i = 2 gives row 2 and column 0. For i ≥ 0
                            // both branches of the conditional equal i % NumberRows. A NumberRows
                            // of 0 throws DivideByZeroException as soon as the first cell is
                            // handled.
                            row.Cell[_p.RowField!].Value = i >= _p.NumberRows ? i % _p.NumberRows : i;
                            row.Cell[_p.ColumnField!].Value = i / _p.NumberRows;
                            row.Store();

                            // The insert is deferred as a callback on op rather than run now. The
                            // callback receives the stored row buffer.
                            op.Callback(_ =>
                            {
                                _ = cursor.Insert(row, _);
                            }, row);

                            // Flushes the builder at indices 0, 20, 40 and so on, or whenever op
                            // is already queued on it.
                            if (i % 20 == 0 || rowColBuilder.IsQueued(op))
                                await rowColBuilder.ExecuteAsync().ConfigureAwait(false);
                        }
                    }
                    finally
                    {
                        // The cursor is disposed even if an insert throws.
                        await GeodatabaseTools.DisposeAsync(cursor).ConfigureAwait(false);
                    }
                });
            }
            else
            {
                // Environment is captured before entering QueuedTask.Run so the lambda changes the
                // same object.
                var env = Environment;

                await QueuedTask.Run(async () =>
                {
                    FeatureClassDefinition fcDef = mask.GetDefinition();
                    var extent_mask = fcDef.GetExtent();

                    env.OutputCoordinateSystem = SpatialReference;
                    // Width is |XMax| minus |XMin| minus 1.5 × Interval, but never less than 10 ×
                    // Interval. For example, with Interval 10, XMin 0 and XMax 300, 285 beats 100,
                    // and the column count becomes ceil(285 / 20) = 15.
                    double width = Math.Max(
                        Math.Abs(extent_mask?.XMax ?? 0) - Math.Abs(extent_mask?.XMin ?? 0) - (1.5 * _p.Interval),
                        10 * _p.Interval);
                    double height = Math.Max(
                        (Math.Abs(extent_mask?.YMax ?? 0) - Math.Abs(extent_mask?.YMin ?? 0)) - (1.5 * _p.Interval),
                        10 * _p.Interval);

                    var geometry_all = hp.ToPolygon(
                        (int)Math.Ceiling(width / (2.0 * _p.Interval)),
                        (int)Math.Ceiling(height / (2.0 * _p.Interval)),
                        geomType == GeometryType.Polygon,
                        Math.Ceiling(extent_mask?.XMin ?? 0 - width / 2),
                        Math.Ceiling(extent_mask?.YMin ?? 0 - height / 2),
                        Math.Ceiling(extent_mask?.XMax ?? 0 + width / 2),
                        Math.Ceiling(extent_mask?.YMax ?? 0 + height / 2));

                    var rowColBuilder = new EditOperation
                    {
                        Name = @"Build Row & Column",
                        SelectNewFeatures = false
                    };

                    var cursor = FeatureClassTools.GetInsertCursor(path,
                        new[] { @"SHAPE@", _p.RowField, _p.ColumnField }, new CursorParameters(true));

                    op.Create(SpatialReference, path, geomType, field_index_join.append_join_name);
                    try
                    {
                        int idx = 0;
                        // idx advances for every generated cell, matched or not, so the row value
                        // follows the cell's position in geometry_all.
                        foreach (var geom in geometry_all)
                        {
                            // Only the first mask feature returned for the cell's geometry is
                            // used.
                            var r = mask.Search(geom);
                            if (r.MoveNext())
                            {
                                var r_f = r.Current.As<Row_Buffer>();
                                var fid = r_f.Cell.Fid;
                                var shape = r_f.Cell.SHAPE;
                                var envelope = shape.Extent;

                                double x0 = (extent_mask?.XMin ?? 0 - envelope.XMin) / (2.0 * _p.Interval);
                                double y0 = (extent_mask?.YMax ?? 0 - envelope.YMax) / (2.0 * _p.Interval);
                                double y1 = (extent_mask?.YMin ?? 0 - envelope.YMin) / (2.0 * _p.Interval);

                                // colBuffer is 1 only when x0's fractional part is exactly 0.5.
                                // For example, 3.5 gives 1 and 3.25 gives 0. For -3.5, truncation
                                // gives -3 and a fraction of -0.5, so the result is 0.
                                int colBuffer = (x0 - Math.Truncate(x0)) switch
                                {
                                    0.5 => 1,
                                    _ => 0
                                };
                                // rowBuffer is 1 only when the fractional parts of both y0 and y1
                                // are exactly 0.5.
                                int rowBuffer =
                                    (y0 - Math.Truncate(y0) == 0.5 && y1 - Math.Truncate(y1) == 0.5) ? 1 : 0;

                                if (rowBuffer != 0 || colBuffer != 0 || true)
                                {
                                    var square = hp.ToPolygon(1, 1, geomType == GeometryType.Polygon);
                                    var tg = square.Transform(
                                        SpatialReference.GetTransformation(env.OutputCoordinateSystem,
                                            default(Envelope)));

                                    // Difference leaves the part of the cell outside the mask
                                    // feature. The cell is kept when that part is at most 0.1% of
                                    // the cell's area. For example, a cell of area 400 passes only
                                    // if at most 0.4 lies outside.
                                    var overlap = GeometryEngine.Instance.Difference(tg, shape, false);
                                    if (overlap.Area <= tg.Area * 0.001)
                                    {
                                        // The column value is the mask feature's fid plus
                                        // colBuffer, and the row value is idx plus rowBuffer. Both
                                        // are rounded, and the cell's geometry goes into SHAPE.
                                        var attributes = new Dictionary<string, object>
                                        {
                                            { @"SHAPE", geom },
                                            { _p.ColumnField!, Math.Round(fid + colBuffer) },
                                            { _p.RowField!, Math.Round(idx + rowBuffer) }
                                        };

                                        op.Callback(_ =>
                                        {
                                            _ = cursor.Insert(attributes);
                                        }, attributes);

                                        // Same batching rule as the unmasked branch, but keyed on
                                        // idx, which counts rejected cells too.
                                        if (idx % 20 == 0 || rowColBuilder.IsQueued(op))
                                            await rowColBuilder.ExecuteAsync().ConfigureAwait(false);
                                    }
                                }
                            }

                            idx++;
                        }
                    }
                    finally
                    {
                        await GeodatabaseTools.DisposeAsync(cursor).ConfigureAwait(false);
                    }

            });
            }

            await QueuedTask.Run(async () =>
            {
                // Runs in both branches, reopening the output class and passing an empty
                // QueryFilter so every record is processed.
                await UpdateGeodatabaseRecords(FeatureClassFactory.Instance.OpenGeodatabase(path), null,
                    new QueryFilter());
            }).ConfigureAwait(false);
            
            Percentage = 100;
        }
        
        /// <summary>
        /// Returns this tool when the cell shape is the enum's default value or RECTANGULAR. Any
        /// other shape is passed to the base implementation.
        /// </summary>
        public override IToolDefinition GetRealTool(IParameterCollection parameters)
        {
            FishnetCellShape cellShape = ((EnumValueParameter<FishnetCellShape>)parameters[@"FishnetCellShape"]).Value;
            if (cellShape == default)
                return this;
            return cellShape switch
            {
                FishnetCellShape.RECTANGULAR => this,
                _ => base.GetRealTool(parameters)
            };
        }
    }
}
