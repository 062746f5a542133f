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
            var generator = new FishnetGenerator();
            generator.Caption = Caption;

            var outputPathParameter = Parameters.GetParameter<OutputFeatureClassParameter>("0012", parameters);
            generator.OutputWorkspace = outputPathParameter.Workspace;
            generator.OutputName = outputPathParameter.Name;
            generator.OutputSpatialReference = outputPathParameter.SpatialReference;
            generator.GeometryType = esriGeometryType.esriGeometryPolygon;
            generator.CellType = CellType.Hexagonal;
            generator.Extent = Parameters.GetParameter<EnvelopeParameter>("0005", parameters).Envelope;
            generator.AddToMap = true;
            generator.RotationAngle = Parameters.GetParameter<DoubleValueParameter>("0010", parameters).Value.GetValueOrDefault();

            var overlayDataSourceParameter = Parameters.GetParameter<SourceItemList>("0000", parameters);
            bool useSelection;

            if (!overlayDataSourceParameter.IsEmpty)
            {
                var dataSource = overlayDataSourceParameter.DataSource;
                var featureSource = dataSource.FeatureSource;

                bool selectedOnly = (options != null && options.Enabled || overlayDataSourceParameter.SelectedOnly) && await overlayDataSourceParameter.HasSelectedFeaturesAsync();

                generator.Source = featureSource;
                generator.SelectedFeaturesOnly = selectedOnly;

                useSelection = (options != null && options.Enabled || overlayDataSourceParameter.SelectedOnly) && await overlayDataSourceParameter.HasSelectedFeaturesAsync();

                await QueuedTask.Run(() => UpdateOverlayCount(overlayDataSourceParameter, useSelection));
            }

            var cellSizeParameter = Parameters.GetParameter<LinearUnitParameter>("0007", parameters);
            generator.HexGrid.SideLength = cellSizeParameter.Value.GetValueOrDefault();
            generator.HexGrid.SideLengthUnits = cellSizeParameter.Units;

            var insCircleRadiusParameter = Parameters.GetParameter<LinearUnitParameter>("0003", parameters);
            generator.HexGrid.InscribedCircleRadius = insCircleRadiusParameter.Value.GetValueOrDefault();
            generator.HexGrid.InscribedCircleRadiusUnits = insCircleRadiusParameter.Units;

            var areaParameter = Parameters.GetParameter<NumericParameter>("0004", parameters);
            generator.HexGrid.Area = areaParameter.Value.GetValueOrDefault();
            generator.HexGrid.AreaUnits = areaParameter.Units;

            generator.HexGrid.CellAngle = Parameters.GetParameter<DoubleValueParameter>("0008", parameters).Value.GetValueOrDefault();

            var hexagonParameter = Parameters.GetParameter<EnumValueParameter<HexagonParameter>>("0002", parameters);
            ParameterStatistics.SetEnumValue(hexagonParameter, StatisticsKey, StatisticsPropertyType.HexagonParameter);

            if (hexagonParameter.Value == HexagonParameter.SIDE_LENGTH) ParameterStatistics.SetEnumValue(cellSizeParameter, StatisticsKey, StatisticsPropertyType.HexagonUnits);
            else if (hexagonParameter.Value == HexagonParameter.INSCRIBED_CIRCLE_RADIUS) ParameterStatistics.SetEnumValue(insCircleRadiusParameter, StatisticsKey, StatisticsPropertyType.HexagonUnits);
            else if (hexagonParameter.Value == HexagonParameter.AREA) ParameterStatistics.SetEnumValue(areaParameter.Units, StatisticsKey, StatisticsPropertyType.HexagonUnits);

            var angle = generator.HexGrid.CellAngle;
            ParameterStatistics.SetEnumValue(angle != 0, StatisticsKey, StatisticsPropertyType.UsedCellAngle);
            ParameterStatistics.SetEnumValue(Parameters.GetParameter<EnumValueParameter<FishnetGeometryType>>("0001", parameters), StatisticsKey, StatisticsPropertyType.FishnetGeometryType);
            angle = generator.RotationAngle;
            ParameterStatistics.SetEnumValue(angle != 0, StatisticsKey, StatisticsPropertyType.UsedRotationAngle);

            await generator.CreateAsync(trackCancel);
        }
    }
}
