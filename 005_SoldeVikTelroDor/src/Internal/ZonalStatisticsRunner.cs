/*
 * Sets up and runs a zonal statistics tool over one raster and a set of zone features.
 * ConstructParameters adds two parameters to the base set: a zone-field selector and an output
 * dataset parameter. Both are tied to earlier inputs through host links, so they follow what is
 * chosen there. ValidateParameter checks the input raster and builds the output field collection
 * for the chosen statistics. It also checks that the output suits the inputs. Execute first
 * records tool statistics, then collects the raster, zone layer, selection flag, zone field,
 * output target and statistic fields into one ZoneStatisticsParameters object, which it passes to
 * ZoneStatisticsTask.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using ArcGIS.Core.Data.Raster;
using ArcGIS.Desktop.Framework.Threading.Tasks;
using ArcGIS.Desktop.Mapping;
using SoldeVik.Core.Data.Fields;
using SoldeVik.TelroDor.Core;
using SoldeVik.TelroDor.Parameters;
using SoldeVik.TelroDor.Tools.ExtractRasterZonalStatistics;
using SoldeVik.TelroDor.Tools.Statistics;

namespace SoldeVik.TelroDor.Internal;

internal sealed class ZonalStatisticsRunner : RasterZonalStatisticsBaseTool
{
    public override IParameterCollection ConstructParameters()
    {
        IParameterCollection parameters = base.ConstructParameters();
        // The zone and definition parameters are taken from the base collection so the new
        // parameters below can use them as hosts.
        IParameter zoneParameter = parameters[StringResourceDecoder.Decrypt("", 57483)];
        IParameter definitionParameter = parameters[StringResourceDecoder.Decrypt("", 59602)];

        EnumChoiceParameter<StatisticsParameter> statisticsTypeParameter
            = (EnumChoiceParameter<StatisticsParameter>)parameters[StringResourceDecoder.Decrypt("", 62717)];

        // The zone field selector accepts only object ID, small, regular and big integer, and
        // string fields of the definition input.
        FieldSelector fieldSelector = new(Name,
                                          "Statistics: Generated Base Location",
                                          ParameterType.Required,
                                          ParameterDirection.Input);
        fieldSelector.AddFilters(new[] { Objects.Data.FieldType.OID, Objects.Data.FieldType.SmallInteger, Objects.Data.FieldType.Integer, Objects.Data.FieldType.BigInteger, Objects.Data.FieldType.String });
        fieldSelector.AddHostParameter(definitionParameter);
        // Making the selector a host of the statistics choice ties that choice to the zone field.
        // Insert at index 2 puts the selector third, ahead of the base parameters that follow it.
        statisticsTypeParameter.AddHostParameter(fieldSelector);
        parameters.Insert(2, fieldSelector);

        OutputFileParameter2 zoneDatasetParameter = new(Name, "Zone Geometries", ParameterType.Required);
        zoneDatasetParameter.AddHostParameter(zoneParameter);
        zoneDatasetParameter.AddHostParameter(definitionParameter);
        // Each update of the output parameter runs the dispatch again, passing the definition
        // input and both flags set to false.
        zoneDatasetParameter.AddUpdateHandler(
            () => LayerSourceHelpers.DispatchAsync(Name, zoneDatasetParameter, definitionParameter, false, false));
        statisticsTypeParameter.AddHostParameter(zoneDatasetParameter);

        // Add places the output parameter after every base parameter and after the inserted
        // selector.
        parameters.Add(zoneDatasetParameter);

        return parameters;
    }

    public override IParameterCollection FilterParameters(IParameterCollection parameters)
    {
        // The result holds exactly these five parameters, in this fixed order. No other parameter
        // from the input collection is kept.
        NamedItemCollection filteredParameters = new();
        filteredParameters.Add(parameters[StringResourceDecoder.Decrypt("", 59828)]);
        filteredParameters.Add(parameters[StringResourceDecoder.Decrypt("", 58714)]);
        filteredParameters.Add(parameters[StringResourceDecoder.Decrypt("", 59560)]);
        filteredParameters.Add(parameters[StringResourceDecoder.Decrypt("", 60063)]);
        filteredParameters.Add(parameters[StringResourceDecoder.Decrypt("", 62917)]);

        return filteredParameters;
    }

    /// <summary>
    /// Internal validation goes through the public overload, using the tool's own Parameters
    /// collection.
    /// </summary>
    protected override Task<IMessageLog> ValidateParameterInternal(IMessageLog messages, IParameter parameter)
        => ValidateParameter(messages, parameter, Parameters);

    /// <summary>
    /// Branches on the parameter name. A name that matches none of the three branches returns the
    /// log unchanged.
    /// </summary>
    public override async Task<IMessageLog> ValidateParameter(IMessageLog messages, IParameter parameter, IParameterCollection parameters)
    {
        string name = parameter.Name;

        if (name == StringResourceDecoder.Decrypt("", 63719))
        {
            return await ValidateInputRaster(messages, (SourceItemList)parameter);
        }

        if (name == StringResourceDecoder.Decrypt("", 63311))
        {
            EnumChoiceParameter<StatisticsParameter> statisticsParameter = (EnumChoiceParameter<StatisticsParameter>)parameter;
            IReadOnlyDictionary<StatisticsParameter, string>? selectedStatistics = statisticsParameter.DisplayNames;

            // The method returns early with no new messages when no statistics are chosen, when no
            // output target is set yet, or when the target workspace has no field type profile. In
            // each case the output field set cannot be built.
            if (selectedStatistics == null || selectedStatistics.Count == 0)
            {
                return messages;
            }

            OutputFileParameter2 outputParameter = (OutputFileParameter2)parameters[StringResourceDecoder.Decrypt("", 59976)];

            if (outputParameter.IsEmpty2)
            {
                return messages;
            }

            FieldTypeProfile? fieldTypeProfile = FieldTypeProfile.ForWorkspace(outputParameter.TargetPath);

            if (fieldTypeProfile == null)
            {
                return messages;
            }

            IFieldDefinition? zoneField = ((FieldSelector)parameters[StringResourceDecoder.Decrypt("", 58163)]).SelectedField;
            // The selected zone field is passed as a field already present in the output table,
            // next to the generated statistic fields. With no field selected, null is passed
            // instead.
            FieldDescriptor[]? existingFields = zoneField == null
                                                    ? null
                                                    : [new FieldDescriptor { Name = zoneField.Name, Type = zoneField.FieldType }];

            // This branch returns what CreateFieldCollection produces, not the incoming messages
            // log.
            return ParameterValidator.CreateFieldCollection<StatisticsParameter>(statisticsParameter,
                                                                                 fieldTypeProfile,
                                                                                 existingFields,
                                                                                 ValidationDatasetType.Table,
                                                                                 null);
        }

        if (name == StringResourceDecoder.Decrypt("", 59976))
        {
            // Both input sources are tested against the same output parameter. The || stops early,
            // so the second test is skipped when the first fails. Either way, only one
            // high-severity error is added.
            if (!await LayerSourceHelpers.AreSourcesCompatibleAsync(parameters[StringResourceDecoder.Decrypt("", 62470)], parameter)
                || !await LayerSourceHelpers.AreSourcesCompatibleAsync(parameters[StringResourceDecoder.Decrypt("", 63719)], parameter))
            {
                messages.AddError(Properties.Resources.IncompatibleOutputMessage, ErrorSeverity.High);
            }
        }

        return messages;
    }

    public override async Task Execute(
        IParameterCollection binParameters,
        ICancelTracker?      cancelTracker = null,
        OptionSet?           options       = null,
        IToolMessages?       messages      = null)
    {
        // Statistics are recorded before any raster or zone data is read.
        await SetStatistics(binParameters, options);

        SourceItemList rasterSource = (SourceItemList)binParameters[StringResourceDecoder.Decrypt("", 61751)];
        // Band index 0 is used on every run. No parameter changes it.
        int bandIndex = 0;

        // Reading the raster runs through QueuedTask.Run. A raster layer source gives its layer's
        // raster, and a raster dataset source gives a full raster. Any other kind of source gives
        // null.
        Raster? raster = await QueuedTask.Run(() =>
        {
            IDataSource dataSource = rasterSource.FirstEntry;

            if (dataSource is RasterSource layerSource)
            {
                return EnvelopeExtractor.Unwrap<BasicRasterLayer>(layerSource.Layer)?.GetRaster();
            }

            if (dataSource is RasterDataSource datasetSource)
            {
                return (datasetSource.RasterDataset as RasterDataset)?.CreateFullRaster();
            }

            return null;
        });

        SourceItemList zoneSource = (SourceItemList)binParameters[StringResourceDecoder.Decrypt("", 58587)];
        IDataSource zoneDataSource = zoneSource.FirstEntry;

        // A selection is used only when the zone source really has one, and only if options are
        // enabled or the source itself asks for it. For example, options enabled but nothing
        // selected gives false.
        bool useSelection = ((options != null && options.Enabled) || zoneSource.UseSelection)
                                   && await zoneSource.HasSelection.GetValueAsync();

        FieldSelector zoneFieldSelector = (FieldSelector)binParameters[StringResourceDecoder.Decrypt("", 63345)];
        IReadOnlyDictionary<StatisticsParameter, string> selectedStatisticsParameters
            = ((EnumChoiceParameter<StatisticsParameter>)binParameters[StringResourceDecoder.Decrypt("", 61500)]).DisplayNames;
        OutputFileParameter2 outputParameter = (OutputFileParameter2)binParameters[StringResourceDecoder.Decrypt("", 60868)];

        ZoneStatisticsParameters statisticsProperties = new();
        statisticsProperties.InputRaster = raster;
        statisticsProperties.BandIndex = bandIndex;
        statisticsProperties.InputLayer = zoneDataSource.ToFeatureSource();
        statisticsProperties.UseInputSelection = useSelection;
        statisticsProperties.OutputWorkspace = outputParameter.TargetPath;
        statisticsProperties.OutputName = outputParameter.DatasetName;
        statisticsProperties.ZoneIdFieldName = zoneFieldSelector.SelectedFieldName;
        // Each chosen statistic becomes a field definition. Its name is the statistic's display
        // name, and its type comes from StatisticsParametersProperties for that statistic.
        statisticsProperties.ParameterValues = selectedStatisticsParameters.ToDictionary(
            a => a.Key,
            a => new FieldDefinition(a.Value, StatisticsParametersProperties[a.Key].FieldType));

        // The cancel tracker is passed on to the task, so cancelling stops the work there.
        await new ZoneStatisticsTask(statisticsProperties).InitializeAsync(cancelTracker);
    }

    public override async Task SetStatistics(IParameterCollection binParameters, OptionSet? options)
    {
        // The output type is recorded as a new table. The output datastore type is then recorded
        // on the queued task thread, and after that the base statistics run.
        OutputFileParameter2 outputParameter = (OutputFileParameter2)binParameters[StringResourceDecoder.Decrypt("", 59380)];

        ParameterStatistics.SetEnumValue<RasterStatisticsOutputType>(RasterStatisticsOutputType.NewTable,
                                                                     Name,
                                                                     StatisticsPropertyType.OutputType);

        await QueuedTask.Run(() => ParameterStatistics.SetOutputDatastoreType(outputParameter, Name));
        await base.SetStatistics(binParameters, options);
    }
}
