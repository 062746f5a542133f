/*
 * Builds a hexagonal polygon fishnet by copying tool parameters into a FishnetGenerator,
 * optionally attaching the first mask layer entry, recording usage statistics about the chosen
 * options, and finally running generation. All generator settings are assigned before
 * GenerateAsync is awaited, and the mask branch only runs when the mask list has entries.
 */
using System;
using System.Threading.Tasks;

using ArcGIS.Core.CIM;
using ArcGIS.Desktop.Framework.Threading.Tasks;

using SoldeVik.TelroDor.Tools.Statistics;
using SoldeVik.TelroDor.Tools.Parameters;
using SoldeVik.TelroDor.Core;
using SoldeVik.TelroDor.Configurator.Configs;
using SoldeVik.TelroDor.Internal;


namespace SoldeVik.TelroDor.Tools.CreateFishnet
{
    public sealed partial class CreateFishnetTool : ToolBase
    {
        private async Task CreateHexagonFishnetAsync(IParameterCollection parameters, OptionSet options, ICancelTracker trackCancel)
        {
            // The generator is configured field by field below and used once at the end; the
            // output is always polygon cells of hexagonal type and is added to the map.
            var generator = new FishnetGenerator();
            generator.Title = Name;

            var outputPathParameter = ((OutputFeatureClassParameter)parameters["OutputFeatureClass"]);
            generator.OutputWorkspace = outputPathParameter.Workspace;
            generator.OutputName = outputPathParameter.DatasetName;
            generator.GeometryType = esriGeometryType.esriGeometryPolygon;
            generator.CellType = CellType.Hexagonal;
            generator.Direction = CellsGenerationOrigin;
            generator.Settings = ((EnvelopeParameter)parameters["Extent"]).Extent;
            generator.AddToMap = true;
            // CellSize is read from the parameter named xtFishnetAngleHidden; a null value becomes
            // 0 through GetValueOrDefault.
            generator.CellSize = ((DoubleValueParameter)parameters["xtFishnetAngleHidden"]).Value.GetValueOrDefault();

            var overlayDataSourceParameter = ((SourceItemList)parameters["MaskLayer"]);
            bool useSelection;

            // With an empty mask list, LayerSource and ClipToBoundary keep whatever values the
            // generator starts with and no overlay count update runs.
            if (!overlayDataSourceParameter.IsEmpty2)
            {
                var dataSource = overlayDataSourceParameter.FirstEntry;
                var featureSource = dataSource.ToFeatureSource();

                // Because && binds tighter than ||, this reads as ((options set and enabled) or
                // UseSelection) and HasSelection; for example options null, UseSelection true and
                // no selection gives false.
                bool selectedOnly = (options != null && options.Enabled || overlayDataSourceParameter.UseSelection) && await overlayDataSourceParameter.HasSelection.GetValueAsync();

                generator.LayerSource = featureSource;
                generator.ClipToBoundary = selectedOnly;

                // The same expression is evaluated again, awaiting HasSelection a second time, and
                // the result is handed to the overlay count update.
                useSelection = (options != null && options.Enabled || overlayDataSourceParameter.UseSelection) && await overlayDataSourceParameter.HasSelection.GetValueAsync();

                // QueuedTask.Run executes the count update on ArcGIS Pro's queued worker thread,
                // and the await finishes it before the hexagon settings are read.
                await QueuedTask.Run(() => new FishnetCancelContext { Tool = this, overlayDataSourceParameter = overlayDataSourceParameter, useSelection = useSelection }.UpdateOverlayCount());
            }

            // Each hexagon measure pairs a value with its units; a missing value becomes 0.
            var cellSizeParameter = ((LinearUnitParameter)parameters["CellWidth"]);
            generator.HexParameters.Offset = cellSizeParameter.Value.GetValueOrDefault();
            generator.HexParameters.EdgeUnits = cellSizeParameter.SelectedUnits;

            var insCircleRadiusParameter = ((LinearUnitParameter)parameters["CellHeight"]);
            generator.HexParameters.Spacing = insCircleRadiusParameter.Value.GetValueOrDefault();
            generator.HexParameters.SpacingUnits = insCircleRadiusParameter.SelectedUnits;

            var areaParameter = ((NumericParameter)parameters["CellArea"]);
            generator.HexParameters.Size = areaParameter.Value.GetValueOrDefault();
            generator.HexParameters.AreaUnits = areaParameter.AreaUnits;

            generator.HexParameters.Angle = ((DoubleValueParameter)parameters["xtCellAngleHidden"]).Value.GetValueOrDefault();

            var hexagonParameter = ((EnumValueParameter<HexagonParameter>)parameters["HexagonParameter"]);
            ParameterStatistics.SetEnumValue(hexagonParameter, Name, StatisticsPropertyType.HexagonParameter);

            // Only the units belonging to the selected hexagon parameter are recorded; any other
            // enum value records no units at all.
            if (hexagonParameter.Value == HexagonParameter.EDGE_LENGTH) ParameterStatistics.SetEnumValue(cellSizeParameter.SelectedUnits, Name, StatisticsPropertyType.HexagonUnits);
            else if (hexagonParameter.Value == HexagonParameter.INSCRIBED_CIRCLE_RADIUS) ParameterStatistics.SetEnumValue(insCircleRadiusParameter.SelectedUnits, Name, StatisticsPropertyType.HexagonUnits);
            else if (hexagonParameter.Value == HexagonParameter.AREA) ParameterStatistics.SetEnumValue(areaParameter.AreaUnits, Name, StatisticsPropertyType.HexagonUnits);

            // The local angle is used twice: first to flag a non-zero cell angle, then reassigned
            // to CellSize to flag a non-zero rotation.
            var angle = generator.HexParameters.Angle;
            ParameterStatistics.SetEnumValue(angle != 0, Name, StatisticsPropertyType.UsedCellAngle);
            ParameterStatistics.SetEnumValue(((EnumValueParameter<FishnetGeometryType>)parameters["FishnetGeometryType"]), Name, StatisticsPropertyType.FishnetGeometryType);
            angle = generator.CellSize;
            ParameterStatistics.SetEnumValue(angle != 0, Name, StatisticsPropertyType.UsedRotationAngle);

            // Generation runs last so every setting above is in place, with the cancel tracker
            // passed straight through.
            await generator.GenerateAsync(trackCancel);
        }
    }
}
