/*
 * Builds a tool that writes a new table or feature class from an input dataset using an edited
 * field schema, with optional alias, configuration keyword, spatial reference, and copying of
 * domains, subtypes and attachments. ConstructParameters creates the parameters, links each
 * dependent one to the parameters it reads through AddHostParameter, and registers an update
 * handler that enables or disables it. Most handlers inspect the input or output datastore inside
 * QueuedTask.Run, since ArcGIS Core data calls must run on that queued thread. Execute reads the
 * chosen values, records statistics, fills a ModifyTableOptions and passes it to DatasetBuilder,
 * then warns when the resulting spatial reference is unknown.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using ArcGIS.Core.Data;
using ArcGIS.Desktop.Framework.Threading.Tasks;
using SoldeVik.Core.Data.Fields;
using SoldeVik.TelroDor.Core;
using SoldeVik.TelroDor.Core.Customization_old;
using SoldeVik.TelroDor.Internal;
using SoldeVik.TelroDor.Objects.Geometry;
using SoldeVik.TelroDor.Tools.Statistics;
using SoldeVik.TelroDor.UI.Dialogs;
using FieldType = SoldeVik.TelroDor.Objects.Data.FieldType;
using ParameterDirection = SoldeVik.TelroDor.Parameters.ParameterDirection;
using ParameterType = SoldeVik.TelroDor.Parameters.ParameterType;

namespace SoldeVik.TelroDor.Tools.ModifyTable
{
    [Customizable(CustomizableAttribute.CustomizationGroup.Components)]
    public sealed class ModifyTableTool : ToolBase, IReorderSettings
    {
        public const string ToolNameToGenerateDefaultPath = "ModifyTable";
        /// <summary>
        /// These names are the keys under which ConstructParameters registers each parameter, and
        /// the typed accessors below look parameters up by the same keys, so both sides must change
        /// together.
        /// </summary>
        public static class ParameterNames
        {
            public const string InputDataset = "in_table";
            public const string OutputDataset = "out_table";
            public const string Schema = "schema";
            public const string OutputDatasetAlias = "alias";
            public const string OutputDatasetConfigKeyword = "config_keyword";
            public const string OutputDatasetSpatialReference = "spatial_ref";
            public const string CopyDomains = "copy_domains";
            public const string CopySubtypes = "copy_subtypes";
            public const string CopyAttachments = "copy_attachments";
        }

        /// <summary>
        /// Exposed through the customization system with a default of true, but hidden from the
        /// customization list.
        /// </summary>
        [CustomizableProperty(DefaultValue = true, IsHidden = true)]
        public bool UseCompactReorderWindow { get; set; }

        /// <summary>
        /// Each accessor casts the entry stored under its key; registering a different parameter
        /// type under that key would make the cast throw InvalidCastException.
        /// </summary>
        public SourceItemList InputDatasetParameter => (SourceItemList)Parameters[ParameterNames.InputDataset];
        public DatasetParameter OutputDatasetParameter => (DatasetParameter)Parameters[ParameterNames.OutputDataset];
        public TableDescriptor SchemaParameter => (TableDescriptor)Parameters[ParameterNames.Schema];
        public FieldParameter OutputDatasetAliasParameter => (FieldParameter)Parameters[ParameterNames.OutputDatasetAlias];
        public DictionaryParameter OutputDatasetConfigKeywordParameter => (DictionaryParameter)Parameters[ParameterNames.OutputDatasetConfigKeyword];
        public SpatialReferenceParameter OutputDatasetSpatialReferenceParameter => (SpatialReferenceParameter)Parameters[ParameterNames.OutputDatasetSpatialReference];
        public BooleanParameter CopyDomainsParameter => (BooleanParameter)Parameters[ParameterNames.CopyDomains];
        public BooleanParameter CopySubtypesParameter => (BooleanParameter)Parameters[ParameterNames.CopySubtypes];
        public BooleanParameter CopyAttachmentsParameter => (BooleanParameter)Parameters[ParameterNames.CopyAttachments];

        /// <summary>
        /// Returns the nine parameters in the order they are added at the end; each dependent
        /// parameter is created after the parameters it is hosted by, because the host objects must
        /// already exist.
        /// </summary>
        public override IParameterCollection ConstructParameters()
        {
            // The input accepts feature classes and tables, and is the only required parameter
            // here.
            var inputDatasetParam = new SourceItemList(
                Name,
                ParameterNames.InputDataset,
                new DatasetOptions
                {
                    DatasetType = XtDatasetType.FeatureClass | XtDatasetType.Table
                },
                ParameterType.Required,
                false);

            var outputDatasetParam = new DatasetParameter(Name, ParameterNames.OutputDataset);
            // The output depends on the input and recomputes its geometry flag through
            // UpdateOutputDataset.
            outputDatasetParam.AddHostParameter(inputDatasetParam);
            outputDatasetParam.AddUpdateHandler(UpdateOutputDataset);

            var schemaParam = new TableDescriptor(Name, ParameterNames.Schema);
            schemaParam.AddFileFilter("", new[] { "" });
            // Schema and output are registered as hosts of each other, so a change on either side
            // is linked to the other.
            schemaParam.AddHostParameter(outputDatasetParam);
            outputDatasetParam.AddHostParameter(schemaParam);

            var outputDatasetAliasParam = new FieldParameter(Name, ParameterNames.OutputDatasetAlias, ParameterType.Optional, ParameterDirection.Input);
            outputDatasetAliasParam.AddHostParameter(outputDatasetParam);
            outputDatasetAliasParam.AddUpdateHandler(UpdateAlias);

            var outputDatasetConfigKeywordParam = new DictionaryParameter(Name, ParameterNames.OutputDatasetConfigKeyword, ParameterType.Optional, ParameterDirection.Input);
            outputDatasetConfigKeywordParam.AddHostParameter(outputDatasetParam);
            outputDatasetConfigKeywordParam.AddUpdateHandler(UpdateConfigKeyword);

            var outputDatasetSpatialReferenceParam = new SpatialReferenceParameter(Name, ParameterNames.OutputDatasetSpatialReference, ParameterType.Optional, ParameterDirection.Input);
            outputDatasetSpatialReferenceParam.AddHostParameter(outputDatasetParam);
            outputDatasetSpatialReferenceParam.AddUpdateHandler(UpdateCoordinateSystem);

            // Copy domains is hosted by input, output and schema because UpdateCopyDomains reads
            // all three; the same holds for copy subtypes.
            var copyDomainsParam = new BooleanParameter(Name, ParameterNames.CopyDomains, ParameterType.Optional, ParameterDirection.Input);
            copyDomainsParam.AddHostParameter(inputDatasetParam);
            copyDomainsParam.AddHostParameter(outputDatasetParam);
            copyDomainsParam.AddHostParameter(schemaParam);
            copyDomainsParam.AddUpdateHandler(UpdateCopyDomains);

            var copySubtypesParam = new BooleanParameter(Name, ParameterNames.CopySubtypes, ParameterType.Optional, ParameterDirection.Input);
            copySubtypesParam.AddHostParameter(inputDatasetParam);
            copySubtypesParam.AddHostParameter(outputDatasetParam);
            copySubtypesParam.AddHostParameter(schemaParam);
            copySubtypesParam.AddUpdateHandler(UpdateCopySubtypes);

            // Copy attachments has no schema host, since UpdateCopyAttachments does not read the
            // schema; it starts disabled when attachment support is unavailable.
            var copyAttachmentsParam = new BooleanParameter(Name, ParameterNames.CopyAttachments, ParameterType.Optional, ParameterDirection.Input);
            copyAttachmentsParam.AddHostParameter(inputDatasetParam);
            copyAttachmentsParam.AddHostParameter(outputDatasetParam);
            copyAttachmentsParam.AddUpdateHandler(UpdateCopyAttachments);
            copyAttachmentsParam.Enabled = AttachmentsSupport.IsAvailable;

            var parameters = new NamedItemCollection();
            parameters.Add(inputDatasetParam);
            parameters.Add(outputDatasetParam);
            parameters.Add(schemaParam);
            parameters.Add(outputDatasetAliasParam);
            parameters.Add(outputDatasetConfigKeywordParam);
            parameters.Add(outputDatasetSpatialReferenceParam);
            parameters.Add(copyDomainsParam);
            parameters.Add(copySubtypesParam);
            parameters.Add(copyAttachmentsParam);
            return parameters;
        }

        /// <summary>
        /// When the schema already lists fields, the output has geometry exactly when one of them
        /// is a geometry field; otherwise the input's source type decides and
        /// LayerSourceHelpers.DispatchAsync is awaited by the caller. Example: a schema of
        /// OBJECTID, NAME and SHAPE (Geometry) gives HasGeometry true with no dispatch.
        /// </summary>
        private Task UpdateOutputDataset()
        {
            var fields = SchemaParameter.Fields;
            if (fields != null)
            {
                OutputDatasetParameter.HasGeometry = fields.Any(x => x.Type == FieldType.Geometry);
                return Task.CompletedTask;
            }

            var inputSource = InputDatasetParameter.FirstEntry;
            OutputDatasetParameter.HasGeometry = inputSource is IGeometryDataSource || inputSource is FeatureSource2;
            return LayerSourceHelpers.DispatchAsync(Name, OutputDatasetParameter, InputDatasetParameter, false, false);
        }

        /// <summary>
        /// The alias is enabled when no output is chosen yet, or when the output's datastore
        /// resolves to a Geodatabase; an unresolved datastore (null) disables it.
        /// </summary>
        private async Task UpdateAlias()
        {
            var enabled = true;
            if (!OutputDatasetParameter.IsEmpty2)
            {
                await QueuedTask.Run(() =>
                {
                    Datastore datastore = null;
                    FeatureDatasetDefinition featureDataset = null;
                    string name = null;
                    // The return value is ignored; only the datastore out value is used, and it
                    // stays null if nothing is resolved.
                    DatasetUtilities.TryGetDatasetSource(OutputDatasetParameter.ParameterValue, out datastore, out featureDataset, out name);
                    enabled = datastore is Geodatabase;
                });
            }

            OutputDatasetAliasParameter.Enabled = enabled;
        }

        /// <summary>
        /// Rebuilds the list of configuration keywords for the current output, and enables the
        /// parameter on the same geodatabase rule as the alias.
        /// </summary>
        private async Task UpdateConfigKeyword()
        {
            var enabled = true;
            // Cleared first so keywords from a previously chosen output do not remain when the
            // output changes or becomes empty.
            OutputDatasetConfigKeywordParameter.Clear();
            if (!OutputDatasetParameter.IsEmpty2)
            {
                await QueuedTask.Run(() =>
                {
                    Datastore datastore = null;
                    FeatureDatasetDefinition featureDataset = null;
                    string name = null;
                    DatasetUtilities.TryGetDatasetSource(OutputDatasetParameter.ParameterValue, out datastore, out featureDataset, out name);
                    enabled = datastore is Geodatabase;

                    var profile = datastore != null ? datastore.ResolveDatastoreSource() : null;
                    IEnumerable<string> availableKeywords = profile != null ? profile.ConfigKeywords : null;
                    // With no datastore or no resolved profile, an empty array is added, leaving
                    // the list empty rather than null.
                    OutputDatasetConfigKeywordParameter.AddValues(availableKeywords ?? Array.Empty<string>());
                });
            }

            OutputDatasetConfigKeywordParameter.Enabled = enabled;
        }

        /// <summary>
        /// When the output sits inside a feature dataset, the spatial reference is taken from that
        /// feature dataset and the parameter is disabled so it cannot differ; otherwise it stays
        /// editable.
        /// </summary>
        private async Task UpdateCoordinateSystem()
        {
            var enabled = true;
            if (!OutputDatasetParameter.IsEmpty2)
            {
                await QueuedTask.Run(() =>
                {
                    Datastore datastore = null;
                    FeatureDatasetDefinition featureDataset = null;
                    string name = null;
                    DatasetUtilities.TryGetDatasetSource(OutputDatasetParameter.ParameterValue, out datastore, out featureDataset, out name);
                    enabled = featureDataset == null;
                    if (featureDataset != null)
                    {
                        OutputDatasetSpatialReferenceParameter.SpatialReference = featureDataset.GetSpatialReference().ObtainProxy();
                    }
                });
            }

            OutputDatasetSpatialReferenceParameter.Enabled = enabled;
        }

        /// <summary>
        /// Enables copy domains only if the input is a field source stored in a geodatabase, the
        /// schema keeps at least one field that carries a domain in the input, and the output is
        /// not a file-system datastore. Example: input fields CODE (with domain) and NOTE
        /// (without); a schema of CODE, NOTE keeps it enabled, a schema of NOTE alone disables it.
        /// </summary>
        private async Task UpdateCopyDomains()
        {
            var enabled = true;
            try
            {
                if (!InputDatasetParameter.IsEmpty2)
                {
                    await QueuedTask.Run(() =>
                    {
                        var fieldSource = InputDatasetParameter.FirstEntry as IFieldSource;
                        if (fieldSource == null)
                        {
                            enabled = false;
                            return;
                        }

                        if (!(fieldSource.ToSource()?.GetTable()?.GetDatastore() is Geodatabase))
                        {
                            enabled = false;
                            return;
                        }

                        var inputFields = fieldSource.Fields;
                        var outputFieldNames = SchemaParameter.Fields?.OfType<FieldDescriptorEx>().Select(x => x.Name);
                        // With no schema fields yet, the input-side check stops here and leaves
                        // enabled unchanged, so only the output check below can disable it.
                        if (outputFieldNames == null)
                        {
                            return;
                        }

                        var fieldsWithDomains = inputFields.Where(x => x.DomainDefinition != null).Select(x => x.Name);
                        if (!outputFieldNames.Intersect(fieldsWithDomains).Any())
                        {
                            enabled = false;
                        }
                    });
                }

                // The output check runs after the input check and can only turn enabled off, never
                // back on.
                if (!OutputDatasetParameter.IsEmpty2)
                {
                    var outputDataset = await OutputDatasetParameter.LoadDatastoreAsync();
                    var datastore = EnvelopeExtractor.Unwrap<Datastore>(outputDataset);
                    if (datastore is FileSystemDatastore)
                    {
                        enabled = false;
                    }
                }
            }
            catch
            {
            }

            // A disabled option is also forced to false, so Execute never receives true for an
            // option that cannot be edited.
            CopyDomainsParameter.Enabled = enabled;
            if (!enabled)
            {
                CopyDomainsParameter.Value = false;
            }
        }

        /// <summary>
        /// Enables copy subtypes only if the input is in a geodatabase, its table defines a subtype
        /// field, that field survives in the schema, and the output is not a file-system datastore.
        /// </summary>
        private async Task UpdateCopySubtypes()
        {
            var enabled = true;
            try
            {
                if (!InputDatasetParameter.IsEmpty2)
                {
                    await QueuedTask.Run(() =>
                    {
                        var inputSource = InputDatasetParameter.FirstEntry;
                        if (!(inputSource.GetDatastore() is Geodatabase))
                        {
                            enabled = false;
                            return;
                        }

                        // A null table would throw at GetDefinition; the outer catch absorbs it
                        // with enabled still true.
                        var table = inputSource.ToSource()?.GetTable();
                        using (var definition = table.GetDefinition())
                        {
                            var subtypeField = definition.GetSubtypeField();
                            if (string.IsNullOrEmpty(subtypeField))
                            {
                                enabled = false;
                                return;
                            }

                            var outputFieldNames = SchemaParameter.Fields?.OfType<FieldDescriptorEx>().Select(x => x.Name);
                            // For a joined table, the subtype field name is combined with the
                            // definition's name before the lookup, so it is compared against the
                            // schema's names in the form they take for joined tables.
                            if (table.IsJoinedTable())
                            {
                                subtypeField = string.Concat(definition.GetName(), "", subtypeField);
                            }

                            // Unlike copy domains, a schema with no fields disables copy subtypes.
                            if (outputFieldNames == null || !outputFieldNames.Contains(subtypeField))
                            {
                                enabled = false;
                            }
                        }
                    });
                }

                if (!OutputDatasetParameter.IsEmpty2)
                {
                    var outputDataset = await OutputDatasetParameter.LoadDatastoreAsync();
                    var datastore = EnvelopeExtractor.Unwrap<Datastore>(outputDataset);
                    if (datastore is FileSystemDatastore)
                    {
                        enabled = false;
                    }
                }
            }
            catch
            {
            }

            CopySubtypesParameter.Enabled = enabled;
            if (!enabled)
            {
                CopySubtypesParameter.Value = false;
            }
        }

        /// <summary>
        /// Enables copy attachments only when attachment support is available, the input's base
        /// table is in a geodatabase with attachments enabled, and the output is not a file-system
        /// datastore.
        /// </summary>
        private async Task UpdateCopyAttachments()
        {
            var enabled = true;
            try
            {
                if (!AttachmentsSupport.IsAvailable)
                {
                    enabled = false;
                }
                else
                {
                    if (!InputDatasetParameter.IsEmpty2)
                    {
                        await QueuedTask.Run(() =>
                        {
                            var inputSource = InputDatasetParameter.FirstEntry;
                            if (!(inputSource.GetDatastore() is Geodatabase))
                            {
                                enabled = false;
                                return;
                            }

                            // GetBaseTable is used so attachments are checked on the underlying
                            // table rather than on a joined view.
                            var table = inputSource.ToSource()?.GetTable().GetBaseTable();
                            enabled = table.IsAttachmentEnabled();
                        });
                    }

                    if (!OutputDatasetParameter.IsEmpty2)
                    {
                        var outputDataset = await OutputDatasetParameter.LoadDatastoreAsync();
                        var datastore = EnvelopeExtractor.Unwrap<Datastore>(outputDataset);
                        if (datastore is FileSystemDatastore)
                        {
                            enabled = false;
                        }
                    }
                }
            }
            catch
            {
            }

            CopyAttachmentsParameter.Enabled = enabled;
            if (!enabled)
            {
                CopyAttachmentsParameter.Value = false;
            }
        }

        /// <summary>
        /// Only the input is read from the passed collection; every other value comes from this
        /// tool's own parameter properties.
        /// </summary>
        public override async Task Execute(IParameterCollection parameters, ICancelTracker trackCancel = null, OptionSet options = null, IToolMessages messages = null)
        {
            var inputDataset = (SourceItemList)parameters[ParameterNames.InputDataset];
            var inputSource = inputDataset.FirstEntry;
            // The selection is used when the options or the input parameter ask for it, but only
            // if the input currently has a selection; otherwise all rows are processed.
            var useInputSelection = options?.Enabled == true || inputDataset.UseSelection;
            if (useInputSelection)
            {
                useInputSelection = await inputDataset.HasSelection.GetValueAsync();
            }

            // Statistics about the input and output datastores and the input row count are
            // gathered on the queued thread, with the row count following the selection choice
            // above.
            await QueuedTask.Run(() =>
            {
                ParameterStatistics.SetInputDatastoreType(InputDatasetParameter, Name);
                ParameterStatistics.SetInputRowsCount(InputDatasetParameter, Name, useInputSelection);
                ParameterStatistics.SetOutputDatastoreType(OutputDatasetParameter, Name);
            });

            // Only FieldDescriptorEx entries of the schema are passed on; fields of other
            // descriptor types are dropped from the output.
            var fields = SchemaParameter.Fields.OfType<FieldDescriptorEx>().ToArray();
            StatisticsManager.SetValue(Name, StatisticsPropertyType.FieldsCount, fields?.Length ?? 0);
            // The first geometry field, if any, supplies the spatial reference below and the
            // unknown-reference check at the end.
            var shapeField = fields.FirstOrDefault(f => f.Type == FieldType.Geometry);

            var alias = OutputDatasetAliasParameter.Value;
            var config = OutputDatasetConfigKeywordParameter.Value;
            var spatialReference = OutputDatasetSpatialReferenceParameter.SpatialReference?.GetOrigin();
            var domains = CopyDomainsParameter.Value;
            var subtypes = CopySubtypesParameter.Value;
            var attachments = CopyAttachmentsParameter.Value;
            try
            {
                StatisticsManager.SetValue(Name, StatisticsPropertyType.NumberOfFields, fields.Length);
                // No parameter spatial reference counts as Input; an edited one as Redefined; an
                // unedited one, such as a value set from a feature dataset by
                // UpdateCoordinateSystem, as FeatureDataset.
                var srSource = spatialReference == null
                    ? SpatialReferenceSource.Input
                    : OutputDatasetSpatialReferenceParameter.IsChanged ? SpatialReferenceSource.Redefined : SpatialReferenceSource.FeatureDataset;
                StatisticsManager.SetValue(Name, StatisticsPropertyType.OutputSpatialReferenceSource, srSource);
                StatisticsManager.SetValue(Name, StatisticsPropertyType.CopyDomains, domains);
                StatisticsManager.SetValue(Name, StatisticsPropertyType.CopySubtypes, subtypes);
                StatisticsManager.SetValue(Name, StatisticsPropertyType.CopyAttachments, attachments);
            }
            catch { }

            var modifyOptions = new ModifyTableOptions
            {
                Table = inputSource.ToSource(),
                UseInputSelection = useInputSelection,
                Workspace = OutputDatasetParameter.WorkspaceName,
                NameSuffix = OutputDatasetParameter.DatasetName,
                OutputFolder = OutputDatasetParameter.DatasetFolder,
                Fields = fields,
                Alias = alias,
                ConfigKeyword = config,
                SpatialReference = shapeField?.GeometryDef?.SpatialReference?.GetOrigin() ?? spatialReference,
                CopyDomains = domains,
                CopySubtypes = subtypes,
                CopyAttachments = attachments
            };

            // DatasetBuilder does the actual creation and copying, and receives the cancel tracker
            // and message sink.
            await new DatasetBuilder(modifyOptions).ModifyTableAsync(trackCancel, messages);

            // The warning is added after the dataset is written, so an unknown spatial reference
            // does not stop the output being produced.
            if (IsUnknownSpatialReference(OutputDatasetSpatialReferenceParameter, shapeField))
            {
                messages.AddWarning(Strings.WarningUnknownSpatialReference);
            }
        }

        /// <summary>
        /// Only the spatial reference parameter is validated here; for it, incompatible input and
        /// output sources add a high-severity error, and every other parameter returns the log
        /// unchanged.
        /// </summary>
        protected override async Task<IMessageLog> ValidateParameterInternal(IMessageLog result, IParameter param)
        {
            var address = param.Name;
            if (address == ParameterNames.OutputDatasetSpatialReference)
            {
                var isValid = await LayerSourceHelpers.AreSourcesCompatibleAsync(InputDatasetParameter, OutputDatasetParameter);
                if (!isValid)
                {
                    result.AddError(Strings.WarningSubtypesNotSupported, ErrorSeverity.High);
                }
            }

            return result;
        }

        /// <summary>
        /// A set spatial reference parameter decides the result by itself; otherwise the shape
        /// field's geometry spatial reference decides, and with no shape field or no spatial
        /// reference the result is false.
        /// </summary>
        public static bool IsUnknownSpatialReference(SpatialReferenceParameter spatialReferenceParameter, FieldDescriptorEx shapeField)
        {
            if (!spatialReferenceParameter.IsEmpty2)
            {
                return spatialReferenceParameter.SpatialReference.IsUnknown;
            }

            if (shapeField == null) { return false; }
            var geometryDescriptor = shapeField.GeometryDef;
            return geometryDescriptor?.SpatialReference?.IsUnknown == true;
        }
    }
}
