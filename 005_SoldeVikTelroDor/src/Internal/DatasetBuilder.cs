/*
 * Builds a new output table or feature class from the configured options and fills it with rows
 * from the source. ModifyTableAsync runs the steps in order: it resolves the spatial reference and
 * target datastore, deletes any dataset of the same name, creates the dataset, optionally creates
 * domains, adds fields, and optionally removes default fields, copies subtypes and finalizes the
 * output. It then copies rows inside one edit operation and adds the result to the map. Created
 * domain names are cached in _guidList by source domain name, so each is created once per builder.
 * Most steps run geoprocessing tools, pass each result to CheckResult, and take status text and an
 * optional token from the cancel tracker.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using ArcGIS.Core.Data;
using ArcGIS.Core.Geometry;
using ArcGIS.Desktop.Core;
using ArcGIS.Desktop.Core.Geoprocessing;
using ArcGIS.Desktop.Editing;
using ArcGIS.Desktop.Framework.Threading.Tasks;
using SoldeVik.TelroDor.Core;
using SoldeVik.TelroDor.Properties;
using SoldeVik.TelroDor.Tools.ModifyTable;

namespace SoldeVik.TelroDor.Internal
{
    internal sealed class DatasetBuilder
    {
        private readonly ModifyTableOptions _options;
        /// <summary>
        /// Maps a source domain name to the domain name created in the output workspace.
        /// GetDomainNameAsync fills it and nothing clears it, so a builder that is used again
        /// reuses the names it created earlier.
        /// </summary>
        private readonly Dictionary<string, string> _guidList = new Dictionary<string, string>();

        public DatasetBuilder(ModifyTableOptions options)
        {
            if (options == null) throw new ArgumentNullException(nameof(options));
            _options = options;
        }

        /// <summary>
        /// Each step depends on earlier ones. AddFields needs the dataset returned by
        /// CreateDataset. CopyDomainsAsync must run before AddFields because it writes DomainName
        /// onto the descriptors that AddFields passes to AddField. CopySubtypes needs the subtype
        /// field to exist already. With a null cancelTracker, no status messages are set and every
        /// token is null.
        /// </summary>
        public async Task ModifyTableAsync(ICancelTracker cancelTracker, IToolMessages msgs = null)
        {
            DataSource source = _options.Table;
            SpatialReference spatialReference = _options.SpatialReference;
            // Only a FeatureSource can supply a spatial reference here; a plain table source with
            // none in the options leaves it null until the feature dataset check below.
            if (spatialReference == null && source is FeatureSource featureSource)
            {
                // Core data calls are made on the QueuedTask thread, as ArcGIS Pro requires.
                spatialReference = await QueuedTask.Run(() => featureSource.GetSpatialReference());
            }

            string workspace = _options.Workspace;
            string folder = _options.OutputFolder;
            string outputName = _options.NameSuffix;
            string configKeyword = _options.ConfigKeyword;
            string alias = _options.Alias;
            string path = System.IO.Path.Combine(folder, outputName);
            Datastore dataStore = null;
            string tableName = null;

            await QueuedTask.Run(() =>
            {
                FeatureDatasetDefinition dataSetDef = null;
                // Splits the output path into its datastore, an optional feature dataset and the
                // table name. When the path lies inside a feature dataset, that dataset's spatial
                // reference replaces the one from the options or the source.
                DatasetUtilities.TryGetDatasetSource(path, out dataStore, out dataSetDef, out tableName);
                if (dataSetDef != null) spatialReference = dataSetDef.GetSpatialReference();
            });

            FieldDescriptorEx[] fields = _options.Fields;
            // The first geometry descriptor decides whether a feature class or a table is created;
            // any later geometry descriptors are ignored here.
            FieldDescriptorEx geometryField = fields.FirstOrDefault(a => a.Type == Objects.Data.FieldType.Geometry);
            bool hasGeometry = geometryField != null;

            // The schema describes what the target datastore supports. It is used below for the
            // extension step, IsGeodatabase in AddFields, and the field properties allowed per
            // type.
            TableSchema schema = await TableSchema.LoadAsync(dataStore);
            // This flag comes from schema.IsVersioned and controls both the name-extension step
            // and the call to RemoveDefaultFieldsAsync.
            bool isShapefile = schema.IsVersioned;
            if (isShapefile)
            {
                string extension = hasGeometry ? "" : "";
                tableName = string.Concat(tableName, extension);
            }

            // An existing dataset with the output name is deleted first, so the create step starts
            // with no dataset of that name.
            if (await QueuedTask.Run(() => DatasetUtilities.DatasetExists(workspace, tableName)))
            {
                await DeleteDataset(path, hasGeometry, cancelTracker);
            }

            // path is replaced with the output path the creator reports, and every later
            // geoprocessing step uses that value.
            path = await QueuedTask.Run(() => CreateDataset(folder, tableName, alias, configKeyword, spatialReference,
                geometryField?.GeometryDef, cancelTracker));

            if (_options.CopyDomains)
                await CopyDomainsAsync(source, dataStore, workspace, fields, cancelTracker);

            await AddFields(path, fields, schema, cancelTracker);

            if (isShapefile)
                await RemoveDefaultFieldsAsync(path, fields, hasGeometry, isShapefile, cancelTracker);

            if (_options.CopySubtypes)
                await CopySubtypes(source, path, dataStore, workspace, fields, cancelTracker);

            if (_options.FinalizeOutput)
                await FinalizeOutputAsync(path, cancelTracker);

            // The edit state is recorded before rows are copied. Edits are saved afterwards only
            // if the project had no unsaved edits before, so edits the user already had pending
            // are never saved as a side effect.
            bool hadEdits = Project.Current.HasEdits;
            await CopyRowsAsync(dataStore, tableName, fields, cancelTracker, msgs);
            await AddToMapAsync(path, hasGeometry);

            if (!hadEdits && Project.Current.HasEdits)
            {
                await Project.Current.SaveEditsAsync();
            }
        }

        /// <summary>
        /// Deletes the dataset at path. If the delete fails with a warning carrying error code 110,
        /// and the workspace is an existing folder rather than a datastore path, it retries once
        /// with an adjusted extension.
        /// </summary>
        private async Task DeleteDataset(string path, bool hasGeometry, ICancelTracker cancelTracker)
        {
            if (cancelTracker != null) cancelTracker.Message = Resources.DeletingDatasetStatus;
            CancellationToken? token = (cancelTracker as ICancellationSource)?.Token;

            IGPResult result = await GeoprocessingHelpers.DeleteAsync(path, token);
            GeoprocessingHelpers.CheckResult(result, GeoprocessingHelpers.ToolNames.DissolveTool);
            // Each of these guards ends the method without a retry: success, a failure without
            // that warning, a datastore workspace, or a missing folder.
            if (!result.IsFailed) return;
            if (!result.Messages.Any(a => a.Type == GPMessageType.Warning && a.ErrorCode == 110)) return;
            if (await DatasetUtilities.IsDatastorePathAsync(_options.Workspace)) return;
            if (!System.IO.Directory.Exists(_options.Workspace)) return;

            string extension = hasGeometry ? "" : "";
            // A path with no extension gets the expected one appended. A path with a different
            // extension gets the expected one added after it. A path whose extension already
            // matches is retried unchanged.
            string currentExtension = System.IO.Path.GetExtension(path);
            if (string.IsNullOrEmpty(currentExtension))
            {
                path = string.Concat(path, extension);
            }
            else if (!string.Equals(currentExtension, extension))
            {
                string separator = path[path.Length - 1] == '.' ? string.Empty : "";
                path = string.Concat(path, separator, extension);
            }

            // The second attempt is checked like the first, and there is no further retry.
            result = await GeoprocessingHelpers.DeleteAsync(path, token);
            GeoprocessingHelpers.CheckResult(result, GeoprocessingHelpers.ToolNames.DissolveTool);
        }

        /// <summary>
        /// A geometry descriptor yields a feature class with its geometry type and Z and M flags;
        /// without one, a plain table is created. configKeyword is passed as the template name, and
        /// the creator's OutputPath is returned in both cases.
        /// </summary>
        private static async Task<string> CreateDataset(string folder, string tableName, string alias, string configKeyword, SpatialReference spatialReference, GeometryDescriptor geometryDescriptor, ICancelTracker cancelTracker)
        {
            if (cancelTracker != null) cancelTracker.Message = Resources.CreatingDatasetStatus;

            if (geometryDescriptor != null)
            {
                var geometryType = geometryDescriptor.GeometryType.ToCoreGeometryType();
                bool hasZ = geometryDescriptor.HasZ;
                bool hasM = geometryDescriptor.HasM;
                DatasetCreator.DatasetResult created = await DatasetCreator.CreateFeatureClassAsync(folder, tableName, geometryType,
                    spatialReference, null, createZ: hasZ, createM: hasM, aliasName: alias, templateName: configKeyword, cancelable: cancelTracker);
                return created.OutputPath;
            }

            DatasetCreator.DatasetResult result = await DatasetCreator.CreateTableAsync(folder, tableName, null, aliasName: alias, templateName: configKeyword, cancelable: cancelTracker);
            return result.OutputPath;
        }

        /// <summary>
        /// Runs only when the datastore is a Geodatabase. For each descriptor copied from a source
        /// field, other than OID, GlobalID and Geometry, it creates or reuses a domain matching the
        /// source field's domain and stores that domain's name on the descriptor.
        /// </summary>
        private Task CopyDomainsAsync(DataSource source, Datastore dataStore, string workspace, FieldDescriptorEx[] fieldDescriptors, ICancelTracker cancelTracker)
        {
            return QueuedTask.Run(async () =>
            {
                if (dataStore is not Geodatabase geodatabase) return;
                var sanitizer = new FieldNameSanitizer(geodatabase);

                foreach (FieldDescriptorEx fieldDescriptor in fieldDescriptors)
                {
                    var fieldType = fieldDescriptor.Type;
                    if (fieldDescriptor.ValueSource != FieldValueSourceType.Field) continue;
                    if (fieldType == Objects.Data.FieldType.OID) continue;
                    if (fieldType == Objects.Data.FieldType.GlobalID) continue;
                    if (fieldType == Objects.Data.FieldType.Geometry) continue;

                    string sourceName = fieldDescriptor.SourceFieldName;
                    IFieldDefinition sourceField = source.GetField(sourceName);
                    // A source field that cannot be found is skipped, and the descriptor keeps
                    // whatever DomainName it already had.
                    if (sourceField == null) continue;

                    FieldDomain domain = sourceField.DomainDefinition;
                    // The domain is skipped unless its field type equals the descriptor's type.
                    // For example, a Text descriptor built from an Integer field with a coded
                    // domain gets no domain.
                    if (domain == null || fieldType != domain.FieldType) continue;

                    fieldDescriptor.DomainName = await GetDomainNameAsync(domain, workspace, sanitizer, cancelTracker);
                }
            });
        }

        /// <summary>
        /// Adds each descriptor's field to the new dataset. It then migrates high-precision dates
        /// and assigns default values where the datastore supports them.
        /// </summary>
        private async Task AddFields(string path, FieldDescriptorEx[] fieldDescriptors, TableSchema schema, ICancelTracker cancelTracker)
        {
            CancellationToken? token = (cancelTracker as ICancellationSource)?.Token;

            foreach (FieldDescriptorEx fieldDescriptor in fieldDescriptors)
            {
                var fieldType = fieldDescriptor.Type;
                IGPResult result;

                // OID and Geometry fields already exist once the dataset is created, so they are
                // not added. In a geodatabase only their alias is altered, and outside one they
                // are skipped.
                if (fieldType == Objects.Data.FieldType.OID || fieldType == Objects.Data.FieldType.Geometry)
                {
                    if (!schema.IsGeodatabase) continue;
                    // A high-precision OID is migrated to 64 bit before its alias is altered.
                    if (fieldType == Objects.Data.FieldType.OID && fieldDescriptor.IsHighPrecision)
                    {
                        await GeoprocessingHelpers.ExecuteAsync(GeoprocessingHelpers.MigrateObjectIdTo64Bit(path), token, GPExecuteToolFlags.None);
                    }
                    result = await GeoprocessingHelpers.AlterFieldAsync(path, fieldDescriptor.Name, null, fieldDescriptor.Alias,
                        null, 0L, fieldType != Objects.Data.FieldType.OID, false, token, GPExecuteToolFlags.None);
                    GeoprocessingHelpers.CheckResult(result, GeoprocessingHelpers.ToolNames.SortRowsTool);
                    continue;
                }

                string fieldName = fieldDescriptor.Name;
                // The domain name is passed only when CopyDomains is set. Otherwise, any
                // DomainName left on a descriptor is ignored.
                result = await GeoprocessingHelpers.AddField((object)path, fieldName, Objects.Data.FieldTypeProxy.GetOrigin(fieldType),
                    fieldDescriptor.Precision, fieldDescriptor.Scale, fieldDescriptor.Length, fieldDescriptor.Alias,
                    fieldDescriptor.IsNullable, fieldDescriptor.IsRequired,
                    _options.CopyDomains ? fieldDescriptor.DomainName : null, token);
                GeoprocessingHelpers.CheckResult(result, GeoprocessingHelpers.ToolNames.AddField);

                // The date migration runs after the field is added, and only in a geodatabase.
                if (fieldType == Objects.Data.FieldType.Date && fieldDescriptor.IsHighPrecision && schema.IsGeodatabase)
                {
                    await GeoprocessingHelpers.ExecuteAsync(GeoprocessingHelpers.MigrateDateFieldToHighPrecision(path, fieldName), null, GPExecuteToolFlags.None);
                }

                // A default value is assigned only when the schema allows DefaultValue for this
                // field type and the descriptor has a non-null default.
                if (!schema.GetFieldPropertyTypes(fieldType).Contains(FieldPropertyType.DefaultValue)) continue;

                object defaultValue = fieldDescriptor.DefaultValue;
                if (defaultValue == null) continue;

                result = await GeoprocessingHelpers.AssignDefaultToFieldAsync(path, fieldName, defaultValue, null, false, token, GPExecuteToolFlags.None);
                GeoprocessingHelpers.CheckResult(result, GeoprocessingHelpers.ToolNames.SummaryTool);
            }
        }

        /// <summary>
        /// Each branch deletes one named default field unless a descriptor already uses that name,
        /// compared without regard to case. In that case the field is kept and nothing is deleted.
        /// </summary>
        private static async Task RemoveDefaultFieldsAsync(string path, FieldDescriptorEx[] fieldDescriptors, bool hasGeometry, bool isShapefile, ICancelTracker cancelTracker)
        {
            CancellationToken? token = (cancelTracker as ICancellationSource)?.Token;

            if (hasGeometry)
            {
                if (fieldDescriptors.Any(a => string.Compare(a.Name, "", StringComparison.InvariantCultureIgnoreCase) == 0)) return;
                await GeoprocessingHelpers.ExecuteAsync(GeoprocessingHelpers.DeleteField(path, new[] { "" }), token, GPExecuteToolFlags.None);
            }
            else
            {
                if (fieldDescriptors.Any(a => string.Compare(a.Name, "", StringComparison.InvariantCultureIgnoreCase) == 0)) return;
                await GeoprocessingHelpers.ExecuteAsync(GeoprocessingHelpers.DeleteField(path, new[] { "" }), token, GPExecuteToolFlags.None);
            }
        }

        /// <summary>
        /// Copies the source table's subtypes, with their per-subtype domains and default values,
        /// onto the output. It runs only for a Geodatabase and only when the source has at least
        /// one subtype.
        /// </summary>
        private Task CopySubtypes(DataSource source, string path, Datastore dataStore, string workspace, FieldDescriptorEx[] fieldDescriptors, ICancelTracker cancelTracker)
        {
            return QueuedTask.Run(async () =>
            {
                if (dataStore is not Geodatabase geodatabase) return;
                CancellationToken? token = (cancelTracker as ICancellationSource)?.Token;

                using (TableDefinition definition = source.GetTable().GetDefinition())
                {
                    IReadOnlyList<Subtype> subtypes = definition.GetSubtypes();
                    if (subtypes == null || subtypes.Count == 0) return;

                    string subtypeField = definition.GetSubtypeField();
                    IFieldDefinition sourceSubtypeField = source.GetField(subtypeField);
                    // Each descriptor is matched by the part of SourceFieldName before its first
                    // '.', compared case-sensitively with the subtype field name. For example,
                    // "Kind.x" and "Kind" both match "Kind".
                    FieldDescriptorEx subtypeDescriptor = fieldDescriptors
                        .Where(a => a.ValueSource == FieldValueSourceType.Field)
                        .FirstOrDefault(a => string.Equals(a.SourceFieldName.Split('.', StringSplitOptions.None)[0], subtypeField));
                    // When no descriptor matches, the left side is null, which never equals the
                    // source type, so no subtypes are copied. The same happens when the output
                    // field's type differs from the source type.
                    if (subtypeDescriptor?.Type != sourceSubtypeField.FieldType) return;

                    // The default code is read first but applied only after every subtype has been
                    // added.
                    int defaultSubtypeCode = definition.GetDefaultSubtypeCode();
                    IGPResult result = await GeoprocessingHelpers.SetSubtypeFieldAsync(path, subtypeField, false, token, GPExecuteToolFlags.None);
                    GeoprocessingHelpers.CheckResult(result, GeoprocessingHelpers.ToolNames.CopyFieldPairTool);

                    var sanitizer = new FieldNameSanitizer(geodatabase);
                    IReadOnlyList<Field> sourceFields = definition.GetFields();

                    foreach (Subtype subtype in subtypes)
                    {
                        int subtypeCode = subtype.GetCode();
                        string subtypeName = subtype.GetName();
                        result = await GeoprocessingHelpers.AddSubtypeAsync(path, subtypeCode, subtypeName, token, GPExecuteToolFlags.None);
                        GeoprocessingHelpers.CheckResult(result, GeoprocessingHelpers.ToolNames.AddFieldWithLengthTool);

                        foreach (FieldDescriptorEx fieldDescriptor in fieldDescriptors)
                        {
                            var fieldType = fieldDescriptor.Type;
                            // These are the same exclusions as in CopyDomainsAsync. The subtype
                            // field itself is also skipped, since it carries the subtype code.
                            if (fieldDescriptor.ValueSource != FieldValueSourceType.Field ||
                                fieldType == Objects.Data.FieldType.OID ||
                                fieldType == Objects.Data.FieldType.GlobalID ||
                                fieldType == Objects.Data.FieldType.Geometry)
                                continue;

                            string sourceName = fieldDescriptor.SourceFieldName;
                            if (string.Equals(sourceName, subtypeField)) continue;

                            Field field = sourceFields[definition.FindField(sourceName)];
                            // Domains are looked up per subtype, and one is assigned only when its
                            // converted field type equals the descriptor's type.
                            Domain domain = field.GetDomain(subtype);
                            if (domain != null && fieldType == FieldTypeConverter.drsi(domain.GetFieldType()))
                            {
                                string domainName = await GetDomainNameAsync(domain.ToDomainDescription(), workspace, sanitizer, cancelTracker);
                                result = await GeoprocessingHelpers.AssignDomainToFieldAsync(path, field.Name, domainName,
                                    new[] { subtypeCode + "" + subtypeName }.ToList(), token, GPExecuteToolFlags.None);
                                GeoprocessingHelpers.CheckResult(result, GeoprocessingHelpers.ToolNames.SetRangeTool);
                            }

                            // A subtype's default value is assigned whether or not that field has
                            // a domain.
                            object defaultValue = field.GetDefaultValue(subtype);
                            if (defaultValue == null) continue;

                            result = await GeoprocessingHelpers.AssignDefaultToFieldAsync(path, field.Name, defaultValue,
                                new[] { subtypeCode + "" + subtypeName }.ToList(), false, token, GPExecuteToolFlags.None);
                            GeoprocessingHelpers.CheckResult(result, GeoprocessingHelpers.ToolNames.SummaryTool);
                        }
                    }

                    result = await GeoprocessingHelpers.SetDefaultSubtypeAsync(path, defaultSubtypeCode, token, GPExecuteToolFlags.None);
                    GeoprocessingHelpers.CheckResult(result, GeoprocessingHelpers.ToolNames.AddCountFieldTool);
                }
            });
        }

        /// <summary>
        /// Runs a single finalize tool on the output and checks its result.
        /// </summary>
        private static async Task FinalizeOutputAsync(string path, ICancelTracker cancelTracker)
        {
            CancellationToken? token = (cancelTracker as ICancellationSource)?.Token;
            IGPResult result = await GeoprocessingHelpers.FinalizeAsync(path, token);
            GeoprocessingHelpers.CheckResult(result, GeoprocessingHelpers.ToolNames.ToolParameterKey14);
        }

        /// <summary>
        /// Reopens the created dataset by table name in the datastore, as a FeatureClass when a
        /// geometry descriptor exists. If it cannot be opened, table stays null and
        /// BuildFieldBindings returns an empty array.
        /// </summary>
        private Task CopyRowsAsync(Datastore dataStore, string tableName, FieldDescriptorEx[] fieldDescriptors, ICancelTracker cancelTracker, IToolMessages msgs = null)
        {
            return QueuedTask.Run(async () =>
            {
                Table table = null;
                FieldDescriptorEx geometryField = fieldDescriptors.FirstOrDefault(a => a.Type == Objects.Data.FieldType.Geometry);
                if (geometryField != null)
                {
                    if (DatasetUtilities.TryOpenDataset<FeatureClass>(dataStore, tableName, out FeatureClass featureClass))
                        table = featureClass;
                }
                else if (DatasetUtilities.TryOpenDataset<Table>(dataStore, tableName, out Table outputTable))
                {
                    table = outputTable;
                }

                FieldCapitalizationSettings[] bindings = BuildFieldBindings(_options.Table, table, fieldDescriptors);

                // One short edit operation that changes no selection wraps the whole copy, so the
                // copy forms a single operation in the edit history.
                var editOperation = new EditOperation();
                editOperation.Name = "";
                editOperation.SelectModifiedFeatures = false;
                editOperation.EditOperationType = EditOperationType.Short;
                editOperation.ProgressMessage = null;
                editOperation.CancelMessage = null;
                editOperation.SelectNewFeatures = false;
                editOperation.Callback(context =>
                {
                    // The table is invalidated before and after the copy so cached rows for the
                    // table are refreshed.
                    context.Invalidate(table);
                    var copy = new FieldCopyOperation(_options.Table, _options.UseInputSelection);
                    copy.Target = table;
                    copy.Buffer = bindings;
                    copy.CopyAttachments = _options.CopyAttachments;
                    var geometryDescriptor = geometryField?.GeometryDef;
                    if (geometryDescriptor != null)
                    {
                        copy.HasM = geometryDescriptor.HasM;
                        copy.HasZ = geometryDescriptor.HasZ;
                    }
                    // Rows are read from the source in the options, restricted to its selection
                    // when UseInputSelection is set, and written through the bindings into the
                    // target.
                    copy.Execute(cancelTracker, null);
                    context.Invalidate(table);

                    string message = copy.Message;
                    if (!string.IsNullOrEmpty(message))
                    {
                        // Any summary message from the copy goes to msgs when one was given.
                        msgs?.AddMessage(message);
                    }
                }, table);

                await editOperation.ExecuteAsync().EnsureSucceeded(true);
            });
        }

        /// <summary>
        /// Returns one binding per output field, in the output's field order, so binding i belongs
        /// to output field i. Null arguments yield an empty array.
        /// </summary>
        public static FieldCapitalizationSettings[] BuildFieldBindings(DataSource source, Table outputTable, FieldDescriptorEx[] fieldDescriptors)
        {
            if (source is null || outputTable is null || fieldDescriptors is null) return Array.Empty<FieldCapitalizationSettings>();
            List<FieldCapitalizationSettings> bindings = new();

            using (IEnumerator<Field> enumerator = outputTable.GetDefinition().GetFields().GetEnumerator())
            {
                while (enumerator.MoveNext())
                {
                    Field field = enumerator.Current;
                    var binding = new FieldCapitalizationSettings();
                    bindings.Add(binding);
                    // Non-editable fields keep a default binding, but one is still added so
                    // positions stay aligned.
                    if (!field.IsEditable) continue;

                    // Descriptors are matched to output fields by exact, case-sensitive name. An
                    // output field with no match keeps a default binding.
                    var fieldDescriptor = fieldDescriptors.FirstOrDefault(a => string.Equals(a.Name, field.Name));
                    if (fieldDescriptor != null)
                    {
                        // Only a descriptor whose values come from a field gets a source column
                        // index, found through source.FindField. The other values are copied
                        // whatever the value source is.
                        if (fieldDescriptor.ValueSource == FieldValueSourceType.Field)
                            binding.ColumnIndex = source.FindField(fieldDescriptor.SourceFieldName);
                        binding.ConvertedValue = fieldDescriptor.ErrorValue;
                        binding.OriginalValue = fieldDescriptor.DefaultValue;
                        binding.Capitalization = fieldDescriptor.Capitalization;
                    }
                }
            }
            return bindings.ToArray();
        }

        /// <summary>
        /// A dataset without geometry is added as a standalone table, and one with geometry is
        /// added as a layer.
        /// </summary>
        private static Task AddToMapAsync(string path, bool hasGeometry)
        {
            if (!hasGeometry)
            {
                return LayerSourceHelpers.AddStandaloneTableAsync(path);
            }
            return MapHelpers.AddLayerAsync(path, null);
        }

        /// <summary>
        /// The cache key is the source domain name. Two source domains with the same name therefore
        /// share the first output domain created for that name.
        /// </summary>
        private async Task<string> GetDomainNameAsync(FieldDomain domain, string workspace, FieldNameSanitizer sanitizer, ICancelTracker cancelTracker)
        {
            string key = domain.Name;
            if (!_guidList.ContainsKey(key))
            {
                CancellationToken? token = (cancelTracker as ICancellationSource)?.Token;
                string domainName = await CreateDomainAsync(domain, workspace, sanitizer, token);
                _guidList.Add(key, domainName);
            }
            return _guidList[key];
        }

        /// <summary>
        /// Creates the domain under a name sanitized for the geodatabase. A FeatureLayer2 domain
        /// becomes a Range domain with its minimum and maximum set. Any other domain becomes a
        /// CodedValue domain, which gets values only when it is a CodedValueDomain3, added one call
        /// per value.
        /// </summary>
        private static async Task<string> CreateDomainAsync(FieldDomain domain, string workspace, FieldNameSanitizer sanitizer, CancellationToken? token = null)
        {
            string domainName = sanitizer.SanitizeFieldName(domain.Name);
            string description = domain.Description;
            var fieldType = domain.FieldType;
            Enums.DomainType domainType = domain is FeatureLayer2 ? Enums.DomainType.Range : Enums.DomainType.CodedValue;

            IGPResult result = await GeoprocessingHelpers.CreateFieldDomainAsync(workspace, domainName, description,
                Objects.Data.FieldTypeProxy.GetOrigin(fieldType), domainType, token, GPExecuteToolFlags.None);
            GeoprocessingHelpers.CheckResult(result, GeoprocessingHelpers.ToolNames.ListDomainsTool);

            if (domain is FeatureLayer2 rangeDomain)
            {
                result = await GeoprocessingHelpers.SetValueForRangeDomainAsync(workspace, domainName,
                    Convert.ToString(rangeDomain.MinValue), Convert.ToString(rangeDomain.MaxValue), token, GPExecuteToolFlags.None);
                GeoprocessingHelpers.CheckResult(result, GeoprocessingHelpers.ToolNames.DeleteFieldTool);
            }
            else if (domain is CodedValueDomain3 codedValueDomain)
            {
                foreach (KeyValuePair<object, string> codedValue in codedValueDomain.CodedValues)
                {
                    result = await GeoprocessingHelpers.AddCodedValueToDomainAsync(workspace, domainName,
                        Convert.ToString(codedValue.Key), codedValue.Value, token, GPExecuteToolFlags.None);
                    GeoprocessingHelpers.CheckResult(result, GeoprocessingHelpers.ToolNames.CalculateFieldTool);
                }
            }

            // The name is reserved so later sanitizing in this geodatabase does not produce the
            // same name again.
            sanitizer.ReserveName(domainName);
            return domainName;
        }
    }
}
