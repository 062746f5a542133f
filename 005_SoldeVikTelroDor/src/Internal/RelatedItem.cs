/*
 * Represents one row, by object id, of a table in ArcGIS Pro and serves its attributes, related
 * records and attachments to callers through async methods. Most public async methods hand their
 * work to QueuedTask.Run and call a private synchronous counterpart, because the Pro SDK calls
 * they make must run on the main CIM thread. Related records come from three sources, in order:
 * relates on map layers and tables, relates on this row's own table, and geodatabase relationship
 * classes. Key fields met along the way are hidden from the attribute list, either directly on
 * cached wrappers or through IgnoredNames. Attribute edits go through the shared Inspector, which
 * ReadAttributes loads lazily before any commit or reset has something to act on.
 */
namespace SoldeVik.TelroDor.Internal
{
    internal class RelatedItem : SoldeVik.TelroDor.Internal.IFeatureRecord
    {
        #region Protected variables

        /// <summary>
        /// Created empty by InitializeInspector and loaded only by LoadInspector; stays null for
        /// items built from a TableItem, which CommitAsync does not guard against.
        /// </summary>
        protected ArcGIS.Desktop.Editing.Attributes.Inspector Inspector;
        private ArcGIS.Desktop.Mapping.MapMember source;
        private ArcGIS.Desktop.Mapping.StandaloneTable sourceTable;
        private ArcGIS.Desktop.Mapping.IDisplayTable displayTable;
        protected SoldeVik.TelroDor.Internal.ITableItem Context;
        private long objectId;
        /// <summary>
        /// Cache filled by ReadAttributes; while it is null, IgnoreAttribute records names in
        /// IgnoredNames instead of hiding wrappers directly.
        /// </summary>
        private SoldeVik.TelroDor.Internal.IFieldInfo[] attributes;
        /// <summary>
        /// Starts with the list returned by Slot305.cpfm(); GetRelatedRecords clears it, including
        /// these initial entries, before collecting key names.
        /// </summary>
        protected System.Collections.Generic.List<string> IgnoredNames = SoldeVik.TelroDor.Internal.Slot305.cpfm();

        /// <summary>
        /// Leaves Context, the inspector and every source reference unset, so a subclass must
        /// assign them itself before the guarded methods do anything.
        /// </summary>
        protected RelatedItem()
        {
        }

        /// <summary>
        /// Fully wired form: sets the context and id, creates the inspector, resolves Source4 and
        /// DisplayTable from the item's map member, and records the standalone table used by
        /// GetRelatedRecords.
        /// </summary>
        internal RelatedItem(SoldeVik.TelroDor.Internal.StandaloneTableItem2 item, long id)
        {
            Context = item;
            this.ObjectId = id;
            this.InitializeInspector(item);
            this.SourceTable = item.StandaloneTable;
        }

        /// <summary>
        /// Minimal form used for related rows opened straight from a geodatabase: Inspector,
        /// Source4, DisplayTable and SourceTable stay null, so ReadAttributes, GetRelatedRecords
        /// and GetDisplayName return null, SaveAsync does nothing and IsEditable is false.
        /// </summary>
        internal RelatedItem(SoldeVik.TelroDor.Internal.TableItem item, long id)
        {
            Context = item;
            this.ObjectId = id;
        }

        #endregion Protected variables

        internal ArcGIS.Desktop.Mapping.MapMember Source4
        {
            get { return source; }
            private set { source = value; }
        }

        /// <summary>
        /// The inspector is not loaded here; LoadInspector does that on first attribute read.
        /// DisplayTable comes from an "as" cast, so it is null when the map member is not an
        /// IDisplayTable, and every DisplayTable-guarded method then falls back to null or false.
        /// </summary>
        protected void InitializeInspector(SoldeVik.TelroDor.Internal.MapMemberItem2 item)
        {
            Inspector = new ArcGIS.Desktop.Editing.Attributes.Inspector();
            this.Source4 = item.MapMember;
            this.DisplayTable = this.Source4 as ArcGIS.Desktop.Mapping.IDisplayTable;
        }

        private ArcGIS.Desktop.Mapping.StandaloneTable SourceTable
        {
            get { return sourceTable; }
            set { sourceTable = value; }
        }

        protected internal ArcGIS.Desktop.Mapping.IDisplayTable DisplayTable
        {
            get { return displayTable; }
            set { displayTable = value; }
        }

        /// <summary>
        /// The setter accepts only a StandaloneTableItem2: the direct cast throws for any other
        /// ITableItem, after Context has already been replaced. A valid item rebuilds the inspector
        /// and source table exactly as the matching constructor does.
        /// </summary>
        public virtual SoldeVik.TelroDor.Internal.ITableItem Source
        {
            get { return Context; }
            set
            {
                Context = value;

                var tableItem = (SoldeVik.TelroDor.Internal.StandaloneTableItem2)Context;
                this.InitializeInspector(tableItem);
                this.SourceTable = tableItem.StandaloneTable;
            }
        }

        public long ObjectId
        {
            get { return objectId; }
            protected set { objectId = value; }
        }

        /// <summary>
        /// Puts the object id between two strings read through StringResourceDecoder.Decrypt.
        /// </summary>
        public string Label => $"{SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 60871)}{this.ObjectId}{SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 59899)}";

        public System.Threading.Tasks.Task<string> GetDisplayNameAsync()
        {
            // GetDisplayName reads the display expression through DisplayTable, a call that must
            // run on the queued thread.
            return ArcGIS.Desktop.Framework.Threading.Tasks.QueuedTask.Run(() => GetDisplayName());
        }

        public virtual System.Threading.Tasks.Task<bool> GetIsSelectedAsync()
        {
            // Resolves to false when DisplayTable is null; otherwise it checks the current
            // selection on the queued thread.
            return ArcGIS.Desktop.Framework.Threading.Tasks.QueuedTask.Run(() => mapMemberSelectionContainsObject());
        }

        public virtual System.Threading.Tasks.Task<SoldeVik.TelroDor.Internal.IFeatureRecord[]> GetRelatedRecordsAsync()
        {
            // Resolves to null when there is no map member or no active map, instead of to an
            // empty array.
            return ArcGIS.Desktop.Framework.Threading.Tasks.QueuedTask.Run(() => GetRelatedRecords());
        }

        public System.Threading.Tasks.Task<SoldeVik.TelroDor.Internal.IFieldInfo[]> GetAttributes()
        {
            // Resolves to null when the inspector was never created or loading fails.
            return ArcGIS.Desktop.Framework.Threading.Tasks.QueuedTask.Run(() => ReadAttributes());
        }

        /// <summary>
        /// The match is case-insensitive against the full field name or its last dot-separated
        /// part, so "PARCEL_ID" hides a field named "dbo.Parcels.PARCEL_ID". Only the first
        /// matching cached field is hidden. When attributes are already cached, the name is applied
        /// to those wrappers and not added to IgnoredNames.
        /// </summary>
        private void IgnoreAttribute(string name)
        {
            if (attributes == null)
            {
                // No wrappers exist yet, so the name is stored through Slot307.cpfq for
                // createWrapper to apply on the next ReadAttributes.
                SoldeVik.TelroDor.Internal.Slot307.cpfq(IgnoredNames, name);
                return;
            }

            var attribute = System.Linq.Enumerable.FirstOrDefault(attributes, field =>
                string.Compare(name, field.Name, System.StringComparison.OrdinalIgnoreCase) == 0
                || string.Compare(name, System.Linq.Enumerable.Last(field.Name.Split('.', System.StringSplitOptions.None)), System.StringComparison.OrdinalIgnoreCase) == 0);

            if (attribute != null)
            {
                attribute.IsHidden = true;
            }
        }

        /// <summary>
        /// Plain table rows carry no geometry, so the base class returns a null array and
        /// HasGeometry reports false; subclasses with shapes override both.
        /// </summary>
        public virtual System.Threading.Tasks.Task<SoldeVik.TelroDor.Internal.IInfoItem[]> GetGeometryInfo() => System.Threading.Tasks.Task.FromResult<SoldeVik.TelroDor.Internal.IInfoItem[]>(null);

        public virtual bool HasGeometry()
        {
            return false;
        }

        public virtual System.Threading.Tasks.Task<bool> ValidateAsync()
        {
            // Resolves true only when the underlying table can be resolved and has attachments
            // enabled.
            return ArcGIS.Desktop.Framework.Threading.Tasks.QueuedTask.Run(() => Validate());
        }

        /// <summary>
        /// Does nothing without a display table. GetSaveParameter yields the table's local path
        /// only when attachments are not yet enabled. When SingletonHolder2215.cnwv reports true
        /// for that value, no tool runs; otherwise the ToolParameterKey14 geoprocessing tool runs
        /// with the path as its only parameter and CheckResult inspects the outcome.
        /// </summary>
        public virtual async System.Threading.Tasks.Task SaveAsync()
        {
            if (this.DisplayTable == null)
            {
                return;
            }

            var parameter = await ArcGIS.Desktop.Framework.Threading.Tasks.QueuedTask.Run(() => GetSaveParameter());

            if (SoldeVik.TelroDor.Internal.SingletonHolder2215.cnwv(parameter))
            {
                return;
            }

            var result = await SoldeVik.TelroDor.Internal.GeoprocessingHelpers.ExecuteToolAsync(SoldeVik.TelroDor.Internal.GeoprocessingHelpers.ToolNames.ToolParameterKey14, new[] { parameter }, null);

            SoldeVik.TelroDor.Internal.GeoprocessingHelpers.CheckResult(result, SoldeVik.TelroDor.Internal.GeoprocessingHelpers.ToolNames.ToolParameterKey14);
        }

        public virtual System.Threading.Tasks.Task SetVisibleFieldsAsync(string[] fields)
        {
            // More than one field selects one operation name and zero or one selects the other, so
            // a single-field change gets its own undo label.
            var operationName = fields.Length > 1
                ? SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 63321)
                : SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 62748);

            var edit = new ArcGIS.Desktop.Editing.EditOperation();
            edit.Name = operationName;

            // Every listed field of this row is set to null within one EditOperation, so a single
            // undo restores all of them.
            foreach (var field in fields)
            {
                edit.Modify(this.Source4, this.ObjectId, field, null);
            }

            return edit.ExecuteAsync();
        }

        public virtual System.Threading.Tasks.Task<bool> HasChangesAsync()
        {
            return ArcGIS.Desktop.Framework.Threading.Tasks.QueuedTask.Run(() => HasChanges());
        }

        public virtual System.Threading.Tasks.Task<SoldeVik.TelroDor.Internal.AttachmentContent[]> GetChoicesAsync()
        {
            return ArcGIS.Desktop.Framework.Threading.Tasks.QueuedTask.Run(() => GetChoices());
        }

        /// <summary>
        /// Only exceptions thrown before the operation is handed off, such as a failing file write,
        /// turn into a false result; errors raised inside ExecuteAsync reach the caller through the
        /// returned task.
        /// </summary>
        public virtual System.Threading.Tasks.Task<bool> TryAddChoiceAsync(SoldeVik.TelroDor.Internal.AttachmentContent choice)
        {
            try
            {
                const string sql = "INSERT INTO ATTACHETUS(LONESOME) VALUES(0)";
                // The file path comes from Slot153.cotu applied to SharedHolder331.dcyd() and the
                // choice's name; the content is written there so UpdateAttachment can read the
                // replacement data from disk.
                var path = SoldeVik.TelroDor.Internal.Slot153.cotu(SoldeVik.TelroDor.Internal.SharedHolder331.dcyd(), choice.Name);
                choice.SaveToFile(path);

                var edit = new ArcGIS.Desktop.Editing.EditOperation();
                edit.Name = sql;
                // Replaces the existing attachment whose id is choice.ObjectId on this row rather
                // than adding a new one.
                edit.UpdateAttachment(this.Source4, this.ObjectId, choice.ObjectId, path);

                return edit.ExecuteAsync();
            }
            catch
            {
                return System.Threading.Tasks.Task.FromResult(false);
            }
        }

        public virtual System.Threading.Tasks.Task SetChoicesAsync(SoldeVik.TelroDor.Internal.AttachmentContent[] choices)
        {
            // Without a map member no attachment can be addressed, so an already completed task is
            // returned and nothing is removed.
            if (this.Source4 == null)
            {
                return SoldeVik.TelroDor.Internal.Slot047.GetCompletedTask();
            }

            var operationName = choices.Length > 1
                ? "DELETE FROM ATTACHETUS WHERE ATTACHER_ID=<#values of selected attachments#>"
                : SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 59518);

            var edit = new ArcGIS.Desktop.Editing.EditOperation();
            edit.Name = operationName;

            // All removals share one EditOperation, so the whole batch is undone together; an
            // empty array runs an operation with no removals.
            foreach (var choice in choices)
            {
                edit.RemoveAttachment(this.Source4, this.ObjectId, choice.ObjectId);
            }

            return edit.ExecuteAsync();
        }

        protected void LoadInspector()
        {
            // The load happens only while the inspector holds no attributes, so repeated reads
            // reuse the loaded row and keep any pending, uncommitted edits in it.
            if (System.Linq.Enumerable.Count(Inspector) == 0)
            {
                Inspector.Load(this.Source4, this.ObjectId);
            }
        }

        /// <summary>
        /// False when there is no display table, as for rows built from a plain TableItem.
        /// </summary>
        public bool IsEditable => this.DisplayTable != null && this.DisplayTable.IsEditable;

        public bool IsDirty => Inspector != null && Inspector.IsDirty;

        public System.Threading.Tasks.Task<bool> CommitAsync()
        {
            // Requires a non-null Inspector, which only the StandaloneTableItem2 path or the
            // Source setter provide.
            var dirty = Inspector.IsDirty;

            // Nothing to write: resolves to false without creating an edit operation.
            if (!dirty || !Inspector.HasAttributes)
            {
                return System.Threading.Tasks.Task.FromResult(false);
            }

            var edit = new ArcGIS.Desktop.Editing.EditOperation();

            edit.Name = "PendingEdits";
            // Writes every pending inspector value as one operation under the name "PendingEdits".
            edit.Modify(Inspector);
            return edit.ExecuteAsync();
        }

        public void Reset()
        {
            var inspector = Inspector;

            if (inspector is null)
            {
                return;
            }

            // Discards pending inspector edits; rows that never created an inspector have nothing
            // to discard.
            inspector.Cancel();
        }

        /// <summary>
        /// Finds rows in a feature layer related to this row through map relates, in both
        /// directions, and returns an empty list when no relate matches. Only the first matching
        /// relate in each direction is used. A null result from GetSourceLayers, meaning a missing
        /// field or a failed query, adds nothing.
        /// </summary>
        protected System.Collections.Generic.IList<SoldeVik.TelroDor.Internal.IFeatureRecord> GetRelatedFeatureItems(ArcGIS.Desktop.Mapping.BasicFeatureLayer layer, ArcGIS.Core.CIM.CIMRelateInfoBase[] sourceRelationships, string dataconnection)
        {
            // Connection identity of the layer, used to find the relate on this row's own table
            // that points at the layer.
            var dataconnectionDestination = SoldeVik.TelroDor.Internal.SingletonHolder220.eils(SoldeVik.TelroDor.Internal.MapMemberConnectionResolver.dssk(layer));
            // The layer's definition is treated as a CIMBasicFeatureLayer; its relate list may be
            // null.
            var layerRelationships = ((ArcGIS.Core.CIM.CIMBasicFeatureLayer)layer.GetDefinition()).FeatureTable.Relates;

            var retVal = new System.Collections.Generic.List<SoldeVik.TelroDor.Internal.IFeatureRecord>();

            if (layerRelationships != null)
            {
                // A relate on the layer pointing at this table, found by comparing connections
                // case-insensitively. Every entry is cast to CIMRelateInfo.
                var link = System.Linq.Enumerable.FirstOrDefault(layerRelationships, rel => string.Equals(SoldeVik.TelroDor.Internal.SingletonHolder220.eils(((ArcGIS.Core.CIM.CIMRelateInfo)rel).DataConnection), dataconnection, System.StringComparison.OrdinalIgnoreCase));

                if (link != null)
                {
                    // In this direction ForeignKey names the field in this row and PrimaryKey the
                    // field in the layer. GetSourceLayers reads the first from this row and
                    // queries the second.
                    var relationshipLabel = ((ArcGIS.Core.CIM.CIMRelateInfo)link).ForeignKey;
                    this.IgnoreAttribute(relationshipLabel);

                    var lyrable = this.GetSourceLayers(layer, relationshipLabel, ((ArcGIS.Core.CIM.CIMRelateInfo)link).PrimaryKey);
                    if (lyrable != null)
                    {
                        retVal.AddRange(lyrable);
                    }
                }
            }

            if (sourceRelationships == null)
            {
                return retVal;
            }

            var destinationLink = System.Linq.Enumerable.FirstOrDefault(sourceRelationships, rel => string.Equals(SoldeVik.TelroDor.Internal.SingletonHolder220.eils(((ArcGIS.Core.CIM.CIMRelateInfo)rel).DataConnection), dataconnectionDestination, System.StringComparison.OrdinalIgnoreCase));

            if (destinationLink == null)
            {
                return retVal;
            }

            // Reverse direction: the relate lives on this row's table, so PrimaryKey is this row's
            // field and ForeignKey the layer's.
            var destinationName = ((ArcGIS.Core.CIM.CIMRelateInfo)destinationLink).PrimaryKey;
            this.IgnoreAttribute(destinationName);

            var commonLyrable = this.GetSourceLayers(layer, destinationName, ((ArcGIS.Core.CIM.CIMRelateInfo)destinationLink).ForeignKey);
            if (commonLyrable != null)
            {
                retVal.AddRange(commonLyrable);
            }

            return retVal;
        }

        /// <summary>
        /// Same two-direction lookup as GetRelatedFeatureItems, but for another standalone table,
        /// yielding RelatedItem entries built on a StandaloneTableItem2.
        /// </summary>
        protected System.Collections.Generic.IList<SoldeVik.TelroDor.Internal.IFeatureRecord> GetRelatedTableItems(ArcGIS.Desktop.Mapping.StandaloneTable table, ArcGIS.Core.CIM.CIMRelateInfoBase[] sourceRelationships, string dataconnection)
        {
            var dataconnectionDestination = SoldeVik.TelroDor.Internal.SingletonHolder220.eils(SoldeVik.TelroDor.Internal.MapMemberConnectionResolver.dssk(table));
            var tableRelationships = ((ArcGIS.Core.CIM.CIMStandaloneTable)table.GetDefinition()).Relates;

            var retVal = new System.Collections.Generic.List<SoldeVik.TelroDor.Internal.IFeatureRecord>();

            if (tableRelationships != null)
            {
                var link = System.Linq.Enumerable.FirstOrDefault(tableRelationships, rel => string.Equals(SoldeVik.TelroDor.Internal.SingletonHolder220.eils(((ArcGIS.Core.CIM.CIMRelateInfo)rel).DataConnection), dataconnection, System.StringComparison.OrdinalIgnoreCase));

                if (link != null)
                {
                    // ForeignKey is this row's field, PrimaryKey the other table's field, matching
                    // the argument order GetSourceTables passes on to Search.
                    var relationshipLabel = ((ArcGIS.Core.CIM.CIMRelateInfo)link).ForeignKey;
                    this.IgnoreAttribute(relationshipLabel);

                    var lyrable = this.GetSourceTables(table, relationshipLabel, ((ArcGIS.Core.CIM.CIMRelateInfo)link).PrimaryKey);
                    if (lyrable != null)
                    {
                        retVal.AddRange(lyrable);
                    }
                }
            }

            if (sourceRelationships == null)
            {
                return retVal;
            }

            var destinationLink = System.Linq.Enumerable.FirstOrDefault(sourceRelationships, rel => string.Equals(SoldeVik.TelroDor.Internal.SingletonHolder220.eils(((ArcGIS.Core.CIM.CIMRelateInfo)rel).DataConnection), dataconnectionDestination, System.StringComparison.OrdinalIgnoreCase));

            if (destinationLink == null)
            {
                return retVal;
            }

            // The relate is on this row's table, so the roles swap: PrimaryKey here, ForeignKey in
            // the other table.
            var destinationName = ((ArcGIS.Core.CIM.CIMRelateInfo)destinationLink).PrimaryKey;
            this.IgnoreAttribute(destinationName);

            var commonLyrable = this.GetSourceTables(table, destinationName, ((ArcGIS.Core.CIM.CIMRelateInfo)destinationLink).ForeignKey);
            if (commonLyrable != null)
            {
                retVal.AddRange(commonLyrable);
            }

            return retVal;
        }

        /// <summary>
        /// Follows geodatabase relationship classes from row featureId of the given table. Matches
        /// are first looked for among the map's layers and standalone tables, then opened from the
        /// geodatabase when no map member yielded rows. A datastore that is not a geodatabase
        /// yields an empty list.
        /// </summary>
        protected System.Collections.Generic.IList<SoldeVik.TelroDor.Internal.IFeatureRecord> GetRelatedItems(ArcGIS.Core.Data.Table table, long featureId, System.Collections.Generic.IReadOnlyList<ArcGIS.Desktop.Mapping.BasicFeatureLayer> layers, System.Collections.Generic.IReadOnlyList<ArcGIS.Desktop.Mapping.StandaloneTable> tables)
        {
            var retVal = new System.Collections.Generic.List<SoldeVik.TelroDor.Internal.IFeatureRecord>();
            var baseTable = table;
            var datastore = baseTable.GetDatastore();

            // The datastore is disposed when the block ends; the geodatabase pattern variable
            // refers to the same object.
            using (datastore)
            {
                if (!(datastore is ArcGIS.Core.Data.Geodatabase geodatabase))
                {
                    return retVal;
                }

                using (var tableDefinition = baseTable.GetDefinition())
                {
                    var tableName = tableDefinition.GetName();

                    // Keeps relationship classes where this table is the origin or the
                    // destination, compared case-insensitively, and drops those whose name ends in
                    // "__ATTACHREL", which hold attachments that the attachment methods handle
                    // instead.
                    var relationships = System.Linq.Enumerable.Where(
                        System.Linq.Enumerable.Where(
                            System.Linq.Enumerable.Union<ArcGIS.Core.Data.RelationshipClassDefinition>(
                                geodatabase.GetDefinitions<ArcGIS.Core.Data.RelationshipClassDefinition>(),
                                geodatabase.GetDefinitions<ArcGIS.Core.Data.AttributedRelationshipClassDefinition>()),
                            rel => string.Equals(rel.GetOriginClass(), tableName, System.StringComparison.OrdinalIgnoreCase)
                                   || string.Equals(rel.GetDestinationClass(), tableName, System.StringComparison.OrdinalIgnoreCase)),
                        rel => !rel.GetName().EndsWith("__ATTACHREL", System.StringComparison.OrdinalIgnoreCase));

                    foreach (var relationship in relationships)
                    {
                        var relationshipClass = geodatabase.OpenDataset<ArcGIS.Core.Data.RelationshipClass>(relationship.GetName());
                        var originName = relationship.GetOriginClass();
                        var destinationName = relationship.GetDestinationClass();
                        var isOrigin = string.Equals(originName, tableName, System.StringComparison.OrdinalIgnoreCase);
                        var relatedName = isOrigin ? destinationName : originName;
                        // The key named here lies in this table: the origin key when this table is
                        // the origin, otherwise the origin foreign key, which sits in the
                        // destination. Either way it is hidden as a join key.
                        var keyName = isOrigin ? relationship.GetOriginKeyField() : relationship.GetOriginForeignKeyField();

                        this.IgnoreAttribute(keyName);
                        var found = false;

                        foreach (var layer in layers)
                        {
                            var layerTable = layer.GetTable();

                            // A layer qualifies only when its table lives in the same datastore
                            // path and carries the related class's name. Each qualifying layer
                            // queries the relationship again, so a class shown by two layers
                            // yields its ids once per layer.
                            if (layerTable != null
                                && layerTable.GetDatastore()?.GetPath() == datastore?.GetPath()
                                && string.Equals(layerTable.GetDefinition().GetName(), relatedName, System.StringComparison.OrdinalIgnoreCase))
                            {
                                // The query direction follows isOrigin: for origin row 42 the
                                // destinations are returned, otherwise the origins.
                                var rows = isOrigin
                                    ? relationshipClass.GetRowsRelatedToOriginRows(new long[] { featureId })
                                    : relationshipClass.GetRowsRelatedToDestinationRows(new long[] { featureId });

                                if (rows.Count != 0)
                                {
                                    found = true;
                                    var layerItem = SoldeVik.TelroDor.Tools.IdentifyPro.IdentifyProTool.MakeTocItem(layer);

                                    // Ids are sorted ascending: related rows 7 and 3 are added as
                                    // 3, then 7.
                                    foreach (var relatedId in System.Linq.Enumerable.OrderBy(System.Linq.Enumerable.Select(rows, row => row.GetObjectID()), id => id))
                                    {
                                        retVal.Add(new SoldeVik.TelroDor.Internal.FeatureLayerGeometry(layerItem, relatedId));
                                    }
                                }
                            }
                        }

                        foreach (var standaloneTable in tables)
                        {
                            var standaloneTableSource = standaloneTable.GetTable();

                            if (standaloneTableSource != null
                                && standaloneTableSource.GetDatastore()?.GetPath() == datastore?.GetPath()
                                && string.Equals(standaloneTableSource.GetDefinition().GetName(), relatedName, System.StringComparison.OrdinalIgnoreCase))
                            {
                                var rows = isOrigin
                                    ? relationshipClass.GetRowsRelatedToOriginRows(new long[] { featureId })
                                    : relationshipClass.GetRowsRelatedToDestinationRows(new long[] { featureId });

                                if (rows.Count != 0)
                                {
                                    found = true;
                                    var tableItem = new SoldeVik.TelroDor.Internal.StandaloneTableItem2(standaloneTable);

                                    foreach (var relatedId in System.Linq.Enumerable.OrderBy(System.Linq.Enumerable.Select(rows, row => row.GetObjectID()), id => id))
                                    {
                                        retVal.Add(new SoldeVik.TelroDor.Internal.RelatedItem(tableItem, relatedId));
                                    }
                                }
                            }
                        }

                        // Rows already found through a map member make opening the dataset
                        // straight from the geodatabase unnecessary.
                        if (found)
                        {
                            continue;
                        }

                        var relatedRows = isOrigin
                            ? relationshipClass.GetRowsRelatedToOriginRows(new long[] { featureId })
                            : relationshipClass.GetRowsRelatedToDestinationRows(new long[] { featureId });

                        if (relatedRows.Count == 0)
                        {
                            continue;
                        }

                        // Fallback for related classes not shown in the map: the dataset is opened
                        // by name from the same geodatabase.
                        var relatedTable = geodatabase.OpenDataset<ArcGIS.Core.Data.Table>(relatedName);

                        if (relatedTable is ArcGIS.Core.Data.FeatureClass featureClass)
                        {
                            // Annotation classes get a SealedFeatureClassItem, classes with a
                            // dimension definition a SecondFeatureClassItem, and all others a
                            // plain FeatureClassItem.
                            SoldeVik.TelroDor.Internal.FeatureClassItem classItem = (featureClass is ArcGIS.Core.Data.Mapping.AnnotationFeatureClass)
                                ? new SoldeVik.TelroDor.Internal.SealedFeatureClassItem(featureClass)
                                : ((featureClass.GetDefinition() is ArcGIS.Core.Data.Mapping.DimensionFeatureClassDefinition) ? new SoldeVik.TelroDor.Internal.SecondFeatureClassItem(featureClass) : new SoldeVik.TelroDor.Internal.FeatureClassItem(featureClass));

                            foreach (var relatedId in System.Linq.Enumerable.OrderBy(System.Linq.Enumerable.Select(relatedRows, row => row.GetObjectID()), id => id))
                            {
                                retVal.Add(new SoldeVik.TelroDor.Internal.FeatureLayerGeometry(classItem, relatedId));
                            }

                            continue;
                        }

                        // Only plain tables reach this point as RelatedItem entries; any other
                        // non-feature dataset type is skipped.
                        if (relatedTable.GetDefinition().GetDatasetType() != ArcGIS.Core.Data.DatasetType.Table)
                        {
                            continue;
                        }

                        // Built with the TableItem constructor, so these entries have no inspector
                        // or map member.
                        var relatedTableItem = new SoldeVik.TelroDor.Internal.TableItem(relatedTable);

                        foreach (var relatedId in System.Linq.Enumerable.OrderBy(System.Linq.Enumerable.Select(relatedRows, row => row.GetObjectID()), id => id))
                        {
                            retVal.Add(new SoldeVik.TelroDor.Internal.RelatedItem(relatedTableItem, relatedId));
                        }
                    }
                }
            }

            return retVal;
        }

        /// <summary>
        /// Turns the Search cursor into FeatureLayerGeometry entries under a table-of-contents item
        /// made from the layer. A missing field or any exception yields null rather than an empty
        /// list.
        /// </summary>
        private System.Collections.Generic.List<SoldeVik.TelroDor.Internal.IFeatureRecord> GetSourceLayers(ArcGIS.Desktop.Mapping.BasicFeatureLayer layer, string sourceFeatureDataset, string targetFeatureDataset)
        {
            try
            {
                using (var dataconnectionSource = this.Search(layer, sourceFeatureDataset, targetFeatureDataset))
                {
                    if (dataconnectionSource == null)
                    {
                        return null;
                    }

                    var parent = SoldeVik.TelroDor.Tools.IdentifyPro.IdentifyProTool.MakeTocItem(layer);
                    var retVal = new System.Collections.Generic.List<SoldeVik.TelroDor.Internal.IFeatureRecord>();

                    foreach (var feature in dataconnectionSource.AsEnumerable())
                    {
                        // Each row is disposed as soon as its object id is read, and the cursor
                        // when the outer using ends.
                        using (feature)
                        {
                            retVal.Add(new SoldeVik.TelroDor.Internal.FeatureLayerGeometry(parent, feature.GetObjectID()));
                        }
                    }

                    return retVal;
                }
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// Table counterpart of GetSourceLayers; it wraps each matching row in a RelatedItem under
        /// a fresh StandaloneTableItem2.
        /// </summary>
        private System.Collections.Generic.List<SoldeVik.TelroDor.Internal.IFeatureRecord> GetSourceTables(ArcGIS.Desktop.Mapping.StandaloneTable table, string sourceFeatureDataset, string targetFeatureDataset)
        {
            try
            {
                using (var dataconnectionSource = this.Search(table, sourceFeatureDataset, targetFeatureDataset))
                {
                    if (dataconnectionSource == null)
                    {
                        return null;
                    }

                    var parent = new SoldeVik.TelroDor.Internal.StandaloneTableItem2(table);
                    var retVal = new System.Collections.Generic.List<SoldeVik.TelroDor.Internal.IFeatureRecord>();

                    foreach (var feature in dataconnectionSource.AsEnumerable())
                    {
                        using (feature)
                        {
                            retVal.Add(new SoldeVik.TelroDor.Internal.RelatedItem(parent, feature.GetObjectID()));
                        }
                    }

                    return retVal;
                }
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// Queries the given table for rows whose targetFeatureDataset field equals this row's
        /// featureDataset value. Returns null when the table has no underlying table, lacks the
        /// target field, or anything throws.
        /// </summary>
        private ArcGIS.Core.Data.RowCursor Search(ArcGIS.Desktop.Mapping.IDisplayTable table, string featureDataset, string targetFeatureDataset)
        {
            try
            {
                var fields = table.GetTable()?.GetDefinition().GetFields();
                ArcGIS.Core.Data.Field field = fields == null ? null : System.Linq.Enumerable.FirstOrDefault(fields, arg => string.Equals(arg.Name, targetFeatureDataset, System.StringComparison.OrdinalIgnoreCase));

                if (field == null)
                {
                    return null;
                }

                // A separate inspector is loaded here, so the shared Inspector's pending edits
                // play no part in the lookup value.
                var inspector = new ArcGIS.Desktop.Editing.Attributes.Inspector();
                inspector.Load(this.Source4, this.ObjectId);
                var isString = field.FieldType == ArcGIS.Core.Data.FieldType.String;
                var columnPrefix = isString ? "'" : string.Empty;
                object value = inspector[featureDataset];

                // String targets get quoted and embedded quotes doubled: O'Neil becomes
                // NAME='O''Neil', while a numeric key gives ID=17.
                if (isString && value is string text)
                {
                    value = text.Replace("'", "''");
                }

                return table.Search(new ArcGIS.Core.Data.QueryFilter
                {
                    WhereClause = $"{targetFeatureDataset}={columnPrefix}{value}{columnPrefix}"
                }, null, null, null);
            }
            catch
            {
                return null;
            }
        }

        private string GetDisplayName()
        {
            var layer = this.DisplayTable;

            if (layer is null)
            {
                return null;
            }

            // Asks for the display expression of this single id and takes the first entry of the
            // result.
            return layer.GetDisplayExpressions(new[] { this.ObjectId })[0];
        }

        private bool mapMemberSelectionContainsObject()
        {
            var layer = this.DisplayTable;

            if (layer is null)
            {
                return false;
            }

            // Uses the disposable result of InstanceHolder06312.dtbc for the layer; the row counts
            // as selected only when that result is non-null and InstanceHolder337.ebhu over it
            // contains ObjectId.
            using var selection = SoldeVik.TelroDor.Internal.InstanceHolder06312.dtbc(layer);

            return selection is not null && System.Linq.Enumerable.Contains(SoldeVik.TelroDor.Internal.InstanceHolder337.ebhu(selection), this.ObjectId);
        }

        /// <summary>
        /// Collects related rows from three sources in a fixed order: relates to each feature
        /// layer, relates to each other standalone table, then geodatabase relationship classes. An
        /// active map view is required, and SourceTable must be set whenever Source4 is.
        /// </summary>
        private SoldeVik.TelroDor.Internal.IFeatureRecord[] GetRelatedRecords()
        {
            if (this.Source4 == null)
            {
                return null;
            }

            var mapView = ArcGIS.Desktop.Mapping.MapView.Active;
            var map = mapView == null ? null : mapView.Map;

            if (map == null)
            {
                return null;
            }

            // Clearing first means key names from an earlier call cannot hide fields on this run.
            IgnoredNames.Clear();

            // The flattened list includes layers nested in group layers; only BasicFeatureLayer
            // instances are kept.
            var layers = System.Linq.Enumerable.ToArray(System.Linq.Enumerable.OfType<ArcGIS.Desktop.Mapping.BasicFeatureLayer>(map.GetLayersAsFlattenedList()));
            var tables = map.StandaloneTables;
            var tableDefinition = ((ArcGIS.Core.CIM.CIMStandaloneTable)this.SourceTable.GetDefinition());
            var dataconnection = SoldeVik.TelroDor.Internal.SingletonHolder220.eils(SoldeVik.TelroDor.Internal.MapMemberConnectionResolver.dssk(this.SourceTable));
            var sourceRelationships = tableDefinition.Relates;
            var retVal = new System.Collections.Generic.List<SoldeVik.TelroDor.Internal.IFeatureRecord>();

            foreach (var layer in layers)
            {
                retVal.AddRange(this.GetRelatedFeatureItems(layer, sourceRelationships, dataconnection));
            }

            foreach (var table in tables)
            {
                // Reference comparison skips this row's own table, so it is not matched against
                // its own relates.
                if ((object)table != this.SourceTable)
                {
                    retVal.AddRange(this.GetRelatedTableItems(table, sourceRelationships, dataconnection));
                }
            }

            // The underlying table is disposed once the relationship-class lookup is done.
            using (var table = this.SourceTable.GetTable())
            {
                retVal.AddRange(this.GetRelatedItems(table, this.ObjectId, layers, tables));
            }

            return retVal.ToArray();
        }

        #region Get Attributes

        /// <summary>
        /// The cache is cleared before loading so that a failure leaves it null and null is
        /// returned; the catch block keeps errors from reaching the caller.
        /// </summary>
        private SoldeVik.TelroDor.Internal.IFieldInfo[] ReadAttributes()
        {
            if (Inspector == null)
            {
                return null;
            }

            try
            {
                attributes = null;
                this.LoadInspector();
                // Each inspector attribute becomes an EditableField tied to this record and the
                // shared inspector.
                attributes = System.Linq.Enumerable.ToArray<SoldeVik.TelroDor.Internal.IFieldInfo>(System.Linq.Enumerable.Select(Inspector, attribute => createWrapper(attribute)));
            }
            catch
            {
                // Could not get attributes.
            }

            return attributes;
        }

        private SoldeVik.TelroDor.Internal.EditableField createWrapper(ArcGIS.Desktop.Editing.Attributes.Attribute attribute)
        {
            var field = new SoldeVik.TelroDor.Internal.EditableField(this, Inspector, attribute);
            // Hidden when any IgnoredNames entry matches the full field name or its last
            // dot-separated part, case-insensitively, with the same rule as IgnoreAttribute.
            field.IsHidden = System.Linq.Enumerable.Any(IgnoredNames, exception =>
                string.Compare(exception, attribute.FieldName, System.StringComparison.OrdinalIgnoreCase) == 0
                || string.Compare(exception, System.Linq.Enumerable.Last(attribute.FieldName.Split('.', System.StringSplitOptions.None)), System.StringComparison.OrdinalIgnoreCase) == 0);
            return field;
        }

        #endregion Get Attributes

        #region Attachments

        /// <summary>
        /// True only when DisplayTableHelper.drig yields a table with attachments enabled; a
        /// missing display table, a null table or any exception gives false.
        /// </summary>
        private bool Validate()
        {
            if (this.DisplayTable == null)
            {
                return false;
            }

            try
            {
                var displayTableSource = SoldeVik.TelroDor.Internal.DisplayTableHelper.drig(this.DisplayTable);
                using var table = displayTableSource == null ? null : displayTableSource;

                if (table == null)
                {
                    return false;
                }

                return table.IsAttachmentEnabled();
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Returns the table's local path only when the table resolves and attachments are not
        /// enabled; otherwise null. Nothing is caught here, so an exception surfaces through the
        /// SaveAsync task.
        /// </summary>
        private string GetSaveParameter()
        {
            var displayTableSource = SoldeVik.TelroDor.Internal.DisplayTableHelper.drig(this.DisplayTable);
            using var table = displayTableSource == null ? null : displayTableSource;

            var parameter = table is not null && !table.IsAttachmentEnabled()
                ? table.GetPath().LocalPath
                : null;

            return parameter;
        }

        /// <summary>
        /// True only when attachments are enabled, the row is found through
        /// SingletonHolder181.eiis, and it has at least one attachment. Any failure counts as
        /// false.
        /// </summary>
        private bool HasChanges()
        {
            if (this.DisplayTable == null)
            {
                return false;
            }

            try
            {
                var displayTableSource = SoldeVik.TelroDor.Internal.DisplayTableHelper.drig(this.DisplayTable);
                using var table = displayTableSource == null ? null : displayTableSource;

                if (table == null)
                {
                    return false;
                }

                if (!table.IsAttachmentEnabled())
                {
                    return false;
                }

                using var row = SoldeVik.TelroDor.Internal.SingletonHolder181.eiis(table, this.ObjectId);

                if (row == null)
                {
                    return false;
                }

                // The second argument asks Row.GetAttachments to omit attachment data, since only
                // the count matters here.
                return row.GetAttachments(null, true).Count > 0;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Returns null when there is no display table, attachments are disabled, the row is
        /// missing or anything throws, and an empty array when the row has no attachments.
        /// </summary>
        private SoldeVik.TelroDor.Internal.AttachmentContent[] GetChoices()
        {
            if (this.DisplayTable == null)
            {
                return null;
            }

            try
            {
                var displayTableSource = SoldeVik.TelroDor.Internal.DisplayTableHelper.drig(this.DisplayTable);
                using var table = displayTableSource == null ? null : displayTableSource;

                if (table == null)
                {
                    return null;
                }

                if (!table.IsAttachmentEnabled())
                {
                    return null;
                }

                using var row = SoldeVik.TelroDor.Internal.SingletonHolder181.eiis(table, this.ObjectId);

                if (row == null)
                {
                    return null;
                }

                // Data is included here, unlike in HasChanges, because the contents are handed to
                // callers.
                var rowAttachments = row.GetAttachments(null, false);
                var attachments = new System.Collections.Generic.List<SoldeVik.TelroDor.Internal.AttachmentContent>(rowAttachments.Count);

                foreach (var attachment in rowAttachments)
                {
                    // Each Attachment is disposed right after its AttachmentContent is built from
                    // it.
                    using (attachment)
                    {
                        attachments.Add(new SoldeVik.TelroDor.Internal.AttachmentContent(attachment));
                    }
                }

                return attachments.ToArray();
            }
            catch
            {
                return null;
            }
        }

        #endregion Attachments
    }
}
