/*
 * Holds hidden customizable defaults for the grid's rows and columns, small holders that record
 * output and overlay datastore statistics under the tool's name, and async steps that keep row
 * count and row height consistent with the current extent. Each row update yields, then fetches
 * the extent on the QueuedTask thread through a replaceable delegate that defaults to
 * Tool.GetExtent. It derives one value from the other, converting between the spatial reference's
 * linear unit and the parameter's selected units through their conversion factors. It then toggles
 * which of the two parameters is enabled.
 */
using System;
using System.Threading.Tasks;
using ArcGIS.Core.Geometry;
using ArcGIS.Desktop.Framework.Threading.Tasks;
using ArcGIS.Desktop.Mapping;
using SoldeVik.TelroDor.Core.Customization_old;
using SoldeVik.TelroDor.Internal;
using SoldeVik.TelroDor.Tools.Parameters;
using SoldeVik.TelroDor.Tools.Statistics;
using SoldeVik.TelroDor.UI.ViewModels;

namespace SoldeVik.TelroDor.Tools.CreateFishnet;

public sealed partial class CreateFishnetTool : ToolBase
{
    /// <summary>
    /// Row defaults: measured by count with ten rows, indexed ascending from one into the field
    /// named by IndexFieldName; every property is marked hidden.
    /// </summary>
    public sealed class RowsConfig
    {
        [CustomizableProperty(typeof(RectangleSideParameter), (int)RectangleSideParameter.COUNT, IsHidden = true)]
        public RectangleSideParameter Parameter { get; set; }
        [CustomizableProperty(10, IsHidden = true)]
        public int Count { get; set; }
        [CustomizableProperty(typeof(IndexType), (int)IndexType.ASCENDING_ONE_BASED, IsHidden = true)]
        public IndexType IndexType { get; set; }
        [CustomizableProperty("Y_Index", IsHidden = true)]
        public string IndexFieldName { get; set; }
    }

    /// <summary>
    /// Mirrors RowsConfig for columns; only the default index field name differs.
    /// </summary>
    public sealed class ColumnsConfig
    {
        [CustomizableProperty(typeof(RectangleSideParameter), (int)RectangleSideParameter.COUNT, IsHidden = true)]
        public RectangleSideParameter Parameter { get; set; }
        [CustomizableProperty(10, IsHidden = true)]
        public int Count { get; set; }
        [CustomizableProperty(typeof(IndexType), (int)IndexType.ASCENDING_ONE_BASED, IsHidden = true)]
        public IndexType IndexType { get; set; }
        [CustomizableProperty("X_Index", IsHidden = true)]
        public string IndexFieldName { get; set; }
    }

    public CreateFishnetTool()
    {
        
    }

    internal sealed class FishnetWorkItem
    {
        public OutputFeatureClassParameter outputFeatureClassParameter;
        public CreateFishnetTool Tool;

        /// <summary>
        /// Tool must be assigned before this call, since its Name keys the recorded output
        /// datastore type.
        /// </summary>
        internal void WriteOutput()
        {
            ParameterStatistics.SetOutputDatastoreType(outputFeatureClassParameter, Tool.Name);
        }
    }

    internal sealed class FishnetCancelContext
    {
        public SourceItemList overlayDataSourceParameter;
        public CreateFishnetTool Tool;
        public bool useSelection;

        /// <summary>
        /// Records the overlay datastore type first, then the overlay row count, passing
        /// useSelection through unchanged.
        /// </summary>
        internal void UpdateOverlayCount()
        {
            ParameterStatistics.SetOverlayDatastoreType(overlayDataSourceParameter, Tool.Name);
            ParameterStatistics.SetOverlayRowsCount(overlayDataSourceParameter, Tool.Name, useSelection);
        }
    }

    /// <summary>
    /// Same fields and update as FishnetCancelContext.
    /// </summary>
    internal sealed class FishnetPrecomputeState
    {
        public SourceItemList overlayDataSourceParameter;
        public CreateFishnetTool Tool;
        public bool useSelection;

        internal void UpdateOverlayCount()
        {
            ParameterStatistics.SetOverlayDatastoreType(overlayDataSourceParameter, Tool.Name);
            ParameterStatistics.SetOverlayRowsCount(overlayDataSourceParameter, Tool.Name, useSelection);
        }
    }

    internal sealed partial class CreateFishnetAsyncSteps
    {
        public EnumValueParameter<RectangleSideParameter> rowsMeasureParameter;
        public CreateFishnetTool Tool;
        public LinearUnitParameter rowsHeightParameter;
        public IntValueParameter rowsCountParameter;
        public EnumValueParameter<RectangleSideParameter> columnsMeasureParameter;
        public LinearUnitParameter columnsWidthParameter;
        public IntValueParameter columnsCountParameter;
        /// <summary>
        /// These delegates stay null until first use, when each defaults to its Get*Extent method;
        /// assigning one beforehand supplies a different extent.
        /// </summary>
        public Func<Envelope> RowsCountExtentFunc;
        public Func<Envelope> RowsSizeExtentFunc;
        public Func<Envelope> ColumnsCountExtentFunc;
        public Func<Envelope> ColumnsSizeExtentFunc;

        internal async Task UpdateRowsByCountAsync()
        {
            // Yielding makes the rest run as a continuation, so the caller regains control before
            // the extent query starts.
            await Task.Yield();
            bool measureIsCount = rowsMeasureParameter.Value == RectangleSideParameter.COUNT;
            // Under the count measure nothing changes, not even the Enabled flags, so the toggles
            // at the end only run with measureIsCount false.
            if (measureIsCount)
            {
                return;
            }

            RowsCountExtentFunc ??= GetRowsCountExtent;
            var extent = await QueuedTask.Run(RowsCountExtentFunc);
            SpatialReference sr = extent?.SpatialReference;
            if (extent is { })
            {
                // With no height but a count, the height becomes extent height / count, converted
                // to the selected units: extent height 1000, count 10, SR factor 1 and
                // selected-unit factor 1000 give 100 * 1 / 1000 = 0.1.
                if (!rowsHeightParameter.Value.HasValue && rowsCountParameter.Value.HasValue)
                {
                    double mapExtentHeight = extent.Height;
                    double dXtoLinUnit = (double)(rowsCountParameter.Value is { } ? mapExtentHeight / rowsCountParameter.Value : null);
                    if (sr is { })
                    {
                        dXtoLinUnit = dXtoLinUnit * sr.Unit.ConversionFactor / UnitCatalog.GetConversionFactor(rowsHeightParameter.SelectedUnits);
                    }
                    rowsHeightParameter.Value = dXtoLinUnit;
                }
                else if (rowsHeightParameter.Value > 0)
                {
                    double rowHeight = (double)rowsHeightParameter.Value;
                    if (sr is { })
                    {
                        rowHeight = rowHeight * UnitCatalog.GetConversionFactor(rowsHeightParameter.SelectedUnits) / sr.Unit.ConversionFactor;
                    }

                    rowsCountParameter.Value = rowHeight > extent.Height ? 1 : (int)(extent.Height / rowHeight);
                }
            }

            rowsCountParameter.Enabled = measureIsCount;
            rowsHeightParameter.Enabled = !measureIsCount;
        }

        internal Envelope GetRowsCountExtent()
        {
            return Tool.GetExtent();
        }

        internal async Task UpdateRowsBySizeAsync()
        {
            await Task.Yield();
            RowsSizeExtentFunc ??= GetRowsSizeExtent;
            var extent = await QueuedTask.Run(RowsSizeExtentFunc);
            SpatialReference sr = extent?.SpatialReference;
            // The spatial reference is applied before any early return, so the height's units
            // follow the extent even when its value is kept.
            rowsHeightParameter.ApplySpatialReference(sr);

            bool measureSize = rowsMeasureParameter.Value == RectangleSideParameter.SIZE;
            // A height the user set under the size measure is kept as is, and the Enabled flags
            // are left untouched.
            if (measureSize && rowsHeightParameter.IsChanged && rowsHeightParameter.Value.HasValue)
            {
                return;
            }

            // Requiring a positive count avoids dividing by zero; the height is recomputed from
            // the count with the same unit conversion as in UpdateRowsByCountAsync.
            if (extent is { } && rowsCountParameter.Value > 0)
            {
                double mapExtentHeight = extent.Height;
                double rowHeight = (double)(rowsCountParameter.Value is { } ? mapExtentHeight / rowsCountParameter.Value : null);
                rowsHeightParameter.Value = sr is { }
                    ? rowHeight * sr.Unit.ConversionFactor / UnitCatalog.GetConversionFactor(rowsHeightParameter.SelectedUnits)
                    : rowHeight;
            }

            // Size measure enables height and disables count; otherwise the reverse.
            rowsHeightParameter.Enabled = measureSize;
            rowsCountParameter.Enabled = !measureSize;
        }

        internal Envelope GetRowsSizeExtent()
        {
            return Tool.GetExtent();
        }

        /// <summary>
        /// Column extent getters match the row ones, each returning the tool's current extent.
        /// </summary>
        internal Envelope GetColumnsCountExtent()
        {
            return Tool.GetExtent();
        }

        internal Envelope GetColumnsSizeExtent()
        {
            return Tool.GetExtent();
        }
    }
}
