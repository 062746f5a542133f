/*
 * Builds, validates and runs a zonal-statistics tool over a raster and a set of zone features.
 * ConstructParameters adds a derived output whose text is refilled from a source parameter's data
 * source through an update callback. ValidateParameter checks the input raster, whether the target
 * is editable, and whether the chosen statistics fit the table fields. Execute first fixes the
 * output type, then loads the raster on the QueuedTask thread and decides whether zones are
 * limited to a selection. It then passes everything to StatisticsTool as one
 * RasterStatisticsRequest.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using ArcGIS.Desktop.Framework.Threading.Tasks;
using ArcGIS.Desktop.Mapping;
using SoldeVik.TelroDor.Parameters;
using SoldeVik.TelroDor.Tools.ExtractRasterZonalStatistics;
using SoldeVik.TelroDor.Tools.Statistics;

namespace SoldeVik.TelroDor.Internal
{
    internal sealed class RasterZonalStatisticsWorkflowTool : RasterZonalStatisticsBaseTool
    {
        /// <summary>
        /// The base list must be built first, because the new output takes its source from an entry
        /// that GetParameter looks up in that same list.
        /// </summary>
        public override IParameterCollection ConstructParameters()
        {
            IParameterCollection list = base.ConstructParameters();
            OutputFeatureClassParameter output = SelfHolder0173.CreateOutputFeatureClassParameter(StatisticsKeyResolver.Resolve(this), StringResourceDecoder.Decode("", 58322), ParameterType.Derived);
            ParameterValueSetter.SetSource(output, InstanceHolder1359.GetParameter(list, StringResourceDecoder.Decode("", 62013)));
            // Whenever this output's update fires, LoadDefaultRasterAsync rewrites its text from
            // the current source.
            ParameterCallbackRegistrar.RegisterUpdateCallback(output, LoadDefaultRasterAsync);
            list.Add(output);

            return list;
        }

        /// <summary>
        /// Returns a new list holding only three parameters picked from c_ by key, in this order;
        /// all others are left out.
        /// </summary>
        public override IParameterCollection FilterParameters(IParameterCollection c_)
        {
            NamedItemCollection filtered = ParameterBuilderFactory.CreateList();
            ParameterListBuilder.Add(filtered, InstanceHolder1359.GetParameter(c_, StringResourceDecoder.Decode("", 58813)));
            ParameterListBuilder.Add(filtered, InstanceHolder1359.GetParameter(c_, StringResourceDecoder.Decode("", 59533)));
            ParameterListBuilder.Add(filtered, InstanceHolder1359.GetParameter(c_, StringResourceDecoder.Decode("", 58940)));

            return filtered;
        }

        /// <summary>
        /// Reads the live parameters from the tool context rather than from an argument. If the
        /// source has no data source, the output text is set to null, which clears it.
        /// </summary>
        private async Task LoadDefaultRasterAsync()
        {
            SourceItemList source = (SourceItemList)InstanceHolder1359.GetParameter(ToolContextResolver.GetParameters(this), StringResourceDecoder.Decode("", 59025));
            OutputFeatureClassParameter output = (OutputFeatureClassParameter)InstanceHolder1359.GetParameter(ToolContextResolver.GetParameters(this), StringResourceDecoder.Decode("", 58952));
            IDataSource dataSource = InstanceHolder4628.GetDataSource(source);
            string name = dataSource != null ? await dataSource.GetTextAsync() : null;
            await output.SetAsText(name);
        }

        /// <summary>
        /// Runs the public overload against the tool's current parameter collection.
        /// </summary>
        protected override Task<IMessageLog> ValidateParameterInternal(IMessageLog messages, IParameter parameter)
        {
            return ValidateParameter(messages, parameter, ToolContextResolver.GetParameters(this));
        }

        /// <summary>
        /// Going by use, the first argument is the message log that gathers errors and is returned,
        /// the second is the parameter being checked, and the third is the full collection used to
        /// find related parameters.
        /// </summary>
        public override async Task<IMessageLog> ValidateParameter(
            IMessageLog parameters,
            IParameter cancelTracker_,
            IParameterCollection toolRecreated_)
        {
            string name = InstanceHolder1339.GetName(cancelTracker_);
            if (SingletonHolder2835.cobp(name, StringResourceDecoder.Decode("", 60622)))
            {
                // A match here returns the input-raster result at once, so the later branches are
                // not reached.
                return await ValidateInputRaster(parameters, (SourceItemList)cancelTracker_);
            }

            if (SingletonHolder2835.cobp(name, StringResourceDecoder.Decode("", 62320)))
            {
                // An error is added only when the selected item is a field source marked not
                // editable; a null or other selection passes silently. The cast assumes the
                // parameter implements IDataSourceCollection2.
                if (((IDataSourceCollection2)cancelTracker_).Selected is IFieldSource { IsEditable: false })
                {
                    StaticHolder057.cwby(parameters, Properties.Resources.ErrorTargetNotEditable, ErrorSeverity.High);
                }
            }
            else if (SingletonHolder2835.cobp(name, StringResourceDecoder.Decode("", 60416)))
            {
                IParameterSet<StatisticsParameter> statistics = (IParameterSet<StatisticsParameter>)cancelTracker_;
                // Statistics are checked against the fields of a sibling parameter fetched from
                // the full collection.
                IDataSourceCollection2 fields = (IDataSourceCollection2)InstanceHolder1359.GetParameter(toolRecreated_, StringResourceDecoder.Decode("", 62320));
                ParameterValidator.ValidateTableFields<StatisticsParameter>(parameters, statistics, fields);
            }

            return parameters;
        }

        public override async Task Execute(IParameterCollection parameters,
            SoldeVik.TelroDor.Core.ICancelTracker cancelTracker = null, OptionSet dlg_ = null, IToolMessages toolMandatory = null)
        {
            RasterSourceLoader loader = new RasterSourceLoader();
            // Runs before the raster is loaded, so the output type is already set for this run.
            await SetStatistics(parameters, dlg_);

            loader.Layer = (SourceItemList)InstanceHolder1359.GetParameter(parameters, StringResourceDecoder.Decode("", 60683));
            // Stays 0, so only the first band is analysed.
            int bandIndex = 0;
            // QueuedTask.Run executes LoadRaster on ArcGIS Pro's worker thread, where core data
            // access must happen.
            ArcGIS.Core.Data.Raster.Raster raster = await QueuedTask.Run<ArcGIS.Core.Data.Raster.Raster>(loader.LoadRaster, TaskCreationOptions.None);

            SourceItemList zoneData = (SourceItemList)InstanceHolder1359.GetParameter(parameters, StringResourceDecoder.Decode("", 58311));
            IDataSource zoneDataSource = InstanceHolder4628.GetDataSource(zoneData);

            // With dlg_ null and no selection on the zone data, this is false and the async check
            // is skipped. If either source says yes, CheckSelectionAsync can still turn it back to
            // false.
            bool limitZones = (dlg_ != null && SelfHolder0783.GetUseSelection(dlg_)) || DataSourceChecker.HasSelection(zoneData);
            if (limitZones)
            {
                limitZones = await DataSourceNameReader.CheckSelectionAsync(zoneData);
            }

            IReadOnlyDictionary<StatisticsParameter, string> statistics = ((EnumChoiceParameter<StatisticsParameter>)InstanceHolder1359.GetParameter(parameters, StringResourceDecoder.Decode("", 59610))).DisplayNames;

            RasterStatisticsRequest request = new RasterStatisticsRequest();
            request.Raster = raster;
            request.BandIndex = bandIndex;
            request.UseSelection = limitZones;
            request.FeatureSource = SelfHolder0333.GetFeatureSource(zoneDataSource);
            request.StatisticsLabels = statistics;
            await new StatisticsTool(request).ExecuteAsync(cancelTracker);
        }

        public override Task SetStatistics(IParameterCollection parameters, OptionSet dlg_)
        {
            // Forces the output type to InputTable for this tool's statistics key before the base
            // logic runs.
            ParameterStatistics.SetEnumValue(RasterStatisticsOutputType.InputTable, StatisticsKeyResolver.Resolve(this), StatisticsPropertyType.OutputType);
            return base.SetStatistics(parameters, dlg_);
        }

        /// <summary>
        /// Layer must be assigned before LoadRaster is queued, because QueuedTask.Run takes a
        /// parameterless delegate.
        /// </summary>
        internal sealed class RasterSourceLoader
        {
            public SourceItemList Layer;

            /// <summary>
            /// Returns null when the data source is neither a RasterSource nor a RasterDataSource.
            /// </summary>
            internal ArcGIS.Core.Data.Raster.Raster LoadRaster()
            {
                IDataSource dataSource = InstanceHolder4628.GetDataSource(Layer);
                if (dataSource is RasterSource rasterSource)
                {
                    return SelfHolder1352.dutk(EnvelopeExtractor.Unwrap<BasicRasterLayer>(rasterSource.Layer));
                }

                if (dataSource is RasterDataSource rasterDataSource)
                {
                    // Yields null when the dataset is not an ArcGIS RasterDataset; otherwise it
                    // builds a full raster from it.
                    return (rasterDataSource.RasterDataset as ArcGIS.Core.Data.Raster.RasterDataset)?.CreateFullRaster();
                }

                return null;
            }
        }
    }
}
