/*
 * Builds a rectangular fishnet from the tool's parameter collection. RunToolAsync copies the
 * output target, geometry type, extent, cell size, row and column counts, sizes, units and index
 * settings into a FishnetGenerator, and attaches the first mask layer when one is given. It then
 * records the chosen options through ParameterStatistics and awaits generation with the cancel
 * tracker as its last step. UpdateLabelFieldAsync enables the row label field parameter only while
 * a row index type other than NO_INDEX is selected.
 */
using ArcGIS.Core.CIM;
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
    /// <summary>
    /// Each parameter is looked up by string key and cast directly, so a missing key or a parameter
    /// of another type throws before anything is generated. The generator is fully configured
    /// before GenerateAsync runs.
    /// </summary>
    private async Task RunToolAsync(IParameterCollection parameters, OptionSet? options, ICancelTracker trackCancel)
    {
        FishnetGenerator fishnet = new()
        {
            Title = Name
        };

        var outputParameter = (OutputFeatureClassParameter)parameters["OutputFeatureClass"];
        fishnet.OutputWorkspace = outputParameter.Workspace;
        fishnet.OutputName = outputParameter.DatasetName;
        // POLYGON maps to a polygon geometry; every other enum value maps to a polyline.
        fishnet.GeometryType = ((EnumValueParameter<FishnetGeometryType>)parameters["FishnetGeometryType"]).Value == FishnetGeometryType.POLYGON
            ? esriGeometryType.esriGeometryPolygon
            : esriGeometryType.esriGeometryPolyline;
        fishnet.CellType = CellType.Rectangular;
        fishnet.Direction = CellsGenerationOrigin;
        fishnet.Settings = ((EnvelopeParameter)parameters["Extent"]).Extent;
        fishnet.AddToMap = true;
        // An unset value becomes 0 through GetValueOrDefault, and the statistics step below
        // records 0 as no rotation angle used.
        fishnet.CellSize = ((DoubleValueParameter)parameters["xtFishnetAngleHidden"]).Value.GetValueOrDefault();

        var overlayDataSourceParameter = (SourceItemList)parameters["MaskLayer"];
        bool useSelection;
        // With an empty mask list, LayerSource and ClipToBoundary are not assigned here and no
        // overlay count update runs.
        if (!overlayDataSourceParameter.IsEmpty2)
        {
            IDataSource overlayDataSource = overlayDataSourceParameter.FirstEntry;
            FeatureSource overlaySource = overlayDataSource.ToFeatureSource();
            // && binds tighter than ||, so the condition is (options enabled or UseSelection) and
            // a selection exists. For example, with options disabled, UseSelection true and no
            // selection, the result is false.
            bool useOverlaySelection = (options is not null && options.Enabled || overlayDataSourceParameter.UseSelection) && await overlayDataSourceParameter.HasSelection.GetValueAsync();
            fishnet.LayerSource = overlaySource;
            fishnet.ClipToBoundary = useOverlaySelection;
            // This uses the same condition as the clip flag and passes the result to
            // FishnetCancelContext. UpdateOverlayCount runs inside QueuedTask.Run, which is the
            // ArcGIS Pro worker thread for map and geodatabase calls.
            useSelection = (options is not null && options.Enabled || overlayDataSourceParameter.UseSelection) && await overlayDataSourceParameter.HasSelection.GetValueAsync();
            await QueuedTask.Run(() => new FishnetCancelContext { Tool = this, overlayDataSourceParameter = overlayDataSourceParameter, useSelection = useSelection }.UpdateOverlayCount());
        }

        var rowsParameter = (LinearUnitParameter)parameters["xtRowsWidth"];
        // A missing count becomes 0 rows. A value outside the int range makes Convert.ToInt32
        // throw an OverflowException.
        fishnet.RectParameters.RowCount = Convert.ToInt32(((IntValueParameter)parameters["xtRows"]).Value.GetValueOrDefault());
        fishnet.RectParameters.Height = rowsParameter.Value.GetValueOrDefault();
        fishnet.RectParameters.HeightUnits = rowsParameter.SelectedUnits;

        var rowIndexType = ((EnumValueParameter<IndexType>)parameters["xtRowsIndexTypeHidden"]).Value;
        // For NO_INDEX this block is skipped, so no row index field, style or flag is set.
        if (rowIndexType != IndexType.NO_INDEX)
        {
            fishnet.RectParameters.RowIndexFieldName = ((FieldParameter)parameters["xtRowsLeftDepStrHidden"]).Value;
            // The zero-based, one-based and letter types map to NumberStartingWithZero,
            // NumberStartingWithOne and CapitalLetter. The ASCENDING types set IncludeRowIndex to
            // false, and the DESCENDING types set it to true. For example, DESCENDING_LETTER_BASED
            // gives CapitalLetter with true. Any other value leaves the style and flag untouched,
            // although the field name has already been assigned.
            switch (rowIndexType)
            {
                case (IndexType.ASCENDING_ZERO_BASED):
                    fishnet.RectParameters.RowIndexStyle = IndexStyle.NumberStartingWithZero;
                    fishnet.RectParameters.IncludeRowIndex = false;
                    break;
                case IndexType.ASCENDING_ONE_BASED:
                    fishnet.RectParameters.RowIndexStyle = IndexStyle.NumberStartingWithOne;
                    fishnet.RectParameters.IncludeRowIndex = false;
                    break;
                case IndexType.ASCENDING_LETTER_BASED:
                    fishnet.RectParameters.RowIndexStyle = IndexStyle.CapitalLetter;
                    fishnet.RectParameters.IncludeRowIndex = false;
                    break;
                case IndexType.DESCENDING_ZERO_BASED:
                    fishnet.RectParameters.RowIndexStyle = IndexStyle.NumberStartingWithZero;
                    fishnet.RectParameters.IncludeRowIndex = true;
                    break;
                case IndexType.DESCENDING_ONE_BASED:
                    fishnet.RectParameters.RowIndexStyle = IndexStyle.NumberStartingWithOne;
                    fishnet.RectParameters.IncludeRowIndex = true;
                    break;
                case IndexType.DESCENDING_LETTER_BASED:
                    fishnet.RectParameters.RowIndexStyle = IndexStyle.CapitalLetter;
                    fishnet.RectParameters.IncludeRowIndex = true;
                    break;
                default:
                    break;
            }
        }

        var columnsParameter = (LinearUnitParameter)parameters["xtColumnsWidth"];
        fishnet.RectParameters.ColumnCount = Convert.ToInt32(((IntValueParameter)parameters["xtColumns"]).Value.GetValueOrDefault());
        fishnet.RectParameters.Width = columnsParameter.Value.GetValueOrDefault();
        fishnet.RectParameters.WidthUnits = columnsParameter.SelectedUnits;

        var columnIndexType = ((EnumValueParameter<IndexType>)parameters["xtColumnsIndexTypeHidden"]).Value;
        // Columns use the same mapping as rows. They write the column properties and take the
        // field name from "xtColumnsLeftDepStrHidden".
        if (columnIndexType != IndexType.NO_INDEX)
        {
            fishnet.RectParameters.ColumnIndexFieldName = ((FieldParameter)parameters["xtColumnsLeftDepStrHidden"]).Value;
            switch (columnIndexType)
            {
                case (IndexType.ASCENDING_ZERO_BASED):
                    fishnet.RectParameters.ColumnIndexStyle = IndexStyle.NumberStartingWithZero;
                    fishnet.RectParameters.IncludeColumnIndex = false;
                    break;
                case IndexType.ASCENDING_ONE_BASED:
                    fishnet.RectParameters.ColumnIndexStyle = IndexStyle.NumberStartingWithOne;
                    fishnet.RectParameters.IncludeColumnIndex = false;
                    break;
                case IndexType.ASCENDING_LETTER_BASED:
                    fishnet.RectParameters.ColumnIndexStyle = IndexStyle.CapitalLetter;
                    fishnet.RectParameters.IncludeColumnIndex = false;
                    break;
                case IndexType.DESCENDING_ZERO_BASED:
                    fishnet.RectParameters.ColumnIndexStyle = IndexStyle.NumberStartingWithZero;
                    fishnet.RectParameters.IncludeColumnIndex = true;
                    break;
                case IndexType.DESCENDING_ONE_BASED:
                    fishnet.RectParameters.ColumnIndexStyle = IndexStyle.NumberStartingWithOne;
                    fishnet.RectParameters.IncludeColumnIndex = true;
                    break;
                case IndexType.DESCENDING_LETTER_BASED:
                    fishnet.RectParameters.ColumnIndexStyle = IndexStyle.CapitalLetter;
                    fishnet.RectParameters.IncludeColumnIndex = true;
                    break;
                default:
                    break;
            }
        }

        // The side choice for rows and for columns is always recorded. The height and width units
        // are recorded only when the matching side choice is SIZE.
        var rowSizeParameter = (EnumValueParameter<RectangleSideParameter>)parameters["xtRowsWidthHidden"];
        ParameterStatistics.SetEnumValue(rowSizeParameter, Name, StatisticsPropertyType.RowsParameter);
        var columnSizeParameter = (EnumValueParameter<RectangleSideParameter>)parameters["xtColumnsWidthHidden"];
        ParameterStatistics.SetEnumValue(columnSizeParameter, Name, StatisticsPropertyType.ColumnsParameter);
        if (rowSizeParameter.Value == RectangleSideParameter.SIZE)
        {
            ParameterStatistics.SetEnumValue(rowsParameter.SelectedUnits, Name, StatisticsPropertyType.RowsHeightUnits);
        }

        if (columnSizeParameter.Value == RectangleSideParameter.SIZE)
        {
            ParameterStatistics.SetEnumValue(columnsParameter.SelectedUnits, Name, StatisticsPropertyType.ColumnsWidthUnits);
        }

        ParameterStatistics.SetEnumValue(rowIndexType, Name, StatisticsPropertyType.RowIndexType);
        ParameterStatistics.SetEnumValue(columnIndexType, Name, StatisticsPropertyType.ColumnIndexType);
        ParameterStatistics.SetEnumValue((EnumValueParameter<FishnetGeometryType>)parameters["FishnetGeometryType"], Name, StatisticsPropertyType.FishnetGeometryType);
        // This is true whenever CellSize is nonzero. An unset parameter therefore records false.
        bool usedRotationAngle = fishnet.CellSize != 0;
        ParameterStatistics.SetEnumValue(usedRotationAngle, Name, StatisticsPropertyType.UsedRotationAngle);

        // Generation comes last and receives trackCancel. Exceptions from it propagate to the
        // caller of RunToolAsync.
        await fishnet.GenerateAsync(trackCancel);
    }

    /// <summary>
    /// Task.Yield returns control to the caller first, so the rest of the method runs as a
    /// continuation. The as cast yields null for a parameter of another type, and reading Value
    /// then throws a NullReferenceException. Only the row label field is toggled here.
    /// </summary>
    private async Task UpdateLabelFieldAsync()
    {
        await Task.Yield();
        IndexType labelIndexType = (Parameters["xtRowsIndexTypeHidden"] as EnumValueParameter<IndexType>).Value;
        Parameters["xtRowsLeftDepStrHidden"].Enabled = labelIndexType != IndexType.NO_INDEX;
        
    }
}
