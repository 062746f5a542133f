/*
 * Exposes a tool that reads band values from input rasters into fields of a point feature source.
 * ConstructParameters wires four parameters together: input rasters, a band-to-field choice list,
 * target point features and a derived output. Update handlers rebuild the choice list from the
 * rasters' bands and point the output at the first target source. Validation checks that the
 * target is editable and that the chosen fields fit it. Execute resolves each input to a Raster,
 * groups the chosen bands into RasterBandSet objects, records statistics and hands the sets with
 * the target source to SamplingTool.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using ArcGIS.Core.Data.Raster;
using ArcGIS.Desktop.Framework.Threading.Tasks;
using ArcGIS.Desktop.Mapping;
using SoldeVik.TelroDor.Core;
using SoldeVik.TelroDor.Objects.Data;
using SoldeVik.TelroDor.Objects.Geometry;
using SoldeVik.TelroDor.Parameters;
using SoldeVik.TelroDor.Tools;
using SoldeVik.TelroDor.Tools.Statistics;
using ParameterType = SoldeVik.TelroDor.Parameters.ParameterType;

namespace SoldeVik.TelroDor.Internal
{
    public sealed partial class RasterStatisticsTool : ToolBase
    {
        /// <summary>
        /// These names register the parameters and look them up again through Parameters[...] in
        /// the handlers, validation and Execute, so all uses must stay identical.
        /// </summary>
        internal const string NameInputRasterDatasets = "InputRasterDatasets";
        internal const string NameNameVariations = "NameVariations";
        internal const string NameInputPointFeatures = "InputPointFeatures";
        internal const string NameOutputFeatures = "OutputFeatures";

        #region Constructor

        public RasterStatisticsTool()
        {
        }

        #endregion

        #region Parameter

        public override IParameterCollection ConstructParameters()
        {
            var rasterOptions = new DatasetOptions();
            rasterOptions.DatasetType = XtDatasetType.RasterDataset;
            var inputRasters = new SourceItemList(Name, NameInputRasterDatasets, rasterOptions,
                ParameterType.Required, true);

            var fields = new EnumChoiceParameter<CaseInsensitiveKey>(Name, NameNameVariations,
                ParameterType.Required, new Dictionary<CaseInsensitiveKey, ParameterDescription>(), null);
            // Descriptions start empty, so Values and Keys start empty until UpdateFieldsAsync
            // fills them; AdditionalNames lists the field name of every field kind whose Scope
            // includes point datasets.
            fields.AdditionalNames = FeatureFieldKind.AllKinds
                .Where(a => (a.Scope & DatasetKinds.PointDataset) != 0)
                .Select(a => a.FieldName)
                .ToList();
            fields.Values = fields.Descriptions.Keys.ToList();
            fields.Keys = fields.Values;
            fields.AddHostParameter(inputRasters);
            fields.AddUpdateHandler(UpdateFieldsAsync);

            var pointOptions = new DatasetOptions();
            pointOptions.DatasetType = XtDatasetType.FeatureClass;
            pointOptions.GeometryTypes = new[] { GeometryType.Point };
            var targetFeatures = new SourceItemList(Name, NameInputPointFeatures, pointOptions,
                ParameterType.Required, false);
            fields.AddHostParameter(targetFeatures);

            // Derived output whose value UpdateOutputAsync sets from the target features.
            var output = new OutputFeatureClassParameter(Name, NameOutputFeatures, ParameterType.Derived);
            output.AddHostParameter(targetFeatures);
            output.AddUpdateHandler(UpdateOutputAsync);

            var parameters = new NamedItemCollection();
            parameters.Add(inputRasters);
            parameters.Add(fields);
            parameters.Add(targetFeatures);
            parameters.Add(output);
            return parameters;
        }

        /// <summary>
        /// Rebuilds the band choices from the bands of all input rasters, reading them inside
        /// QueuedTask.Run. Descriptions from the previous build are reused by key, so their
        /// settings carry over. A band without one gets a new Double field description, and its key
        /// is appended to the selection so it starts chosen.
        /// </summary>
        private async Task UpdateFieldsAsync()
        {
            var fields = (EnumChoiceParameter<CaseInsensitiveKey>)Parameters[NameNameVariations];
            var inputRasters = (SourceItemList)Parameters[NameInputRasterDatasets];
            var descriptions = fields.Descriptions;
            var needsUpdate = false;
            var existingKeys = fields.Keys.ToList();

            var result = await QueuedTask.Run(() =>
            {
                // A source holding a single band yields that band, a full dataset yields each band
                // by index, and a layer source yields the bands of the layer's raster; any other
                // source yields none.
                var rasterBands = inputRasters.Entries.OfType<IRasterDataSource>().SelectMany(source =>
                {
                    if (source is RasterDataSource dataSource)
                    {
                        var dataset = dataSource.RasterDataset;
                        if (dataset is RasterBand band)
                            return band.ToSingleSequence();
                        if (dataset is RasterDataset rasterDataset)
                            return Enumerable.Range(0, rasterDataset.GetBandCount()).Select(rasterDataset.GetBand);
                    }
                    else if (source is RasterSource layer)
                    {
                        var raster = ((BasicRasterLayer)layer.Layer).GetRaster();
                        return Enumerable.Range(0, raster.GetBandCount()).Select(raster.GetBand);
                    }

                    return Enumerable.Empty<RasterBand>();
                });

                // Keys already in dic are skipped, so the first band with a key wins and cnt
                // counts only distinct keys. For three bands where the first two share a key, the
                // first gets label 1 and the third gets label 2.
                var cnt = 1;
                var dic = new Dictionary<CaseInsensitiveKey, ParameterDescription>();
                foreach (var rasterBand in rasterBands)
                {
                    var name = rasterBand.GetName();
                    var elem = new CaseInsensitiveKey(name);
                    if (dic.ContainsKey(elem))
                        continue;

                    if (!descriptions.TryGetValue(elem, out var descr))
                    {
                        descr = new ParameterDescription();
                        descr.DisplayName = name;
                        descr.FieldType = FieldType.Double;
                        descr.EditingTypes = XtParameterEditingType.New;
                        existingKeys.Add(elem);
                        needsUpdate = true;
                    }

                    // The numbered label overwrites the display name every time, including the
                    // name set just above and the names on reused descriptions, which are changed
                    // in place.
                    descr.DisplayName = string.Format(Properties.Resources.LabelAssignName, cnt++);
                    dic.Add(elem, descr);
                }

                return dic;
            }, TaskCreationOptions.None);

            // With the same number of keys and no new key, the parameter is left as it is.
            if (descriptions.Count == result.Count && !needsUpdate)
                return;

            fields.Descriptions = result;
            fields.DisplayNames = result.ToDictionary(a => a.Key, a => a.Value.DisplayName);
            fields.Values = result.Keys.ToList();
            // The selection keeps only keys that still match a band, so keys of removed bands drop
            // out while new ones stay selected.
            fields.Keys = existingKeys.Where(result.ContainsKey);
        }

        /// <summary>
        /// Sets the output path to the identifier of the first target source, or to null when there
        /// is none.
        /// </summary>
        private async Task UpdateOutputAsync()
        {
            var targetFeatures = (SourceItemList)Parameters[NameInputPointFeatures];
            var output = (OutputFeatureClassParameter)Parameters[NameOutputFeatures];
            var dataSource = targetFeatures.FirstEntry;

            string path = null;
            if (dataSource != null)
                path = dataSource.Identifier;

            await output.SetAsText(path);
        }

        #endregion

        #region Validation

        protected override Task<IMessageLog> ValidateParameterInternal(IMessageLog messages,
            IParameter changedParameter)
        {
            var name = changedParameter.Name;
            if (name == NameInputPointFeatures)
            {
                // Only a selected source that is a field source reporting IsEditable false raises
                // the error; other source kinds pass.
                if (((IDataSourceCollection2)changedParameter).Selected is IFieldSource { IsEditable: false })
                    messages.AddError(Properties.Resources.ErrorTargetNotEditable, ErrorSeverity.High);
            }
            else if (name == NameNameVariations)
            {
                var fields = (IParameterSet<CaseInsensitiveKey>)changedParameter;
                var targetFeatures = (IDataSourceCollection2)Parameters[NameInputPointFeatures];
                // Checks the chosen band fields against the current target features.
                ParameterValidator.ValidateTableFields<CaseInsensitiveKey>(messages, fields, targetFeatures);
            }

            return Task.FromResult(messages);
        }

        #endregion

        #region Execute

        /// <summary>
        /// Resolves the inputs on QueuedTask, records statistics and then runs SamplingTool with
        /// the collected band sets. Only bands whose key appears in the choice list's DisplayNames
        /// are sampled, and each is written to the field named by its display name.
        /// </summary>
        public override async Task Execute(IParameterCollection parameters, ICancelTracker cancelTracker = null,
            OptionSet options = null, IToolMessages toolMessages = null)
        {
            var inputRasters = (SourceItemList)parameters[NameInputRasterDatasets];
            var rasterItems = inputRasters.Entries.OfType<IRasterDataSource>().ToArray();
            var targetFeatures = (SourceItemList)parameters[NameInputPointFeatures];
            var targetSource = targetFeatures.FirstEntry;

            // Ends up true only when options are enabled or the target asks to use its selection,
            // and the target then actually has a selection. The same value drives the row-count
            // statistic and SamplingParameters.UseSelection.
            var includeEmpty = (options != null && options.Enabled) || targetFeatures.UseSelection;
            if (includeEmpty)
                includeEmpty = await targetFeatures.HasSelection.GetValueAsync();

            var fields = (EnumChoiceParameter<CaseInsensitiveKey>)parameters[NameNameVariations];
            var outputNames = fields.DisplayNames;
            var bandSets = new List<RasterBandSet>();

            await QueuedTask.Run(() =>
            {
                var names = new HashSet<CaseInsensitiveKey>();

                foreach (var item in rasterItems)
                {
                    // A full dataset becomes its full raster, a single band its default raster,
                    // and a layer source the layer's raster; anything else leaves raster null and
                    // is skipped.
                    Raster raster = null;
                    if (item is RasterDataSource dataSource)
                    {
                        var basic = dataSource.RasterDataset;
                        if (basic is RasterDataset rasterDataset)
                            raster = rasterDataset.CreateFullRaster();
                        else if (basic is RasterBand rasterBand)
                            raster = rasterBand.CreateDefaultRaster();
                    }
                    else if (item is RasterSource layer)
                    {
                        raster = ((BasicRasterLayer)layer.Layer).GetRaster();
                    }

                    if (raster == null)
                        continue;

                    var bandSet = new RasterBandSet(raster);
                    // names is shared across all rasters, so a band key already taken by an
                    // earlier raster is ignored in later ones. The index passed to AddBand is the
                    // band's position within this raster.
                    for (int index = 0, count = raster.GetBandCount(); index < count; index++)
                    {
                        var elem = new CaseInsensitiveKey(raster.GetBand(index).GetName());
                        if (names.Contains(elem))
                            continue;

                        if (outputNames.TryGetValue(elem, out var fieldName))
                        {
                            names.Add(elem);
                            bandSet.AddBand(index, fieldName);
                        }
                    }

                    // Rasters with none of the chosen bands are not passed to sampling.
                    if (bandSet.Bands.Count > 0)
                        bandSets.Add(bandSet);
                }

                names.Clear();

                ParameterStatistics.SetInputDatastoreType(inputRasters, Name);
                ParameterStatistics.SetInputRasterSize(inputRasters, Name);
                ParameterStatistics.SetInputDatastoreType(targetFeatures, Name);
                ParameterStatistics.SetInputRowsCount(targetFeatures, Name, includeEmpty);
            });

            // A null DisplayNames counts as zero output fields.
            StatisticsManager.SetValue(Name, StatisticsPropertyType.OutputFieldsCount,
                outputNames == null ? 0 : outputNames.Count);
            StatisticsManager.SetValue(Name, StatisticsPropertyType.InputRastersCount, rasterItems.Length);

            var samplingParameters = new SamplingParameters();
            // The sampled features come from the first entry of the target list only.
            samplingParameters.FeatureSource = targetSource.ToFeatureSource();
            samplingParameters.UseSelection = includeEmpty;
            samplingParameters.Inputs = bandSets;
            await new SamplingTool(samplingParameters).ExecuteAsync(cancelTracker);
        }

        #endregion
    }
}
