/*
 * Keeps the fishnet tool's column count and column width parameters consistent with a queried
 * extent, checks an envelope parameter to produce a message string, and runs the tool.
 * UpdateColumnLayoutAsync and UpdateRowLayoutAsync both fetch an extent on the QueuedTask thread,
 * derive one of the two parameters from the other and the extent, then reset both parameters
 * according to the measure mode. BuildExtentText returns either an empty string or the result of
 * one fallback call. Execute first awaits writing the output parameter, then branches on the
 * chosen cell shape.
 */
using System;
using System.Threading.Tasks;
using ArcGIS.Core.Geometry;
using ArcGIS.Desktop.Framework.Threading.Tasks;
using SoldeVik.TelroDor.Core;
using SoldeVik.TelroDor.Tools.Statistics;
using SoldeVik.TelroDor.Internal;
namespace SoldeVik.TelroDor.Tools.CreateFishnet;

public sealed partial class CreateFishnetTool : ToolBase
{
    #region Parameters preview
    internal sealed partial class CreateFishnetAsyncSteps
    {
        internal async Task UpdateColumnLayoutAsync()
        {
            // Yielding first returns control to the caller before any parameter is read; the rest
            // runs as a continuation.
            await Task.Yield();
            bool useCountMode = columnsMeasureParameter.Value == RectangleSideParameter.COUNT;
            if (useCountMode)
            {
                return;
            }
            // The ??= caches the delegate in ColumnsCountExtentFunc, so later calls reuse it
            // instead of rebinding GetColumnsCountExtent.
            Envelope extent = await QueuedTask.Run(ColumnsCountExtentFunc ??= GetColumnsCountExtent);
            SpatialReference spatialReference = extent != null ? InstanceHolder079.eang(extent) : null;
            if (!InstanceHolder27611.dtrm(extent))
            {
                if (!ExtentQueryHelper.dhjt(columnsWidthParameter).HasValue && qqe.dhht(columnsCountParameter).HasValue)
                {
                    // The HasValue check above guarantees the count is present before this cast,
                    // so the cast cannot meet a null.
                    double columnWidth = (double)(SelfHolder0613.dwam(extent) / qqe.dhht(columnsCountParameter));
                    if (spatialReference != null)
                    {
                        columnWidth = SelfHolder4222.dvpm(columnWidth, spatialReference, StaticHolder237.cwpw(columnsWidthParameter));
                    }
                    SingletonHolder33812.dyig(columnsWidthParameter, columnWidth);
                }
                else if (ExtentQueryHelper.dhjt(columnsWidthParameter) > 0d)
                {
                    double cellWidth = (double)SelfHolder0903.dwcs(columnsWidthParameter);
                    if (spatialReference != null)
                    {
                        cellWidth = SelfHolder4212.dvpk(cellWidth, StaticHolder237.cwpw(columnsWidthParameter), spatialReference);
                    }
                    // The count is the extent measure divided by the cell width, truncated toward
                    // zero and never below 1. For example, 1000 / 300 gives 3, and a 1200 cell on
                    // a 1000 extent gives 1.
                    SingletonHolder22012.dxze(columnsCountParameter, (double)(cellWidth > SelfHolder0613.dwam(extent) ? 1 : (int)(SelfHolder0613.dwam(extent) / cellWidth)));
                }
            }
            // Execution reaches this line only outside count mode, because count mode returned
            // earlier, so useCountMode is false here.
            ParameterResetter.cunq(columnsCountParameter, useCountMode);
            ParameterResetter.cunq(columnsWidthParameter, !useCountMode);
        }

        internal async Task UpdateRowLayoutAsync()
        {
            await Task.Yield();
            Envelope extent = await QueuedTask.Run(ColumnsSizeExtentFunc ??= GetColumnsSizeExtent);
            SpatialReference spatialReference = extent != null ? InstanceHolder079.eang(extent) : null;
            // This call runs even when there is no extent, in which case spatialReference is null.
            SelfHolder0283.dvxy(columnsWidthParameter, spatialReference);
            bool useSizeMode = columnsMeasureParameter.Value == RectangleSideParameter.SIZE;
            // In size mode the method stops here when ermb passes and a width is present, which
            // keeps the user's width.
            if (useSizeMode && SingletonHolder2333.ermb(columnsWidthParameter) && ExtentQueryHelper.dhjt(columnsWidthParameter).HasValue)
            {
                return;
            }
            // A null count fails the > 0d test, which also guards the division against zero.
            if (!InstanceHolder27611.dtrm(extent) && qqe.dhht(columnsCountParameter) > 0d)
            {
                double columnWidth = (double)(SelfHolder0613.dwam(extent) / qqe.dhht(columnsCountParameter));
                SingletonHolder33812.dyig(columnsWidthParameter, SelfHolder4222.dvpm(columnWidth, spatialReference, StaticHolder237.cwpw(columnsWidthParameter)));
            }
            ParameterResetter.cunq(columnsWidthParameter, useSizeMode);
            ParameterResetter.cunq(columnsCountParameter, !useSizeMode);
        }
    }

    internal sealed class ExtentTextBuilder
    {
        public EnvelopeParameter extentParameter;

        internal string BuildExtentText()
        {
            IEnvelope envelope = EnvelopeReader.cvss(extentParameter);
            if (envelope == null || GeometryValidator2.cvtc(envelope))
            {
                return SelfHolder0303.dvyc();
            }
            var spatialReference = SpatialReferenceGetter.cvuc(envelope);
            // Without a spatial reference the factor is 0. That skips the size test and falls
            // through to the coordinate comparison.
            double unitFactor = spatialReference != null ? LinearUnitFactor2.cvuq(spatialReference) : 0d;
            if (unitFactor > 0d)
            {
                // With a factor of 1, an envelope measuring 0.5 on either checked side returns the
                // fallback text.
                if (StaticHolder3032.czui(envelope) < unitFactor || StaticHolder3052.czum(envelope) < unitFactor)
                {
                    return SelfHolder0303.dvyc();
                }
                return string.Empty;
            }
            // If either pair of values is not strictly increasing, the fallback text is returned.
            if (CoordinateFormatterThree.cvua(envelope) <= CoordinateFormatterOne.cvty(envelope) || CoordinateFormatterFour.cvtu(envelope) <= CoordinateFormatterTwo.cvtw(envelope))
            {
                return SelfHolder0303.dvyc();
            }
            return string.Empty;
        }
    }
    #endregion Parameters preview

    public override async Task Execute(IParameterCollection parameters, ICancelTracker trackCancel = null, OptionSet options = null, IToolMessages messages = null)
    {
        FishnetWorkItem workItem = new FishnetWorkItem();
        workItem.Tool = this;
        workItem.outputFeatureClassParameter = (OutputFeatureClassParameter)InstanceHolder1359.cthu(parameters, StringResourceDecoder.Decrypt("", 59550));
        // The output parameter is written and awaited before the cell shape is read or recorded.
        await SingletonHolder3035.codd(new Action(workItem.WriteOutput), TaskCreationOptions.None);

        FishnetCellShape cellShape = ((EnumValueParameter<FishnetCellShape>)InstanceHolder1359.cthu(parameters, StringResourceDecoder.Decrypt("", 58172))).Value;
        ParameterStatistics.SetEnumValue(cellShape, StatisticsKeyResolver.drdc(this), StatisticsPropertyType.CellShape);
        // The default enum value takes the hexagon path and RECTANGULAR takes RunToolAsync. Any
        // other value does nothing beyond recording the statistic.
        if (cellShape == default(FishnetCellShape))
        {
            await CreateHexagonFishnetAsync(parameters, options, trackCancel);
        }
        else if (cellShape == FishnetCellShape.RECTANGULAR)
        {
            await RunToolAsync(parameters, options, trackCancel);
        }
    }
}
