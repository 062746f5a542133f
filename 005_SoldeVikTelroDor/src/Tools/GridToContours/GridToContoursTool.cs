/*
 * Builds polyline contour features from one band of a raster and writes them to a feature class.
 * ConstructParameters creates eight parameters and links them with host relations and update
 * handlers. ValidateParameterInternal sends each parameter to its own check; the raster checks
 * open the raster inside QueuedTask.Run, and every problem is reported as a warning.
 * LoadParametersState and SaveParametersState move the Z field name, drop-bounding-contours flag
 * and Z factor between the parameters and the customizable Default properties. Execute reads the
 * parameter values, records usage statistics, fills a RasterSourceInfo2 and awaits
 * ExecuteEditAsync on the contour builder it creates.
 */
using System;
using System.Collections.Generic;

using System.Threading.Tasks;

using SoldeVik.TelroDor.Core;
using SoldeVik.TelroDor.Internal;
using SoldeVik.TelroDor.Objects;
using SoldeVik.TelroDor.Objects.Data;
using SoldeVik.TelroDor.Objects.Geometry;
using SoldeVik.TelroDor.Parameters;
using SoldeVik.TelroDor.Tools.Parameters;

using ArcGIS.Desktop.Framework.Threading.Tasks;
using ArcGIS.Core.Data.Raster;
using SoldeVik.TelroDor.Tools.Statistics;
using ArcGIS.Desktop.Mapping;
using SoldeVik.TelroDor.Core.Customization_old;
using SoldeVik.TelroDor.UI.Dialogs;

namespace SoldeVik.TelroDor.Tools.GridToContours
{
    /// <summary>
    /// The component is customizable but hidden, and the three Default properties below are its
    /// customizable values.
    /// </summary>
    [Customizable(CustomizableAttribute.CustomizationGroup.Components, IsHidden = true)]
    public sealed class GridToContoursTool : ToolBase
    {
        #region Constants

        public const string ToolNameToGenerateDefaultPath = "GridToContours";

        #endregion

        #region Parameters Construction

        /// <summary>
        /// Band, output, base contour and interval are hosted by the input raster, and the Z field
        /// is hosted by the output feature class. The base contour and interval handlers reset
        /// those values to null whenever they run.
        /// </summary>
        public override IParameterCollection ConstructParameters()
        {
            // Limits the input raster picker to raster datasets.
            var datasetOptions = new DatasetOptions();
            datasetOptions.DatasetType = XtDatasetType.RasterDataset;
            var inputRasterParameter =
                new SourceItemList(Name, Strings.ParameterNameInputRaster, datasetOptions, ParameterType.Required, false);

            var rasterBandParameter =
                new IntValueParameter(Name, Strings.ParameterNameRasterBand, ParameterType.Optional, ParameterDirection.Input);
            // Hosting the band on the input raster lets the band's validation read that raster's
            // band count.
            rasterBandParameter.AddHostParameter(inputRasterParameter);

            var outputFeatureClassParameter =
                new OutputFeatureClassParameter(Name, Strings.ParameterNameOutputFeatureClass, ParameterType.Required);
            // Contours are lines, so the output feature class is fixed to polyline geometry.
            outputFeatureClassParameter.SetGeometryType(GeometryType.Polyline);
            outputFeatureClassParameter.AddHostParameter(inputRasterParameter);
            // Runs UpdateOutputFeatureClass, which fills in the output location from the input
            // raster.
            outputFeatureClassParameter.AddUpdateHandler(UpdateOutputFeatureClass);

            // Starts from the configured default Z field name, which LoadParametersState sets
            // again on each load.
            var zFieldParameter = new FieldParameter(Name, Strings.ParameterNameZField, ParameterType.Required, ParameterDirection.Input)
            {
                Value = DefaultZFieldName,
            };
            // The Z field holds doubles, because heights come out fractional once the Z factor is
            // applied.
            zFieldParameter.FieldType = FieldType.Double;
            zFieldParameter.AddHostParameter(outputFeatureClassParameter);

            // A minimum of double.MinValue lets negative base levels through.
            var baseContourParameter =
                new DoubleValueParameter(Name, Strings.ParameterNameBaseContour, ParameterType.Optional, ParameterDirection.Input)
                { Minimum = double.MinValue };
            baseContourParameter.AddHostParameter(inputRasterParameter);
            baseContourParameter.AddUpdateHandler(UpdateBaseContour);

            // The default of 1 and minimum of 0.1 match the CustomizableProperty settings on
            // DefaultZFactorValue.
            var zFactorParameter =
                new DoubleValueParameter(Name, Strings.ParameterNameZFactor, ParameterType.Optional, ParameterDirection.Input)
                { Value = 1d, Minimum = 0.1 };

            // Has no minimum here; ValidateContourInterval warns on values of zero or less.
            var contourIntervalParameter =
                new DoubleValueParameter(Name, Strings.ParameterNameContourInterval, ParameterType.Optional, ParameterDirection.Input);
            contourIntervalParameter.AddHostParameter(inputRasterParameter);
            contourIntervalParameter.AddUpdateHandler(UpdateContourInterval);

            var dropBoundingContoursParameter =
                new BooleanParameter(Name, Strings.ParameterNameDropBoundingContours, ParameterType.Optional, ParameterDirection.Input);

            // Every parameter in this list is looked up later by its Strings name, so the names
            // must stay unique.
            var result =
                new NamedItemCollection
                {
                    inputRasterParameter,
                    rasterBandParameter,
                    outputFeatureClassParameter,
                    zFieldParameter,
                    baseContourParameter,
                    zFactorParameter,
                    contourIntervalParameter,
                    dropBoundingContoursParameter,
                };
            return result;
        }

        /// <summary>
        /// Each case casts to the concrete type that ConstructParameters created for that name. The
        /// drop-bounding-contours flag goes to the default branch and is never checked.
        /// </summary>
        protected override Task<IMessageLog> ValidateParameterInternal(IMessageLog result, IParameter param)
        {
            switch (param.Name)
            {
                case var name when name == Strings.ParameterNameInputRaster:
                    return ValidateInputRaster(result, (SourceItemList)param);

                case var name when name == Strings.ParameterNameRasterBand:
                    return ValidateRasterBand(result, (IntValueParameter)param, Parameters);

                case var name when name == Strings.ParameterNameOutputFeatureClass:
                    return ValidateOutputDataset(result, (OutputFeatureClassParameter)param, Parameters);

                case var name when name == Strings.ParameterNameZField:
                    return ValidateZField(result, (FieldParameter)param, Parameters);

                case var name when name == Strings.ParameterNameBaseContour:
                    return ValidateBaseContour(result, (DoubleValueParameter)param, Parameters);

                case var name when name == Strings.ParameterNameZFactor:
                    return ValidateZFactor(result, (DoubleValueParameter)param);

                case var name when name == Strings.ParameterNameContourInterval:
                    return ValidateContourInterval(result, (DoubleValueParameter)param);

                default:
                    return Task.FromResult(result);
            }
        }

        public override void LoadParametersState()
        {
            // Runs after the base restore, so these three values always come from the Default
            // properties, whatever the base restored.
            base.LoadParametersState();

            ((FieldParameter)Parameters[Strings.ParameterNameZField]).Value = DefaultZFieldName;
            ((BooleanParameter)Parameters[Strings.ParameterNameDropBoundingContours]).Value = DefaultDropBoundingContours;
            ((DoubleValueParameter)Parameters[Strings.ParameterNameZFactor]).Value = DefaultZFactorValue;
        }

        /// <summary>
        /// Writes the current values back into the Default properties so the next
        /// LoadParametersState picks them up.
        /// </summary>
        public override void SaveParametersState()
        {
            base.SaveParametersState();

            var zFieldParameter = (FieldParameter)Parameters[Strings.ParameterNameZField];
            DefaultZFieldName = zFieldParameter.Value;

            var dropBoundingContoursParameter = (BooleanParameter)Parameters[Strings.ParameterNameDropBoundingContours];
            DefaultDropBoundingContours = dropBoundingContoursParameter.Value;

            var zFactorParameter = (DoubleValueParameter)Parameters[Strings.ParameterNameZFactor];
            // An empty Z factor is stored as 0.
            DefaultZFactorValue = zFactorParameter.Value ?? 0d;
        }

        /// <summary>
        /// An empty input passes without messages. Otherwise the raster's size is estimated on the
        /// QueuedTask thread, and the method warns when processing might not fit in memory.
        /// </summary>
        private static Task<IMessageLog> ValidateInputRaster(
            IMessageLog result,
            IDataSourceCollection2 inputRasterParameter)
        {
            if (inputRasterParameter.IsEmpty2)
                return Task.FromResult(result);

            return QueuedTask.Run(() =>
            {
                // Reads Selected and tries the dataset path first, then the layer's raster. The
                // other checks read FirstEntry instead.
                var raster = (inputRasterParameter.Selected is RasterDataSource source
                                 ? (source.Dataset as RasterDataset)?.CreateFullRaster()
                                 : null)
                             ?? (inputRasterParameter.Selected is RasterSource basicRaster
                                 ? basicRaster.Layer.Unwrap<BasicRasterLayer>().GetRaster()
                                 : null);
                if (raster is null)
                    return result;

                // Counts 8 bytes per cell. The 8L literal makes the product long, so large rasters
                // do not overflow int. For example, 20000 x 15000 cells gives 2,400,000,000 bytes
                // and a warning, while 16000 x 16000 gives 2,048,000,000 and passes.
                var totalBytes = 8L * raster.GetWidth() * raster.GetHeight();
                // This limit sits just under int.MaxValue (2,147,483,647).
                const long highWaterMarkBytes = 2147000000L;

                if (totalBytes <= highWaterMarkBytes)
                    return result;

                // Adds only a warning, so an oversized raster can still be run.
                result.AddWarning(
                    Strings.ValidateErrorDatasetIsTooLargeToProcess);

                return result;
            });
        }

        /// <summary>
        /// Checks a band that was entered against the band count of the first input entry. An empty
        /// raster or an empty band skips the check.
        /// </summary>
        private static Task<IMessageLog> ValidateRasterBand(IMessageLog result, IRangeParameter rasterBandParameter, IParameterCollection parameters)
        {
            var inputRasterParameter = (SourceItemList)parameters[Strings.ParameterNameInputRaster];

            if (inputRasterParameter.IsEmpty2)
                return Task.FromResult(result);

            var band = rasterBandParameter.Value;
            if (!band.HasValue)
                return Task.FromResult(result);

            // The double-backed value is truncated to int, so 1.9 becomes band 1.
            var rasterBand = (int)rasterBandParameter.Value.Value;

            return QueuedTask.Run(() =>
            {
                var raster = (inputRasterParameter.FirstEntry is RasterDataSource source
                                 ? (source.Dataset as RasterDataset)?.CreateFullRaster()
                                 : null)
                             ?? (inputRasterParameter.FirstEntry is RasterSource basicRaster
                                 ? basicRaster.Layer.Unwrap<BasicRasterLayer>().GetRaster()
                                 : null);
                if (raster is null)
                    return result;

                var bands = raster.GetBandCount();
                // When the band count is zero or less, the range check is skipped.
                if (bands <= 0)
                    return result;

                // Bands are zero-based. With 3 bands, indexes 0, 1 and 2 pass, and -1 or 3 give a
                // warning.
                if (rasterBand < 0 ||
                    rasterBand >= bands)
                    result.AddWarning(
                        Strings.ValidateErrorBadBand);

                return result;
            });
        }

        /// <summary>
        /// Warns when LayerSourceHelpers reports that the output location cannot go with the input
        /// raster.
        /// </summary>
        private static async Task<IMessageLog> ValidateOutputDataset(IMessageLog result, IDatasetSource outputFeatureClassParameter, IParameterCollection parameters)
        {
            if (!await LayerSourceHelpers.AreSourcesCompatibleAsync(parameters[Strings.ParameterNameInputRaster], outputFeatureClassParameter))
                result.AddWarning(
                    Strings.ValidateErrorBadOutputDataset);

            return result;
        }

        /// <summary>
        /// Calls DispatchAsync with "Contours" as the name base, so the output is derived from the
        /// current input raster.
        /// </summary>
        private async Task UpdateOutputFeatureClass()
        {
            var inputRasterParameter = (SourceItemList)Parameters[Strings.ParameterNameInputRaster];
            var outputFeatureClassParameter = (OutputFeatureClassParameter)Parameters[Strings.ParameterNameOutputFeatureClass];

            await LayerSourceHelpers.DispatchAsync("Contours", outputFeatureClassParameter, inputRasterParameter, false, false);
        }

        /// <summary>
        /// Clears the base contour so it has to be entered again.
        /// </summary>
        private Task UpdateBaseContour()
        {
            ((DoubleValueParameter)Parameters[Strings.ParameterNameBaseContour]).Value = null;

            return Task.CompletedTask;
        }

        /// <summary>
        /// Clears the contour interval in the same way.
        /// </summary>
        private Task UpdateContourInterval()
        {
            ((DoubleValueParameter)Parameters[Strings.ParameterNameContourInterval]).Value = null;

            return Task.CompletedTask;
        }

        /// <summary>
        /// Has ParameterValidator check the Z field against the output feature class's field
        /// descriptors. The method runs synchronously and returns a completed task.
        /// </summary>
        private static Task<IMessageLog> ValidateZField(IMessageLog result, FieldParameter zFieldParameter, IParameterCollection parameters)
        {
            var outputFeatureClassParameter = (OutputFeatureClassParameter)parameters[Strings.ParameterNameOutputFeatureClass];
            ParameterValidator.ValidateFieldDescriptors(result, zFieldParameter, outputFeatureClassParameter, null, true);

            return Task.FromResult(result);
        }

        /// <summary>
        /// Needs both an input raster and a band before it opens the raster. It does not compare
        /// the base contour value with anything.
        /// </summary>
        private static Task<IMessageLog> ValidateBaseContour(IMessageLog result, IRangeParameter baseContourParameter, IParameterCollection parameters)
        {
            var inputRasterParameter = (SourceItemList)parameters[Strings.ParameterNameInputRaster];

            if (inputRasterParameter.IsEmpty2)
                return Task.FromResult(result);

            var rasterBandParameter = (IntValueParameter)parameters[Strings.ParameterNameRasterBand];

            var band = rasterBandParameter.Value;
            if (!band.HasValue)
                return Task.FromResult(result);

            var rasterBandIndex = (int)rasterBandParameter.Value.Value;

            return QueuedTask.Run(() =>
            {
                var raster = (inputRasterParameter.FirstEntry is RasterDataSource source
                                 ? (source.Dataset as RasterDataset)?.CreateFullRaster()
                                 : null)
                             ?? (inputRasterParameter.FirstEntry is RasterSource basicRaster
                                 ? basicRaster.Layer.Unwrap<BasicRasterLayer>().GetRaster()
                                 : null);
                if (raster is null)
                    return result;

                // Reads the band at the chosen index but discards it, and adds no message here.
                raster.GetBand(rasterBandIndex);

                return result;
            });
        }

        /// <summary>
        /// An empty Z factor passes. An entered value of zero or less gives a warning.
        /// </summary>
        private static Task<IMessageLog> ValidateZFactor(IMessageLog result, IRangeParameter zFactorParameter)
        {
            var zFactor = zFactorParameter.Value;
            if (!zFactor.HasValue)
                return Task.FromResult(result);

            if (zFactorParameter.Value.Value <= 0)
                result.AddWarning(
                    Strings.ValidateErrorZFactorValueIsInvalid);

            return Task.FromResult(result);
        }

        /// <summary>
        /// An empty interval passes here and reaches Execute as 0. Zero or negative entered values
        /// give a warning.
        /// </summary>
        private static Task<IMessageLog> ValidateContourInterval(IMessageLog result, IRangeParameter contourIntervalParameter)
        {
            var contourInterval = contourIntervalParameter.Value;
            if (!contourInterval.HasValue)
                return Task.FromResult(result);

            if (contourIntervalParameter.Value.Value <= 0)
                result.AddWarning(
                    Strings.ValidateErrorContourIntervalValueIsInvalid);

            return Task.FromResult(result);
        }
        #endregion

        #region Default Parameter Names

        /// <summary>
        /// Default height field name on inputs
        /// </summary>
        /// <remarks>
        /// The value can be set using the configuration file. 
        /// </remarks>
        /// <seealso cref="DefaultDropBoundingContours"/>
        /// <seealso cref="DefaultZFactorValue"/>
        [CustomizableProperty("Contour", IsHidden = true)]
        public string DefaultZFieldName { get; set; }

        /// <summary>
        /// Default drop bounding contours
        /// </summary>
        /// <remarks>
        /// The value can be set using the configuration file. 
        /// </remarks>
        /// <seealso cref="DefaultZFieldName"/>
        /// <seealso cref="DefaultZFactorValue"/>
        [CustomizableProperty(false, IsHidden = true)]
        public bool DefaultDropBoundingContours { get; set; }

        /// <summary>
        /// Default multiplicative factor
        /// </summary>
        /// <remarks>
        /// The value can be set using the configuration file. 
        /// </remarks>
        /// <seealso cref="DefaultZFieldName"/>
        /// <seealso cref="DefaultDropBoundingContours"/>
        [CustomizableProperty(1d, Min = 0.1, IsHidden = true)]
        public double DefaultZFactorValue { get; set; }

        #endregion

        #region Execution

        /// <summary>
        /// Values are read in a fixed order: first the raster, then its spatial reference, then the
        /// parameters. The statistics are recorded next, and the builder runs last.
        /// </summary>
        public override async Task Execute(IParameterCollection parameters, ICancelTracker? cancelTracker = null, OptionSet? options = null, IToolMessages? messages = null)
        {
            var inputRasterParameter = (SourceItemList)parameters[Strings.ParameterNameInputRaster];

            // Unlike the validators, this tries the layer's raster first and the raster dataset
            // second.
            var raster = await QueuedTask.Run(() =>
            {
                var source = inputRasterParameter.FirstEntry;
                if (source is RasterSource basicRaster)
                    return basicRaster.Layer.Unwrap<BasicRasterLayer>().GetRaster();

                if (source is RasterDataSource rasterDataSource)
                    return (rasterDataSource.Dataset as RasterDataset)?.CreateFullRaster();

                return null;
            });

            // Raster calls are made on the QueuedTask thread, as the ArcGIS Pro SDK requires.
            var spatialReference = await QueuedTask.Run(raster.GetSpatialReference);

            var rasterBandParameter = (IntValueParameter)parameters[Strings.ParameterNameRasterBand];
            // An empty band becomes 0, which is the first band.
            var rasterBand = (int)rasterBandParameter.Value.GetValueOrDefault();

            var outputFeatureClassParameter = (OutputFeatureClassParameter)parameters[Strings.ParameterNameOutputFeatureClass];
            var workspacePath = outputFeatureClassParameter.Workspace;
            var featureDatasetName = outputFeatureClassParameter.FeatureDatasetName;
            var datasetName = outputFeatureClassParameter.DatasetName;

            var fieldParameter = (FieldParameter)parameters[Strings.ParameterNameZField];
            var field = fieldParameter.Value;
            // Both null and empty field names fall back to the configured default.
            if (string.IsNullOrEmpty(field))
                field = DefaultZFieldName;

            var factor = (DoubleValueParameter)parameters[Strings.ParameterNameZFactor];
            // An empty Z factor falls back to DefaultZFactorValue, not to the 1 set at
            // construction.
            var verticalFactor = factor.Value ?? DefaultZFactorValue;

            var baseContourParameter = (DoubleValueParameter)parameters[Strings.ParameterNameBaseContour];
            // The base level is scaled by the Z factor, and an empty base counts as 0. For
            // example, a base of 100 with a factor of 0.3048 becomes 30.48.
            var baseContour = baseContourParameter.Value.GetValueOrDefault() * verticalFactor;

            var contourIntervalParameter = (DoubleValueParameter)parameters[Strings.ParameterNameContourInterval];
            // The interval is not scaled here; it is passed unchanged next to ZFactor.
            var contourInterval = contourIntervalParameter.Value.GetValueOrDefault();

            var dropBoundingContoursParameter = (BooleanParameter)parameters[Strings.ParameterNameDropBoundingContours];
            var dropBoundingContours = dropBoundingContoursParameter.Value;

            // Records whether the user changed the Z field. The comparison is ordinal, so "z" and
            // "Z" count as different.
            StatisticsManager.SetValue(Name, StatisticsPropertyType.ZFieldChanged, !string.Equals(field, DefaultZFieldName, StringComparison.Ordinal));

            // These statistics read dataset details and the band count, so they run on the
            // QueuedTask thread.
            await QueuedTask.Run(() =>
            {
                ParameterStatistics.SetInputDatastoreType(inputRasterParameter, Name);
                ParameterStatistics.SetInputRasterSize(inputRasterParameter, Name);
                ParameterStatistics.SetOutputDatastoreType(outputFeatureClassParameter, Name);
                StatisticsManager.SetValue(Name, StatisticsPropertyType.RasterBandsCount, raster.GetBandCount());
            });

            // Records the Z factor statistic, passing 1 as the second value.
            ParameterStatistics.SetValuePosition(Name, verticalFactor, 1d, StatisticsPropertyType.ZFactor);
            StatisticsManager.SetValue(Name, StatisticsPropertyType.DropBoundingContours, dropBoundingContours);

            // BaseLevel already has the Z factor applied, while Interval is raw and ZFactor
            // travels with it.
            var sourceInfo = new RasterSourceInfo2
            {
                Raster = raster,
                BandIndex = rasterBand,
                SpatialReference = spatialReference,
                WorkspacePath = workspacePath,
                FeatureDatasetName = featureDatasetName,
                OutputName = datasetName,
                ZFieldName = field,

                BaseLevel = baseContour,
                Interval = contourInterval,
                ZFactor = verticalFactor,

                DropBoundingContours = dropBoundingContours,
            };

            // Passes cancelTracker so a cancel request reaches the contour builder during the
            // edit.
            await sourceInfo.CreateContourBuilder().ExecuteEditAsync(cancelTracker);
        }

        #endregion
    }
}
