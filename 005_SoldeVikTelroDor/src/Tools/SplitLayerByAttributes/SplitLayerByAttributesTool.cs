/*
 * Splits one input feature source into several outputs, one for each distinct value or distinct
 * combination of values in the chosen split fields. ConstructParameters builds the parameter
 * chain: input, split fields, output type, output storage, template and postfix type. Update
 * handlers narrow the enum choices and fill a default storage location. Validation checks the
 * storage path and, on request, every dataset name the split would produce. Execute reads the
 * parameters into SplitOptions and hands them to SplitByAttributesBuilder, while
 * Save/LoadParametersState carry the output type and postfix type through the customizable
 * properties.
 */
using ArcGIS.Core.Data;
using ArcGIS.Core.Geometry;
using ArcGIS.Desktop.Framework.Threading.Tasks;
using ArcGIS.Desktop.Mapping;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using SoldeVik.TelroDor.Core;
using SoldeVik.TelroDor.Core.Customization_old;
using SoldeVik.TelroDor.Internal;
using SoldeVik.TelroDor.Tools.Settings;
using SoldeVik.TelroDor.Tools.Statistics;
using SoldeVik.TelroDor.Utilities;
using SoldeVik.TelroDor.Parameters;

namespace SoldeVik.TelroDor.Tools.SplitLayerByAttributes
{
    [Customizable(CustomizableAttribute.CustomizationGroup.Components, IsHidden = true)]
    public sealed class SplitLayerByAttributesTool : ToolBase
    {
        /// <summary>
        /// String keys that ConstructParameters registers and that every handler, validator and
        /// Execute use to look parameters up; renaming one breaks each of those lookups.
        /// </summary>
        public static class ParameterNames
        {
            public const string InputFeatures = "in_features";
            public const string OutType = "out_type";
            public const string OutputStorage = "out_storage";
            public const string SplitByField = "split_by_field";
            public const string Template = "template";
            public const string AppendValue = "append_value";

            public const string OutDatasets = "out_datasets";
        }

        /// <summary>
        /// Filled from the append-value parameter by SaveParametersState and written back to it by
        /// LoadParametersState.
        /// </summary>
        [CustomizableProperty(typeof(DatasetNamePostfixType), 0)]
        public DatasetNamePostfixType PostfixType { get; set; }

        [CustomizableProperty(typeof(SplitByAttributesOutputType), 0)]
        public SplitByAttributesOutputType OutputType { get; set; }
        /// <summary>
        /// When false, ValidateTemplate stops once the template passes the datastore name check and
        /// never enumerates the output dataset names.
        /// </summary>
        [CustomizableProperty(false)]
        public bool UseDatasetNameValidation { get; set; }

        /// <summary>
        /// Compares value combinations element by element in order; GetUniqeValuesCount uses it so
        /// that rows with equal field values collapse into one key.
        /// </summary>
        private class ListEqualityComparer : IEqualityComparer<IList<object>>
        {
            public bool Equals(IList<object> x, IList<object> y)
            {
                return x.SequenceEqual(y);
            }

            public int GetHashCode(IList<object> obj)
            {
                // Every list gets the same hash, so the HashSet relies entirely on Equals
                // (SequenceEqual) to decide uniqueness.
                return 0;
            }
        }

        /// <summary>
        /// Joins the template to the postfix in output names and joins the input name to the field
        /// names in GenerateTemplate.
        /// </summary>
        private const string TemplatePartsSplitter = "_";
        public const bool AllowLayersWithoutPrefix = false;

        public override IParameterCollection ConstructParameters()
        {
            // Only feature classes are accepted as input, and only a container can serve as output
            // storage.
            var datasetOptions = new DatasetOptions { DatasetType = XtDatasetType.FeatureClass };
            var inputParameter = new SourceItemList(Name, ParameterNames.InputFeatures, datasetOptions, ParameterType.Required, false);

            var splitByFieldParameter = new FieldListParameter(Name, ParameterNames.SplitByField, ParameterType.Required);
            // The split-field list is hosted by the input, so its field choices come from the
            // selected feature source.
            splitByFieldParameter.AddHostParameter(inputParameter);

            var outTypeParameter = new EnumValueParameter<SplitByAttributesOutputType>(Name, ParameterNames.OutType, ParameterType.Required, ParameterDirection.Input, null)
            {
                Value = SplitByAttributesOutputType.FEATURE_CLASSES,
            };
            outTypeParameter.AddHostParameter(inputParameter);
            // UpdateOutputType decides whether FEATURE_LAYERS is offered alongside the default
            // FEATURE_CLASSES.
            outTypeParameter.AddUpdateHandler(UpdateOutputType);

            var storageOptions = new DatasetOptions { DatasetType = XtDatasetType.Container };
            var outputStorageParameter = new SourceItemList(Name, ParameterNames.OutputStorage, storageOptions, ParameterType.Required, false);
            outputStorageParameter.AddHostParameter(inputParameter);
            // Storage depends on both the input and the output type, because UpdateOutputStorage
            // enables it only for feature-class output and derives its default from the input.
            outputStorageParameter.AddHostParameter(outTypeParameter);
            outputStorageParameter.AddUpdateHandler(UpdateOutputStorage);

            var templateParameter = new FieldParameter(Name, ParameterNames.Template, ParameterType.Optional, ParameterDirection.Input);
            templateParameter.AddHostParameter(outputStorageParameter);
            // The template is hosted by the storage parameter, so ValidateTemplate can check it
            // against that datastore's naming rules.
            templateParameter.AddValidationRule(ValidateTemplate);

            var appendValueParameter = new EnumValueParameter<DatasetNamePostfixType>(Name, ParameterNames.AppendValue, ParameterType.Required, ParameterDirection.Input, null)
            {
                Value = DatasetNamePostfixType.ORDER_NUMBER,
            };
            // Hosted by the split-field list, whose selected count decides which postfix choices
            // UpdatePostfixType offers.
            appendValueParameter.AddHostParameter(splitByFieldParameter);
            appendValueParameter.AddUpdateHandler(UpdatePostfixType);

            return new NamedItemCollection
            {
                inputParameter,
                splitByFieldParameter,
                outTypeParameter,
                outputStorageParameter,
                templateParameter,
                appendValueParameter,
            };
        }

        //***** UPDATE PARAMETER ***** 

        private Task UpdatePostfixType()
        {
            // ORDER_NUMBER is always offered. FIELD_VALUE is offered only with fewer than two
            // split fields: with one field, ZONE, both appear; with ZONE and OWNER, only
            // ORDER_NUMBER remains.
            var pt = (EnumValueParameter<DatasetNamePostfixType>)Parameters[ParameterNames.AppendValue];
            var fields = ((FieldListParameter)Parameters[ParameterNames.SplitByField]).SelectedFields.ToArray();
            var values = new List<DatasetNamePostfixType>();
            values.Add(DatasetNamePostfixType.ORDER_NUMBER);
            if (fields.Length < 2)
                values.Add(DatasetNamePostfixType.FIELD_VALUE);
            pt.SetValues(values.ToArray(), DatasetNamePostfixType.ORDER_NUMBER);
            return Task.CompletedTask;
        }
        /// <summary>
        /// FEATURE_LAYERS is offered only when an active map view has a map; otherwise
        /// FEATURE_CLASSES is the only choice and the default.
        /// </summary>
        private Task UpdateOutputType()
        {
            var outParam = (EnumValueParameter<SplitByAttributesOutputType>)Parameters[ParameterNames.OutType];
            var values = new List<SplitByAttributesOutputType>();
            values.Add(SplitByAttributesOutputType.FEATURE_CLASSES);
            var mapView = MapView.Active;
            var map = mapView == null ? null : mapView.Map;
            if (map != null)
                values.Add(SplitByAttributesOutputType.FEATURE_LAYERS);
            outParam.SetValues(values.ToArray(), SplitByAttributesOutputType.FEATURE_CLASSES);
            return Task.CompletedTask;
        }
        private async Task UpdateOutputStorage()
        {
            var storageParam = Parameters[ParameterNames.OutputStorage];
            var outParam = (EnumValueParameter<SplitByAttributesOutputType>)Parameters[ParameterNames.OutType];
            // Storage applies only to feature-class output, so it is disabled for layer output.
            storageParam.Enabled = outParam.Value == SplitByAttributesOutputType.FEATURE_CLASSES;
            // A default is written only when the behavior setting asks for one and the storage is
            // still empty, so a value the user entered is never overwritten.
            if (!XtSingleton<BehaviorSettings>.Instance.GenerateDefaultOutputValue || !storageParam.IsEmpty2)
                return;

            // Fill the output storage with the default location once an input is set
            var inputDataSource = ((SourceItemList)Parameters[ParameterNames.InputFeatures]).FirstEntry;
            if (inputDataSource == null || inputDataSource is FailedDataSource)
                return;
            // The default output location is the current project's default geodatabase.
            var path = ArcGIS.Desktop.Core.Project.Current.DefaultGeodatabasePath;
            await storageParam.SetAsText(path);
        }
        protected override async Task<IMessageLog> ValidateParameterInternal(IMessageLog result,
            IParameter param)
        {
            // Yield hands control back to the caller before any checks run.
            await Task.Yield();
            if (!string.Equals(param.Name, ParameterNames.OutputStorage))
                return result;

            var outParam = (EnumValueParameter<SplitByAttributesOutputType>)Parameters[ParameterNames.OutType];
            // Skipped when the output type is unset, is not feature classes, or the storage
            // parameter already has an error, so only one message is reported.
            if (outParam.IsEmpty2 || outParam.Value != SplitByAttributesOutputType.FEATURE_CLASSES || ((ToolParameter2)param).HasError)
                return result;

            var path = param.ValueAsText;
            // A path that already exists passes. A blank path is left to the required-parameter
            // check.
            if (await Utils.ItemExistsAsync(path) || string.IsNullOrWhiteSpace(path))
                return result;

            string workspacePath = null, geodatabaseName = null, featureDatasetName = null;
            // Splits the missing path into folder, geodatabase and feature dataset parts, so each
            // part can be checked for existence on its own.
            Utils.SplitWorkspacePath(path, ref workspacePath, ref geodatabaseName, ref featureDatasetName);
            if (string.IsNullOrEmpty(geodatabaseName))
            {
                // With no geodatabase part, the error is raised only when the path has no feature
                // dataset part either.
                if (string.IsNullOrEmpty(featureDatasetName))
                    result.AddError(Messages.OutputStorageNotFound, ErrorSeverity.Unspecified);
            }
            else if (!string.IsNullOrEmpty(featureDatasetName))
            {
                if (string.IsNullOrWhiteSpace(workspacePath))
                    result.AddError(Messages.OutputStorageNotFound, ErrorSeverity.Unspecified);
                // For a geodatabase path ending in a feature dataset, the geodatabase must open
                // and contain a dataset of that name.
                using (var geodatabase = DatasetUtilities.OpenGeodatabase(workspacePath))
                {
                    // Names are matched case-insensitively.
                    if (geodatabase != null && geodatabase.GetDefinitions<FeatureDatasetDefinition>()
                            .FirstOrDefault(d => string.Equals(d.GetName(), featureDatasetName, StringComparison.OrdinalIgnoreCase)) == null)
                        result.AddError(Messages.OutputStorageNotFound, ErrorSeverity.Unspecified);
                }
            }
            else if (!Directory.Exists(workspacePath) && !string.IsNullOrWhiteSpace(workspacePath))
                result.AddError(Messages.OutputStorageNotFound, ErrorSeverity.Unspecified);

            return result;
        }

        /// <summary>
        /// Runs in stages: the output type must be feature classes, the storage must be a
        /// datastore, and the template must be non-empty; then the template is checked as a name,
        /// and only with UseDatasetNameValidation is every resulting dataset name checked.
        /// </summary>
        private async Task<IMessageLog> ValidateTemplate()
        {
            var result = new ValidationResultList();
            if (((EnumValueParameter<SplitByAttributesOutputType>)Parameters[ParameterNames.OutType]).Value == SplitByAttributesOutputType.FEATURE_LAYERS)
                return result;

            var storageDataSource = ((SourceItemList)Parameters[ParameterNames.OutputStorage]).FirstEntry as DatastoreSource;
            if (storageDataSource == null)
                return result;

            var template = ((FieldParameter)Parameters[ParameterNames.Template]).Value;
            if (string.IsNullOrEmpty(template))
                return result;

            var datastore = storageDataSource.GetDatastore();
            // The name check reads the datastore, so it runs on the QueuedTask worker thread.
            var validation = await QueuedTask.Run(() => FieldNameValidation.ValidateDatastoreName(datastore, template, 0));
            if (!validation.IsValid)
            {
                result.AddError(Messages.InvalidTemplateName, ErrorSeverity.Unspecified);
                return result;
            }
            if (!UseDatasetNameValidation)
                return result;

            var inDataSrc = (SourceItemList)Parameters[ParameterNames.InputFeatures];
            var inDataSource = inDataSrc.FirstEntry;
            if (inDataSource == null || inDataSource is FailedDataSource)
                return result;

            var fields = ((FieldListParameter)Parameters[ParameterNames.SplitByField]).SelectedFields.ToArray();
            if (fields.Length == 0)
                return result;

            var featureSource = inDataSource.ToFeatureSource();
            var useSelection = inDataSrc.UseSelection;
            // When selection use isn't requested explicitly, it falls back to whether the input
            // currently has a selection, so the names reflect the same rows Execute would split.
            if (!useSelection)
                useSelection = await inDataSrc.HasSelection.GetValueAsync();

            var postfixType = ((EnumValueParameter<DatasetNamePostfixType>)Parameters[ParameterNames.AppendValue]).Value;
            var postfixes = await QueuedTask.Run(() =>
            {
                var names = new List<string>();
                // FIELD_VALUE names use the formatted distinct values of the single field. Any
                // other case numbers the outputs: for rows (A,1), (A,1), (B,1) over two fields,
                // the count is 2, which gives the names "0" and "1".
                if (postfixType == DatasetNamePostfixType.FIELD_VALUE && fields.Length == 1)
                {
                    var field = fields[0];
                    foreach (var value in GetValues(featureSource, useSelection, field.Name))
                        names.Add(SqlValueFormatter.FormatValue(value, field));
                }
                else
                {
                    var count = GetUniqeValuesCount(featureSource, useSelection, fields.Select(x => x.Name).ToArray());
                    names.AddRange(Enumerable.Range(0, count).Select(x => x.ToString()));
                }
                return names;
            });

            var inputPath = await inDataSource.GetTextAsync();
            // The template is known to be non-empty here, so the prefix is the template plus "_",
            // for example "roads_".
            var prefix = string.IsNullOrEmpty(template) ? string.Empty : template + TemplatePartsSplitter;

            await QueuedTask.Run(() =>
            {
                var storagePath = storageDataSource.DataSourcePath;
                // File-system datastores get the shapefile extension appended, which turns
                // "roads_0" into "roads_0" plus that extension.
                var ext = datastore is FileSystemDatastore ? DatasetHelpers.ShpExtension : "";
                foreach (var datasetName in postfixes.Select(x => prefix + x + ext))
                {
                    // A name that would overwrite the input gets an error, and its path check is
                    // skipped.
                    if (!ValidateInputNotOutput(inputPath, storageDataSource, datasetName))
                    {
                        result.AddError(datasetName + Utils.MessageSeparator + Messages.InputMatchesOutput, ErrorSeverity.Unspecified);
                        continue;
                    }

                    // Each candidate output path is resolved against the storage location. Its
                    // errors and warnings are copied into the result, prefixed with the dataset
                    // name so the user can tell which output they concern.
                    var log = ParameterValidator.ResolveDatastorePath(Path.Combine(storagePath, datasetName));
                    if (log.HasErrors)
                        foreach (var error in log.Errors)
                            result.AddError(datasetName + Utils.MessageSeparator + error, ErrorSeverity.Unspecified);
                    if (log.HasWarnings)
                        foreach (var warning in log.Warnings)
                            result.AddWarning(datasetName + Utils.MessageSeparator + warning, WarningLevel.Unspecified);
                }
            });

            return result;
        }

        /// <summary>
        /// Returns true when the normalized input path differs, ignoring case, from storage path
        /// plus dataset name. For a geodatabase, the storage path is taken from the geodatabase's
        /// own local path.
        /// </summary>
        private static bool ValidateInputNotOutput(string inputPath, IDataSource outputStorage, string datasetName)
        {
            var storagePath = ((DatastoreSource)outputStorage).DataSourcePath;
            var datastore = ((DatastoreSource)outputStorage).GetDatastore();
            if (datastore is Geodatabase geodatabase)
                storagePath = geodatabase.GetPath().LocalPath;
            return string.Compare(PathUtilities.NormalizePath(inputPath), Path.Combine(storagePath, datasetName),
                StringComparison.InvariantCultureIgnoreCase) != 0;
        }

        public override async Task Execute(IParameterCollection parameters, ICancelTracker trackCancel = null,
            OptionSet options = null, IToolMessages messages = null)
        {
            var inDataSrc = (SourceItemList)parameters[ParameterNames.InputFeatures];
            var inDataSource = inDataSrc.FirstEntry;

            // An enabled option set forces selection use. Otherwise the input's own setting or
            // current selection decides.
            var useInputSelection = (options != null && options.Enabled) || inDataSrc.UseSelection;
            if (!useInputSelection)
                useInputSelection = await inDataSrc.HasSelection.GetValueAsync();

            var outputStorageParam = (SourceItemList)parameters[ParameterNames.OutputStorage];
            var outputStorage = outputStorageParam.FirstEntry;
            // Stays null when the storage entry is not a datastore, for example with layer output.
            var outputPath = (outputStorage as DatastoreSource)?.DataSourcePath;

            // Statistics calls read dataset properties, so they run on the worker thread.
            await QueuedTask.Run(() =>
            {
                ParameterStatistics.SetInputDatastoreType(inDataSrc, Name);
                ParameterStatistics.SetInputRowsCount(inDataSrc, Name, useInputSelection);
                ParameterStatistics.SetOutputDatastoreType(outputStorageParam, Name);
            });

            var template = ((FieldParameter)parameters[ParameterNames.Template]).Value;
            // A null field selection becomes an empty list, so args is never null below.
            IEnumerable<IFieldDefinition> ff = ((FieldListParameter)parameters[ParameterNames.SplitByField]).SelectedFields;
            if (ff == null)
                ff = Array.Empty<IFieldDefinition>();
            var args = ff.Select(x => x.Name).ToList();
            StatisticsManager.SetValue(Name, StatisticsPropertyType.SplitFieldsCount, args == null ? 0 : args.Count);

            var postfixParam = (EnumValueParameter<DatasetNamePostfixType>)parameters[ParameterNames.AppendValue];
            var postfixType = postfixParam.Value;
            ParameterStatistics.SetEnumValue(postfixParam, Name, StatisticsPropertyType.PostfixType);
            var featureSource = inDataSource.ToFeatureSource();
            var outTypeParam = (EnumValueParameter<SplitByAttributesOutputType>)parameters[ParameterNames.OutType];
            var outType = outTypeParam.Value;
            ParameterStatistics.SetEnumValue(outTypeParam, Name, StatisticsPropertyType.OutputType);

            var geometryType = await QueuedTask.Run(() => featureSource.GetGeometryType());
            // Only a null template falls back to the input source's name; an empty template is
            // passed through unchanged.
            var outputName = template ?? await QueuedTask.Run(() => featureSource.Name);

            var splitOptions = new SplitOptions
            {
                FeatureSource = featureSource,
                UseSelection = useInputSelection,
                OutputPath = outputPath,
                OutputName = outputName,
                OutputType = outType,
                GeometryType = geometryType,
                Template = template,
                FieldNames = args,
                DatasetNamePostfixType = postfixType
            };
            // All splitting work is done by the builder, using the options collected above and the
            // cancel tracker.
            await new SplitByAttributesBuilder(splitOptions).InitializeAsync(trackCancel);
        }

        /// <summary>
        /// Copies the enum parameter values into the customizable properties after the base class
        /// saves its state.
        /// </summary>
        public override void SaveParametersState()
        {
            base.SaveParametersState();
            var outTypeParam = (EnumValueParameter<SplitByAttributesOutputType>)Parameters[ParameterNames.OutType];
            OutputType = outTypeParam.Value;
            var postfixParam = (EnumValueParameter<DatasetNamePostfixType>)Parameters[ParameterNames.AppendValue];
            PostfixType = postfixParam.Value;
        }

        /// <summary>
        /// Restores the two enum parameters from the properties after the base load, so they
        /// override whatever the base restored for them.
        /// </summary>
        public override void LoadParametersState()
        {
            base.LoadParametersState();
            ((EnumValueParameter<SplitByAttributesOutputType>)Parameters[ParameterNames.OutType]).Value = OutputType;
            ((EnumValueParameter<DatasetNamePostfixType>)Parameters[ParameterNames.AppendValue]).Value = PostfixType;
        }

        /// <summary>
        /// Builds a default template from the input dataset name followed by the split field names,
        /// then adjusts it to the storage's naming rules. With no usable input, the template is
        /// cleared.
        /// </summary>
        public async Task GenerateTemplate()
        {
            var templateParameter = (FieldParameter)Parameters[ParameterNames.Template];
            var inDataSrc = (SourceItemList)Parameters[ParameterNames.InputFeatures];
            var dataSource = inDataSrc.FirstEntry;
            if (dataSource == null || dataSource is FailedDataSource)
            {
                templateParameter.Value = string.Empty;
                return;
            }

            await QueuedTask.Run(async () =>
            {
                Datastore datastore = null;
                FeatureDatasetDefinition featureDataset = null;
                string name = null;
                // When the source resolves and its datastore has an SQL syntax, only the
                // table-name part of the parsed name is kept.
                if (DatasetUtilities.TryGetDatasetSource(await dataSource.GetTextAsync(), out datastore, out featureDataset, out name))
                {
                    var syntax = datastore.GetSQLSyntax();
                    if (syntax != null)
                    {
                        var (_, _, tableName) = syntax.ParseTableName(name);
                        name = tableName;
                    }
                }

                // Shapefile names are used without the extension
                if (datastore is FileSystemDatastore && !string.IsNullOrEmpty(name) &&
                    name.EndsWith(DatasetHelpers.ShpExtension, StringComparison.OrdinalIgnoreCase))
                {
                    // EndsWith has already confirmed the match, so LastIndexOf finds the trailing
                    // extension and Substring removes it.
                    var index = name.LastIndexOf(DatasetHelpers.ShpExtension, StringComparison.OrdinalIgnoreCase);
                    name = name.Substring(0, index);
                }

                var template = name;
                var fields = ((FieldListParameter)Parameters[ParameterNames.SplitByField]).SelectedFields.ToArray();
                if (fields.Length != 0)
                    template = string.Join(TemplatePartsSplitter, new[] { template }.Concat(fields.Select(field => field.Name)));

                var storageDataSource = ((SourceItemList)Parameters[ParameterNames.OutputStorage]).FirstEntry as DatastoreSource;
                if (storageDataSource != null)
                    template = FieldNameValidation.ValidateDatastoreName(storageDataSource.GetDatastore(), template, 0).ValidName;

                templateParameter.Value = template;
            });
        }

        // For selected features, find all unique values of the field
        private static HashSet<object> GetValues(FeatureSource featureSource, bool useSelection, String field)
        {
            // Only the one field is requested, and each feature is disposed as soon as its value
            // has been read.
            var query = new FeatureQuery();
            query.Source = featureSource;
            query.UseSelection = useSelection;
            query.Fields = new[] { field };
            var fieldValues = new HashSet<object>();
            long count = 0;
            using (var cursor = query.OpenCursor(null, out count))
            using (var features = cursor.AsFeatures().GetEnumerator())
                while (features.MoveNext())
                    using (var curFeature = features.Current)
                    {
                        var value = curFeature[field];
                        // The HashSet drops repeated values, so each distinct value appears once
                        // in the result.
                        fieldValues.Add(value);
                    }

            return fieldValues;
        }

        // For selected features, count the unique combinations of the field values

        private static int
            GetUniqeValuesCount(FeatureSource featureSource, bool useSelection, string[] fields)
        {
            var query = new FeatureQuery();
            query.Source = featureSource;
            query.UseSelection = useSelection;
            query.Fields = fields;
            // Each row contributes a list of its field values in the order of fields. Equal lists
            // count once, so the returned count is the number of distinct combinations.
            var hashSet = new HashSet<List<object>>(new ListEqualityComparer());
            long count = 0;
            using (var cursor = query.OpenCursor(null, out count))
            using (var features = cursor.AsFeatures().GetEnumerator())
                while (features.MoveNext())
                    using (var curFeature = features.Current)
                    {
                        var key = new List<object>();
                        foreach (var field in fields)
                        {
                            var value = curFeature[field];
                            key.Add(value);
                        }
                        hashSet.Add(key);
                    }

            return hashSet.Count;
        }
    }
}
