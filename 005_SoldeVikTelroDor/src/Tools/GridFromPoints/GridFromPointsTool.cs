/*
 * Builds a tool that interpolates a raster from point features, with an optional polygon mask, by
 * passing the chosen settings to IdwRasterProcessor. ConstructParameters creates and links the
 * parameters. ValidateParameterInternal sends each one to a check chosen by its name. Execute
 * reads the values into an InterpolationSettings object and records usage statistics before and
 * after the raster is created. The cell size is recomputed from the extent of the input and mask
 * whenever their hosts or selection flags change. The neighbor count and algorithm are copied
 * between the parameters and the customizable properties by LoadParametersState and
 * SaveParametersState.
 */
using System;
using System.Linq;
using System.Threading.Tasks;

using ArcGIS.Desktop.Framework.Threading.Tasks;

using SoldeVik.TelroDor.Core;
using SoldeVik.TelroDor.Core.Customization_old;
using SoldeVik.TelroDor.Enums;
using SoldeVik.TelroDor.Internal;
using SoldeVik.TelroDor.Tools.Parameters;
using SoldeVik.TelroDor.Tools.Statistics;
using SoldeVik.TelroDor.Parameters;
using SoldeVik.TelroDor.Utilities;
using SoldeVik.TelroDor.Objects.Data;
using SoldeVik.TelroDor.Objects.Geometry;
using SoldeVik.TelroDor.UI.Dialogs;

namespace SoldeVik.TelroDor.Tools.GridFromPoints
{
    [Customizable(CustomizableAttribute.CustomizationGroup.Components, IsHidden = false)]
    sealed public class GridFromPointsTool : ToolBase, IRasterSource
    {
        /// <summary>
        /// Matches the Min = 2 on NeighborsNumber and the Minimum = 2 on the neighbors parameter,
        /// so the default passes both limits.
        /// </summary>
        const int DefaultMaxNeighbors = 15;
        public const int DefaultMinGridSize = 256;

        /// <summary>
        /// Used as the divider when a default cell size is derived from the data extent, so a
        /// larger value gives a finer grid.
        /// </summary>
        [CustomizableProperty(DefaultMinGridSize, Min = 1)]
        public int MinGridSize { get; set; }

        /// <summary>
        /// Only UpdateOutputRasterParameter compares against this property; Execute takes the
        /// output raster type from the output path's extension instead.
        /// </summary>
        [CustomizableProperty(typeof(RasterType), 1)]
        public RasterType RasterType { get; set; }

        [CustomizableProperty(DefaultMaxNeighbors, Min = 2)]
        public int NeighborsNumber { get; set; }

        [CustomizableProperty(typeof(IDWAlgorithmType), 1, IsHidden = true)]
        public IDWAlgorithmType AlgorithmType { get; set; }

        public override IParameterCollection ConstructParameters()
        {
            // Input
            SourceItemList inputFeaturesParameter = new SourceItemList(
                Name,
                "Input",
                new DatasetOptions {
                    DatasetType = XtDatasetType.FeatureClass,
                    GeometryTypes = new[] { GeometryType.Point }
                },
                ParameterType.Required,
                false);

            // The handler is an async lambda attached to an event, so any exception from the
            // recompute is caught and ignored here; on failure the cell size simply keeps its
            // previous value.
            inputFeaturesParameter.PropertyChanged += async (sender, args) => {
                try
                {
                    if (args.PropertyName == PropertyNames2.DatasetProperties.UseSelection)
                    {
                        await UpdateCellSizeParameter();
                    }
                }
                catch
                {
                }
            };

            // Value field
            FieldSelector valueFieldParameter = new FieldSelector(
                Name,
                "ValueField",
                ParameterType.Required,
                ParameterDirection.Input);
            valueFieldParameter.AddFilters(FieldFilterBase.Numeric);
            // Hosting on the input lets the field list follow the chosen point layer; only numeric
            // fields are offered, because of the filter added above.
            valueFieldParameter.AddHostParameter(inputFeaturesParameter);

            // Output raster
            DatasetOutputParameter outputRasterParameter = new DatasetOutputParameter(
                Name,
                "OutputRaster",
                this,
                ParameterType.Required);
            outputRasterParameter.AddHostParameter(inputFeaturesParameter);
            // Output naming is refreshed through UpdateOutputRasterParameter whenever a host
            // parameter changes; the mask is added as a second host further down.
            outputRasterParameter.AddUpdateHandler(UpdateOutputRasterParameter);

            // IDW algorithm
            EnumValueParameter<IDWAlgorithmType> algorithmTypeParameter = new EnumValueParameter<IDWAlgorithmType>(
                Name,
                "AlgorithmType",
                ParameterType.Optional,
                ParameterDirection.Input,
                null);

            // Neighbors number
            IntValueParameter neighborsNumberParameter = new IntValueParameter(
                Name,
                "NeighborsNumberParameter",
                ParameterType.Required,
                ParameterDirection.Input) { Minimum = 2 };

            // Mask layers
            DatasetOptions maskOptions = new DatasetOptions {
                DatasetType = XtDatasetType.FeatureClass,
                GeometryTypes = new[] { GeometryType.Polygon }
            };
            SourceItemList maskFeaturesParameter = new SourceItemList(
                Name,
                "MaskFeatures",
                maskOptions,
                ParameterType.Optional,
                false);

            maskFeaturesParameter.PropertyChanged += async (sender, args) => {
                try
                {
                    if (args.PropertyName == PropertyNames2.DatasetProperties.UseSelection)
                    {
                        await UpdateCellSizeParameter();
                    }
                }
                catch
                {
                }
            };
            // The output depends on the mask as well as the input, and ValidateOutputDataset
            // checks both against it.
            outputRasterParameter.AddHostParameter(maskFeaturesParameter);

            // Cell size
            DoubleValueParameter cellSizeParameter = new DoubleValueParameter(
                Name,
                "CellSizeParameter",
                ParameterType.Required,
                ParameterDirection.Input) { Minimum = double.MinValue };
            cellSizeParameter.AddHostParameter(inputFeaturesParameter);
            cellSizeParameter.AddHostParameter(maskFeaturesParameter);
            // Either host changing recomputes the default cell size from the combined extent.
            cellSizeParameter.AddUpdateHandler(UpdateCellSizeParameter);

            return new NamedItemCollection {
                inputFeaturesParameter,
                valueFieldParameter,
                outputRasterParameter,
                cellSizeParameter,
                algorithmTypeParameter,
                neighborsNumberParameter,
                maskFeaturesParameter,
            };
        }

        protected override async Task<IMessageLog> ValidateParameterInternal(IMessageLog result, IParameter param)
        {
            string name = param.Name;

            // Only these four names get dedicated checks; the algorithm, neighbors and mask
            // parameters fall through and return the log unchanged.
            if (name == "Input")
                return await ValidateInputDataset(result, (IDataSourceCollection2)param);

            if (name == "ValueField")
                return ValidateValueField(result, (IFieldParameter)param, Parameters);

            if (name == "OutputRaster")
                return await ValidateOutputDataset(result, (IDatasetSource)param, Parameters);

            if (name == "CellSizeParameter")
                return await ValidateCellSize(result, (IRangeParameter)param, Parameters);

            return result;
        }

        public override async Task Execute(IParameterCollection parameters,
            ICancelTracker cancelTracker = null, OptionSet options = null, IToolMessages messages = null)
        {
            // Input
            SourceItemList inputFeaturesParameter = (SourceItemList)parameters["Input"];
            FeatureSource inputFeatureSource = inputFeaturesParameter.FirstEntry.ToFeatureSource();
            // Because && binds tighter than ||, selection is requested when options are enabled or
            // the UseSelection flag is set, and it is used only if the layer actually has a
            // selection.
            bool useInputSelection = (options != null && options.Enabled || inputFeaturesParameter.UseSelection)
                                     && await inputFeaturesParameter.HasSelection.GetValueAsync();

            // Value field
            FieldSelector valueFieldParameter = (FieldSelector)parameters["ValueField"];
            string valueField = valueFieldParameter.SelectedFieldName;

            // Output raster
            DatasetOutputParameter outputRasterParameter = (DatasetOutputParameter)parameters["OutputRaster"];
            // For example an output of "out.tif" gives ".tif", which ParseRasterType turns into
            // the raster type recorded in the statistics and settings.
            string extension = System.IO.Path.GetExtension(outputRasterParameter.ValueAsText);
            RasterType outputRasterType = RasterExtensions.ParseRasterType(extension);

            // Cell size
            DoubleValueParameter cellSizeParameter = (DoubleValueParameter)parameters["CellSizeParameter"];
            // A missing value becomes 0 here.
            double cellSize = cellSizeParameter.Value.GetValueOrDefault();

            // IDW algorithm
            EnumValueParameter<IDWAlgorithmType> algorithmTypeParameter = (EnumValueParameter<IDWAlgorithmType>)parameters["AlgorithmType"];
            IDWAlgorithmType algorithmType = algorithmTypeParameter.Value;

            IntValueParameter neighborsNumberParameter = (IntValueParameter)parameters["NeighborsNumberParameter"];
            // A missing value becomes 0 here, as it does in SaveParametersState.
            int neighborsNumber = (int)neighborsNumberParameter.Value.GetValueOrDefault();

            // Mask layers
            SourceItemList maskFeaturesParameter = (SourceItemList)parameters["MaskFeatures"];
            FeatureSource maskSource = maskFeaturesParameter.FirstEntry.ToFeatureSource();
            bool useMaskSelection = (options != null && options.Enabled || maskFeaturesParameter.UseSelection)
                                    && await maskFeaturesParameter.HasSelection.GetValueAsync();

            ParameterStatistics.SetEnumValue<IDWAlgorithmType>(algorithmTypeParameter, Name, StatisticsPropertyType.IDWMethod);
            // Records whether a mask layer was supplied at all, separately from whether only its
            // selection is used.
            StatisticsManager.SetValue(Name, StatisticsPropertyType.UseMaskLayer, maskSource != null);

            // The row counts and datastore types are read inside QueuedTask.Run, the ArcGIS Pro
            // worker context that core data access runs on.
            await QueuedTask.Run(() => {
                ParameterStatistics.SetInputDatastoreType(inputFeaturesParameter, Name);
                ParameterStatistics.SetInputRowsCount(inputFeaturesParameter, Name, useInputSelection);
                ParameterStatistics.SetInputDatastoreType(maskFeaturesParameter, Name);
                ParameterStatistics.SetInputRowsCount(maskFeaturesParameter, Name, useMaskSelection);
            });

            InterpolationSettings outputParameters = new InterpolationSettings {
                PointLayer = inputFeatureSource,
                HasExtentFilter = useInputSelection,

                ValueFieldName = valueField,

                MaskLayer = maskSource,
                UseMask = useMaskSelection,

                Algorithm = algorithmType,
                Power = neighborsNumber,
                CellSize = cellSize,
                Path = outputRasterParameter.ValueAsText,

                DatasetType = outputRasterType,
                PixelType = ArcGIS.Core.Data.Raster.RasterPixelType.FLOAT,
                CoordinateSystem = await QueuedTask.Run(() => inputFeatureSource.GetSpatialReference())
            };

            ArcGIS.Core.Data.Raster.RasterDataset outputRasterDataset =
                await new IdwRasterProcessor(outputParameters).CreateDatasetAsync(cancelTracker, messages);

            await QueuedTask.Run(() => {
                // A null dataset is still recorded, with the output type set to "Unknown", so
                // every run leaves an entry.
                if (outputRasterDataset != null)
                {
                    ParameterStatistics.SetOutputGridType(outputRasterType, Name);
                    ParameterStatistics.SetOutputRasterSize(outputRasterDataset, Name);
                }
                else
                {
                    StatisticsManager.SetValue(Name, StatisticsPropertyType.OutputDataType, "Unknown");
                }
            });
        }

        public override void LoadParametersState()
        {
            // The base state loads first, so these two values then override whatever it put in the
            // neighbors and algorithm parameters.
            base.LoadParametersState();

            IntValueParameter neighborsNumberParameter = (IntValueParameter)Parameters["NeighborsNumberParameter"];
            neighborsNumberParameter.Value = NeighborsNumber;

            EnumValueParameter<IDWAlgorithmType> algorithmTypeParameter = (EnumValueParameter<IDWAlgorithmType>)Parameters["AlgorithmType"];
            algorithmTypeParameter.Value = AlgorithmType;
        }

        public override void SaveParametersState()
        {
            base.SaveParametersState();

            IntValueParameter neighborsNumberParameter = (IntValueParameter)Parameters["NeighborsNumberParameter"];
            // A cleared neighbors value is stored as 0 rather than keeping the previous setting.
            NeighborsNumber = (int)neighborsNumberParameter.Value.GetValueOrDefault();

            EnumValueParameter<IDWAlgorithmType> algorithmTypeParameter = (EnumValueParameter<IDWAlgorithmType>)Parameters["AlgorithmType"];
            AlgorithmType = algorithmTypeParameter.Value;
        }

        private Task UpdateOutputRasterParameter()
        {
            IParameter outputRasterParameter = Parameters["OutputRaster"];
            IParameter inputFeaturesParameter = Parameters["Input"];

            if (RasterType != RasterType.ESRI_GRID)
                return LayerSourceHelpers.DispatchAsync("_gridpoints", outputRasterParameter, inputFeaturesParameter, false, false);

            return LayerSourceHelpers.DispatchAsync("_gridpoints", outputRasterParameter, inputFeaturesParameter, false, false);
        }

        /// <summary>
        /// Derives a default cell size as the shorter side of the combined input and mask extent
        /// divided by the grid size. For example, a 10000 by 6000 extent with MinGridSize 256 gives
        /// 6000 / 256 = 23.4375, which is then clamped to the parameter's current Minimum and
        /// Maximum.
        /// </summary>
        private async Task UpdateCellSizeParameter()
        {
            SourceItemList inputFeaturesParameter = (SourceItemList)Parameters["Input"];
            // With no input chosen, the existing cell size is kept untouched.
            if (inputFeaturesParameter.IsEmpty2)
                return;

            DoubleValueParameter cellSizeParameter = (DoubleValueParameter)Parameters["CellSizeParameter"];
            double cellSize = 0d;

            if (inputFeaturesParameter.FirstEntry.ToFeatureSource() == null)
                return;

            var extent = await EnvelopeCalculator.ComputeEnvelopeAsync(
                inputFeaturesParameter,
                (SourceItemList)Parameters["MaskFeatures"]);

            if (extent != null && !extent.IsEmpty)
            {
                // Never divides by less than 2, even though MinGridSize may be customized down to
                // 1.
                int divider = Math.Max(MinGridSize, 2);
                cellSize = Math.Min(extent.XMax - extent.XMin, extent.YMax - extent.YMin) / divider;
                // The Minimum used here is the one set by the previous call. If that call gave
                // 23.4 (Minimum 1) and a smaller extent now gives 0.5, the result is clamped up to
                // 1.
                cellSize = Math.Max(cellSize, cellSizeParameter.Minimum);
                cellSize = Math.Min(cellSize, cellSizeParameter.Maximum);
            }

            // An empty or missing extent still writes 0, which ValidateCellSize then reports as
            // invalid.
            cellSizeParameter.Value = cellSize;

            // Picks the coarsest step of 1, 0.1, 0.01 or 0.001 that the new value exceeds. For
            // example 23.4 gives 1, 0.05 gives 0.01, and 0 gives 0.001.
            if (cellSize > 1) {
                cellSizeParameter.Minimum = 1;
            } else if (cellSize > 0.1) {
                cellSizeParameter.Minimum = 0.1;
            } else if (cellSize > 0.01) {
                cellSizeParameter.Minimum = 0.01;
            } else {
                cellSizeParameter.Minimum = 0.001;
            }
        }

        private async Task<IMessageLog> ValidateInputDataset(
           IMessageLog result,
           IDataSourceCollection2 parameter)
        {
            // The parameter's own errors are already reported, so the further checks are skipped
            // to avoid stacking messages.
            if (((ToolParameter2)parameter).HasError)
            {
                return result;
            }

            IGeometryDataSource dataSource = parameter.Selected as IGeometryDataSource;
            if (dataSource == null)
                return result;

            ISpatialReference spatialReference = dataSource.SpatialReference;
            // An unknown spatial reference is rejected outright, because the output raster
            // inherits the input's coordinate system. A null reference passes this check.
            if (spatialReference != null && spatialReference.IsUnknown)
            {
                result.AddError(Strings.ErrorUnknownSpatialReference, ErrorSeverity.High);
                return result;
            }

            // The selected count is used only when the parameter asks for the selection and rows
            // really are selected; otherwise the whole table is counted on the worker thread.
            IRowSource2 rowSource = parameter.UseSelection ? dataSource as IRowSource2 : null;
            bool useSelection = rowSource != null && await rowSource.HasSelectedRows.GetValueAsync();

            long count = useSelection
                ? await rowSource.SelectedCount.GetValueAsync()
                : await QueuedTask.Run(() => dataSource.ToSource().GetTable().GetCount());

            // Fewer than two points, counted over the selection or the whole table, are rejected;
            // for example one selected point fails even if the table holds many.
            if (count < 2)
            {
                result.AddError(Strings.GridFromPointsToolContainsLessThan2Points, ErrorSeverity.High);
            }

            return result;
        }

        private static IMessageLog ValidateValueField(IMessageLog result, IFieldParameter valueFieldParameter, IParameterCollection parameters)
        {
            IFieldDefinition field = valueFieldParameter.SelectedField;

            if (field == null)
                return result;

            SourceItemList inputFeaturesParameter = (SourceItemList)parameters["Input"];
            // The chosen field must exist by exact, case-sensitive name in the first input entry's
            // field list; if that entry exposes no fields, the check is skipped.
            IFieldSource fieldSource = inputFeaturesParameter.FirstEntry as IFieldSource;

            if (fieldSource == null)
                return result;

            string valueFieldName = field.Name;

            if (fieldSource.Fields.FirstOrDefault(f => f.Name == valueFieldName) == null)
            {
                result.AddError(Strings.GridFromPointsToolOverOtherFieldGeometry, ErrorSeverity.High);
            }

            FeatureSource featureSource = inputFeaturesParameter.FirstEntry.ToFeatureSource();

            if (featureSource == null)
            {
                return result;
            }

            // A geometry field is accepted as the value source only when the point features carry
            // Z values.
            if (field.FieldType == FieldType.Geometry && !featureSource.GetHasZ())
            {
                result.AddError(Strings.GridFromPointsToolOverOtherFieldRaster, ErrorSeverity.High);
            }

            return result;
        }

        private static async Task<IMessageLog> ValidateOutputDataset(
            IMessageLog result,
            IDatasetSource outputRasterParameter,
            IParameterCollection parameters)
        {
            // The output must be compatible with both the input and the mask parameter, whether or
            // not a mask is set; either mismatch adds the same single error.
            if (!await LayerSourceHelpers.AreSourcesCompatibleAsync(parameters["Input"], outputRasterParameter)
                || !await LayerSourceHelpers.AreSourcesCompatibleAsync(parameters["MaskFeatures"], outputRasterParameter))
            {
                result.AddError(Strings.GridFromPointsToolInvalidOutput, ErrorSeverity.High);
            }

            return result;
        }

        private static Task<IMessageLog> ValidateCellSize(
            IMessageLog result,
            IRangeParameter cellSizeParameter,
            IParameterCollection parameters)
        {
            // No cell size error is raised while the input is invalid, since the value was derived
            // from that input.
            if (((ToolParameter2)parameters["Input"]).HasError)
                return Task.FromResult(result);

            double? cellSize = cellSizeParameter.Value;

            // Zero or negative values are rejected, while an unset value passes this check.
            if (cellSize.HasValue && cellSize.Value <= 0d) {
                result.AddError(Strings.GridFromPointsToolCellSizeIsInvalid, ErrorSeverity.High);
            }

            return Task.FromResult(result);
        }
    }
}
