using ArcGIS.Desktop.Framework.Threading.Tasks;
using System;
using System.Threading.Tasks;
using SoldeVik.TelroDor.Configurator.Configs;
using SoldeVik.TelroDor.Core;
using SoldeVik.TelroDor.Internal;
using SoldeVik.TelroDor.Tools.Parameters;
using SoldeVik.TelroDor.Tools.Statistics;

namespace SoldeVik.TelroDor.Tools.CreateFishnet;

/// <summary>
/// Class for creating a fishnet depending on the input parameters
/// </summary>
public sealed partial class CreateFishnetTool : ToolBase
{
    private async Task RunToolAsync(IParameterCollection parameters, OptionSet? options, ICancelTracker trackCancel)
    {
        FishnetGenerator fishnet = new()
        {
            OperationName = Caption
        };

        var outputParameter = (OutputFeatureClassParameter)parameters[ParameterName.OUTPUT_FEATURE_CLASS];
        fishnet.OutputWorkspace = outputParameter.Workspace;
        fishnet.OutputName = outputParameter.FeatureClassName;
        fishnet.OutputSpatialReference = outputParameter.SpatialReference;
        fishnet.GeometryType = ((EnumValueParameter<FishnetGeometryType>)parameters[ParameterName.FISHNET_TYPE]).Value;
        fishnet.CellType = CellType.Rectangular;
        fishnet.Extent = ((EnvelopeParameter)parameters[ParameterName.EXTENT]).Envelope;
        fishnet.AddToMap = true;
        fishnet.RotationAngle = ((DoubleValueParameter)parameters[ParameterName.ROTATION]).Value.GetValueOrDefault();

        var overlayDataSourceParameter = (SourceItemList)parameters[ParameterName.OVERLAY_FEATURE_LAYER];
        bool useSelection;
        if (!overlayDataSourceParameter.IsEmpty())
        {
            IDataSource overlayDataSource = overlayDataSourceParameter.FirstDataSource();
            FeatureSource overlaySource = overlayDataSource.FeatureSource;
            bool useOverlaySelection = (options is not null && options.Enabled || overlayDataSourceParameter.LayerHasSelection()) && await overlayDataSourceParameter.AskUseSelectionAsync();
            fishnet.OverlaySource = overlaySource;
            fishnet.UseSelection = useOverlaySelection;
            useSelection = (options is not null && options.Enabled || overlayDataSourceParameter.LayerHasSelection()) && await overlayDataSourceParameter.AskUseSelectionAsync();
            await QueuedTask.Run(() => UpdateOverlayCount(overlayDataSourceParameter, useSelection));
        }

        var rowsParameter = (LinearUnitParameter)parameters[ParameterName.ROWS];
        fishnet.Grid.NumberRows = Convert.ToInt32(((IntValueParameter)parameters[ParameterName.NUMBER_ROWS]).Value.GetValueOrDefault());
        fishnet.Grid.RowHeight = rowsParameter.Value.GetValueOrDefault();
        fishnet.Grid.RowHeightUnit = rowsParameter.SelectedUnits;

        var rowIndexType = ((EnumValueParameter<IndexType>)parameters[ParameterName.ROW_INDEX_NAME]).Value;
        if (rowIndexType != IndexType.NO_INDEX)
        {
            fishnet.Grid.RowLabels = ((FieldParameter)parameters[ParameterName.ROW_LABELS]).ToStringList();
            switch (rowIndexType)
            {
                case (IndexType.ASCENDING_ZERO_BASED):
                    fishnet.Grid.RowIndexStyle = IndexStyle.NumberStartingWithZero;
                    fishnet.Grid.ReverseRows = false;
                    break;
                case IndexType.ASCENDING_ONE_BASED:
                    fishnet.Grid.RowIndexStyle = IndexStyle.NumberStartingWithOne;
                    fishnet.Grid.ReverseRows = false;
                    break;
                case IndexType.ASCENDING_LETTER_BASED:
                    fishnet.Grid.RowIndexStyle = IndexStyle.CapitalLetter;
                    fishnet.Grid.ReverseRows = false;
                    break;
                case IndexType.DESCENDING_ZERO_BASED:
                    fishnet.Grid.RowIndexStyle = IndexStyle.NumberStartingWithZero;
                    fishnet.Grid.ReverseRows = true;
                    break;
                case IndexType.DESCENDING_ONE_BASED:
                    fishnet.Grid.RowIndexStyle = IndexStyle.NumberStartingWithOne;
                    fishnet.Grid.ReverseRows = true;
                    break;
                case IndexType.DESCENDING_LETTER_BASED:
                    fishnet.Grid.RowIndexStyle = IndexStyle.CapitalLetter;
                    fishnet.Grid.ReverseRows = true;
                    break;
                default:
                    break;
            }
        }

        var columnsParameter = (LinearUnitParameter)parameters[ParameterName.COLUMNS];
        fishnet.Grid.NumberColumns = Convert.ToInt32(((IntValueParameter)parameters[ParameterName.NUMBER_COLUMNS]).Value.GetValueOrDefault());
        fishnet.Grid.ColumnWidth = columnsParameter.Value.GetValueOrDefault();
        fishnet.Grid.ColumnWidthUnit = columnsParameter.SelectedUnits;

        var columnIndexType = ((EnumValueParameter<IndexType>)parameters[ParameterName.INDEX_NAME]).Value;
        if (columnIndexType != IndexType.NO_INDEX)
        {
            fishnet.Grid.ColumnLabels = ((FieldParameter)parameters[ParameterName.COLUMN_LABELS]).ToStringList();
            switch (columnIndexType)
            {
                case (IndexType.ASCENDING_ZERO_BASED):
                    fishnet.Grid.ColumnIndexStyle = IndexStyle.NumberStartingWithZero;
                    fishnet.Grid.ReverseColumns = false;
                    break;
                case IndexType.ASCENDING_ONE_BASED:
                    fishnet.Grid.ColumnIndexStyle = IndexStyle.NumberStartingWithOne;
                    fishnet.Grid.ReverseColumns = false;
                    break;
                case IndexType.ASCENDING_LETTER_BASED:
                    fishnet.Grid.ColumnIndexStyle = IndexStyle.CapitalLetter;
                    fishnet.Grid.ReverseColumns = false;
                    break;
                case IndexType.DESCENDING_ZERO_BASED:
                    fishnet.Grid.ColumnIndexStyle = IndexStyle.NumberStartingWithZero;
                    fishnet.Grid.ReverseColumns = true;
                    break;
                case IndexType.DESCENDING_ONE_BASED:
                    fishnet.Grid.ColumnIndexStyle = IndexStyle.NumberStartingWithOne;
                    fishnet.Grid.ReverseColumns = true;
                    break;
                case IndexType.DESCENDING_LETTER_BASED:
                    fishnet.Grid.ColumnIndexStyle = IndexStyle.CapitalLetter;
                    fishnet.Grid.ReverseColumns = true;
                    break;
                default:
                    break;
            }
        }

        var rowSizeParameter = (EnumValueParameter<RectangleSideParameter>)parameters[ParameterName.ROWS_SIZE];
        rowSizeParameter.SetEnumValue(StatisticsKey, StatisticsPropertyType.RowsParameter);
        var columnSizeParameter = (EnumValueParameter<RectangleSideParameter>)parameters[ParameterName.COLUMNS_SIZE];
        columnSizeParameter.SetEnumValue(StatisticsKey, StatisticsPropertyType.ColumnsParameter);
        if (rowSizeParameter.Value == RectangleSideParameter.SIZE)
        {
            rowsParameter.SetUnitValue(StatisticsKey, StatisticsPropertyType.RowsHeightUnits);
        }

        if (columnSizeParameter.Value == RectangleSideParameter.SIZE)
        {
            columnsParameter.SetUnitValue(StatisticsKey, StatisticsPropertyType.ColumnsWidthUnits);
        }

        rowIndexType.SetEnumValue(StatisticsKey, StatisticsPropertyType.RowIndexType);
        columnIndexType.SetEnumValue(StatisticsKey, StatisticsPropertyType.ColumnIndexType);
        ((EnumValueParameter<FishnetGeometryType>)parameters[ParameterName.FISHNET_TYPE]).SetEnumValue(StatisticsKey, StatisticsPropertyType.FishnetGeometryType);
        bool usedRotationAngle = fishnet.RotationAngle != 0;
        usedRotationAngle.SetEnumValue(StatisticsKey, StatisticsPropertyType.UsedRotationAngle);

        await fishnet.CreateAsync(trackCancel);
    }

    private async Task UpdateLabelFieldAsync()
    {
        await WaitForIdleAsync();
        IndexType labelIndexType = (Parameters[ParameterName.LABEL_INDEX_NAME] as EnumValueParameter<IndexType>).Value;
        Parameters[ParameterName.LABEL_FIELD].IsEnabled = labelIndexType != IndexType.NO_INDEX;
        await ((FieldParameter)Parameters[ParameterName.LABEL_FIELD]).LoadFieldsAsync();
    }
}
