namespace SoldeVik.TelroDor.Internal
{
    internal class RelatedItem : SoldeVik.TelroDor.Internal.IFeatureRecord
    {
        #region Protected variables

        protected ArcGIS.Desktop.Editing.Attributes.Inspector Inspector;
        private ArcGIS.Desktop.Mapping.MapMember source;
        private ArcGIS.Desktop.Mapping.StandaloneTable sourceTable;
        private ArcGIS.Desktop.Mapping.IDisplayTable displayTable;
        protected SoldeVik.TelroDor.Internal.ITableItem Context;
        private long objectId;
        private SoldeVik.TelroDor.Internal.IFieldInfo[] attributes;
        protected System.Collections.Generic.List<string> IgnoredNames = SoldeVik.TelroDor.Internal.Slot305.cpfm();

        protected RelatedItem()
        {
        }

        internal RelatedItem(SoldeVik.TelroDor.Internal.StandaloneTableItem2 item, long id)
        {
            Context = item;
            SoldeVik.TelroDor.Internal.SingletonHolder174.eiie(this, id);
            SoldeVik.TelroDor.Internal.SingletonHolder175.eiig(this, item);
            SoldeVik.TelroDor.Internal.SingletonHolder353.eivy(this, SoldeVik.TelroDor.Internal.SingletonHolder352.eivw(item));
        }

        internal RelatedItem(SoldeVik.TelroDor.Internal.TableItem item, long id)
        {
            Context = item;
            SoldeVik.TelroDor.Internal.SingletonHolder174.eiie(this, id);
        }

        #endregion Protected variables

        internal ArcGIS.Desktop.Mapping.MapMember Source4
        {
            get { return source; }
            private set { source = value; }
        }

        protected void InitializeInspector(SoldeVik.TelroDor.Internal.MapMemberItem2 item)
        {
            Inspector = new ArcGIS.Desktop.Editing.Attributes.Inspector();
            SoldeVik.TelroDor.Internal.SingletonHolder355.eiwc(this, SoldeVik.TelroDor.Internal.SingletonHolder354.eiwa(item));
            SoldeVik.TelroDor.Internal.SingletonHolder356.eiwe(this, SoldeVik.TelroDor.Internal.SingletonHolder218.eilo(this) as ArcGIS.Desktop.Mapping.IDisplayTable);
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

        public virtual SoldeVik.TelroDor.Internal.ITableItem Source
        {
            get { return Context; }
            set
            {
                Context = value;

                var tableItem = (SoldeVik.TelroDor.Internal.StandaloneTableItem2)Context;
                SoldeVik.TelroDor.Internal.SingletonHolder175.eiig(this, tableItem);
                SoldeVik.TelroDor.Internal.SingletonHolder353.eivy(this, SoldeVik.TelroDor.Internal.SingletonHolder352.eivw(tableItem));
            }
        }

        public long ObjectId
        {
            get { return objectId; }
            protected set { objectId = value; }
        }

        public string Label => $"{SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 60871)}{SoldeVik.TelroDor.Internal.SingletonHolder180.eiiq(this)}{SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 59899)}";

        public System.Threading.Tasks.Task<string> GetDisplayNameAsync()
        {
            return ArcGIS.Desktop.Framework.Threading.Tasks.QueuedTask.Run(() => GetDisplayName());
        }

        public virtual System.Threading.Tasks.Task<bool> GetIsSelectedAsync()
        {
            return ArcGIS.Desktop.Framework.Threading.Tasks.QueuedTask.Run(() => mapMemberSelectionContainsObject());
        }

        public virtual System.Threading.Tasks.Task<SoldeVik.TelroDor.Internal.IFeatureRecord[]> GetRelatedRecordsAsync()
        {
            return ArcGIS.Desktop.Framework.Threading.Tasks.QueuedTask.Run(() => GetRelatedRecords());
        }

        public System.Threading.Tasks.Task<SoldeVik.TelroDor.Internal.IFieldInfo[]> GetAttributes()
        {
            return ArcGIS.Desktop.Framework.Threading.Tasks.QueuedTask.Run(() => ReadAttributes());
        }

        private void IgnoreAttribute(string name)
        {
            if (attributes == null)
            {
                SoldeVik.TelroDor.Internal.Slot307.cpfq(IgnoredNames, name);
                return;
            }

            var attribute = System.Linq.Enumerable.FirstOrDefault(attributes, field =>
                SoldeVik.TelroDor.Internal.CaseInsensitiveComparer.cvbq(name, SoldeVik.TelroDor.Internal.SharedHolder416.GetName(field), System.StringComparison.OrdinalIgnoreCase) == 0
                || SoldeVik.TelroDor.Internal.CaseInsensitiveComparer.cvbq(name, System.Linq.Enumerable.Last(SoldeVik.TelroDor.Internal.StaticInstanceHolder095.cqcy(SoldeVik.TelroDor.Internal.SharedHolder416.GetName(field), '.', System.StringSplitOptions.None)), System.StringComparison.OrdinalIgnoreCase) == 0);

            if (attribute != null)
            {
                SoldeVik.TelroDor.Internal.SingletonHolder358.eiwi(attribute, true);
            }
        }

        public virtual System.Threading.Tasks.Task<SoldeVik.TelroDor.Internal.IInfoItem[]> GetGeometryInfo() => System.Threading.Tasks.Task.FromResult<SoldeVik.TelroDor.Internal.IInfoItem[]>(null);

        public virtual bool HasGeometry()
        {
            return abpc.edds();
        }

        public virtual System.Threading.Tasks.Task<bool> ValidateAsync()
        {
            return ArcGIS.Desktop.Framework.Threading.Tasks.QueuedTask.Run(() => Validate());
        }

        public virtual async System.Threading.Tasks.Task SaveAsync()
        {
            if (SoldeVik.TelroDor.Internal.SingletonHolder366.eiwy(this) == null)
            {
                return;
            }

            var parameter = await ArcGIS.Desktop.Framework.Threading.Tasks.QueuedTask.Run(() => GetSaveParameter());

            if (SoldeVik.TelroDor.Internal.SingletonHolder2215.cnwv(parameter))
            {
                return;
            }

            var result = await aboc.edbs(parameter, null);

            SoldeVik.TelroDor.Internal.FieldResultHandler.dshq(result, SoldeVik.TelroDor.Internal.GeoprocessingHelpers.ToolNames.ToolParameterKey14);
        }

        public virtual System.Threading.Tasks.Task SetVisibleFieldsAsync(string[] fields)
        {
            var operationName = fields.Length > 1
                ? SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 63321)
                : SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 62748);

            var edit = new ArcGIS.Desktop.Editing.EditOperation();
            edit.Name = operationName;

            foreach (var field in fields)
            {
                SoldeVik.TelroDor.Internal.SingletonHolder359.eiwk(edit, SoldeVik.TelroDor.Internal.SingletonHolder218.eilo(this), SoldeVik.TelroDor.Internal.SingletonHolder180.eiiq(this), field);
            }

            return SoldeVik.TelroDor.Internal.SingletonHolder265.eipe(edit);
        }

        public virtual System.Threading.Tasks.Task<bool> HasChangesAsync()
        {
            return ArcGIS.Desktop.Framework.Threading.Tasks.QueuedTask.Run(() => HasChanges());
        }

        public virtual System.Threading.Tasks.Task<SoldeVik.TelroDor.Internal.AttachmentContent[]> GetChoicesAsync()
        {
            return ArcGIS.Desktop.Framework.Threading.Tasks.QueuedTask.Run(() => GetChoices());
        }

        public virtual System.Threading.Tasks.Task<bool> TryAddChoiceAsync(SoldeVik.TelroDor.Internal.AttachmentContent choice)
        {
            try
            {
                const string sql = "INSERT INTO ATTACHETUS(LONESOME) VALUES(0)";
                var path = SoldeVik.TelroDor.Internal.Slot153.cotu(SoldeVik.TelroDor.Internal.SharedHolder331.dcyd(), SoldeVik.TelroDor.Internal.SharedHolder313.dcwt(choice));
                SoldeVik.TelroDor.Internal.SharedHolder315.dcwx(choice, path);

                var edit = new ArcGIS.Desktop.Editing.EditOperation();
                edit.Name = sql;
                SoldeVik.TelroDor.Internal.SingletonHolder361.eiwo(edit, SoldeVik.TelroDor.Internal.SingletonHolder218.eilo(this), SoldeVik.TelroDor.Internal.SingletonHolder180.eiiq(this), SoldeVik.TelroDor.Internal.SingletonHolder360.eiwm(choice), path);

                return SoldeVik.TelroDor.Internal.SingletonHolder265.eipe(edit);
            }
            catch
            {
                return System.Threading.Tasks.Task.FromResult(false);
            }
        }

        public virtual System.Threading.Tasks.Task SetChoicesAsync(SoldeVik.TelroDor.Internal.AttachmentContent[] choices)
        {
            if (SoldeVik.TelroDor.Internal.SingletonHolder218.eilo(this) == null)
            {
                return SoldeVik.TelroDor.Internal.Slot047.colq();
            }

            var operationName = choices.Length > 1
                ? "DELETE FROM ATTACHETUS WHERE ATTACHER_ID=<#values of selected attachments#>"
                : SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 59518);

            var edit = new ArcGIS.Desktop.Editing.EditOperation();
            edit.Name = operationName;

            foreach (var choice in choices)
            {
                SoldeVik.TelroDor.Internal.SingletonHolder362.eiwq(edit, SoldeVik.TelroDor.Internal.SingletonHolder218.eilo(this), SoldeVik.TelroDor.Internal.SingletonHolder180.eiiq(this), SoldeVik.TelroDor.Internal.SingletonHolder360.eiwm(choice));
            }

            return SoldeVik.TelroDor.Internal.SingletonHolder265.eipe(edit);
        }

        protected void LoadInspector()
        {
            if (SoldeVik.TelroDor.Internal.SingletonHolder364.eiwu(SoldeVik.TelroDor.Internal.SingletonHolder363.eiws(Inspector)) == 0)
            {
                SoldeVik.TelroDor.Internal.SingletonHolder365.eiww(Inspector, SoldeVik.TelroDor.Internal.SingletonHolder218.eilo(this), SoldeVik.TelroDor.Internal.SingletonHolder180.eiiq(this));
            }
        }

        public bool IsEditable => SoldeVik.TelroDor.Internal.SingletonHolder366.eiwy(this) != null && SoldeVik.TelroDor.Internal.SingletonHolder292.eirg(SoldeVik.TelroDor.Internal.SingletonHolder366.eiwy(this));

        public bool IsDirty => Inspector != null && SoldeVik.TelroDor.Internal.SingletonHolder367.eixa(Inspector);

        public System.Threading.Tasks.Task<bool> CommitAsync()
        {
            var dirty = SoldeVik.TelroDor.Internal.SingletonHolder367.eixa(Inspector);

            if (!dirty || !SoldeVik.TelroDor.Internal.SingletonHolder368.eixc(Inspector))
            {
                return System.Threading.Tasks.Task.FromResult(false);
            }

            var edit = new ArcGIS.Desktop.Editing.EditOperation();

            edit.Name = "PendingEdits";
            edit.Modify(Inspector);
            return SoldeVik.TelroDor.Internal.SingletonHolder265.eipe(edit);
        }

        public void Reset()
        {
            var inspector = Inspector;

            if (inspector is null)
            {
                return;
            }

            SoldeVik.TelroDor.Internal.SingletonHolder370.eixg(inspector);
        }

        protected System.Collections.Generic.IList<SoldeVik.TelroDor.Internal.IFeatureRecord> GetRelatedFeatureItems(ArcGIS.Desktop.Mapping.BasicFeatureLayer layer, ArcGIS.Core.CIM.CIMRelateInfoBase[] sourceRelationships, string dataconnection)
        {
            var dataconnectionDestination = SoldeVik.TelroDor.Internal.SingletonHolder220.eils(SoldeVik.TelroDor.Internal.MapMemberConnectionResolver.dssk(layer));
            var layerRelationships = SoldeVik.TelroDor.Internal.SingletonHolder221.eilu(SoldeVik.TelroDor.Internal.FeatureLayerDefinitionAccessor.dsvc((ArcGIS.Core.CIM.CIMBasicFeatureLayer)SoldeVik.TelroDor.Internal.SingletonHolder01612.drju(layer)));

            var retVal = SoldeVik.TelroDor.Internal.SingletonHolder222.eilw();

            if (layerRelationships != null)
            {
                var link = System.Linq.Enumerable.FirstOrDefault(layerRelationships, rel => SoldeVik.TelroDor.Internal.SingletonHolder2835.cobp(SoldeVik.TelroDor.Internal.SingletonHolder220.eils(SoldeVik.TelroDor.Internal.SelfHolder2822.dves(rel)), dataconnection));

                if (link != null)
                {
                    var relationshipLabel = SoldeVik.TelroDor.Internal.SingletonHolder372.eixk(link);
                    SoldeVik.TelroDor.Internal.SingletonHolder373.eixm(this, relationshipLabel);

                    var lyrable = SoldeVik.TelroDor.Internal.SingletonHolder375.eixq(this, layer, relationshipLabel, SoldeVik.TelroDor.Internal.SingletonHolder374.eixo(link));
                    if (lyrable != null)
                    {
                        SoldeVik.TelroDor.Internal.SingletonHolder224.eima(retVal, lyrable);
                    }
                }
            }

            if (sourceRelationships == null)
            {
                return retVal;
            }

            var destinationLink = System.Linq.Enumerable.FirstOrDefault(sourceRelationships, rel => SoldeVik.TelroDor.Internal.SingletonHolder2835.cobp(SoldeVik.TelroDor.Internal.SingletonHolder220.eils(SoldeVik.TelroDor.Internal.SelfHolder2822.dves(rel)), dataconnectionDestination));

            if (destinationLink == null)
            {
                return retVal;
            }

            var destinationName = SoldeVik.TelroDor.Internal.SingletonHolder374.eixo(destinationLink);
            SoldeVik.TelroDor.Internal.SingletonHolder373.eixm(this, destinationName);

            var commonLyrable = SoldeVik.TelroDor.Internal.SingletonHolder375.eixq(this, layer, destinationName, SoldeVik.TelroDor.Internal.SingletonHolder372.eixk(destinationLink));
            if (commonLyrable != null)
            {
                SoldeVik.TelroDor.Internal.SingletonHolder224.eima(retVal, commonLyrable);
            }

            return retVal;
        }

        protected System.Collections.Generic.IList<SoldeVik.TelroDor.Internal.IFeatureRecord> GetRelatedTableItems(ArcGIS.Desktop.Mapping.StandaloneTable table, ArcGIS.Core.CIM.CIMRelateInfoBase[] sourceRelationships, string dataconnection)
        {
            var dataconnectionDestination = SoldeVik.TelroDor.Internal.SingletonHolder220.eils(SoldeVik.TelroDor.Internal.MapMemberConnectionResolver.dssk(table));
            var tableRelationships = SoldeVik.TelroDor.Internal.SingletonHolder377.eixu(SoldeVik.TelroDor.Internal.SingletonHolder02112.drke(table));

            var retVal = SoldeVik.TelroDor.Internal.SingletonHolder222.eilw();

            if (tableRelationships != null)
            {
                var link = System.Linq.Enumerable.FirstOrDefault(tableRelationships, rel => SoldeVik.TelroDor.Internal.SingletonHolder2835.cobp(SoldeVik.TelroDor.Internal.SingletonHolder220.eils(SoldeVik.TelroDor.Internal.SelfHolder2822.dves(rel)), dataconnection));

                if (link != null)
                {
                    var relationshipLabel = SoldeVik.TelroDor.Internal.SingletonHolder372.eixk(link);
                    SoldeVik.TelroDor.Internal.SingletonHolder373.eixm(this, relationshipLabel);

                    var lyrable = SoldeVik.TelroDor.Internal.SingletonHolder378.eixw(this, table, relationshipLabel, SoldeVik.TelroDor.Internal.SingletonHolder374.eixo(link));
                    if (lyrable != null)
                    {
                        SoldeVik.TelroDor.Internal.SingletonHolder224.eima(retVal, lyrable);
                    }
                }
            }

            if (sourceRelationships == null)
            {
                return retVal;
            }

            var destinationLink = System.Linq.Enumerable.FirstOrDefault(sourceRelationships, rel => SoldeVik.TelroDor.Internal.SingletonHolder2835.cobp(SoldeVik.TelroDor.Internal.SingletonHolder220.eils(SoldeVik.TelroDor.Internal.SelfHolder2822.dves(rel)), dataconnectionDestination));

            if (destinationLink == null)
            {
                return retVal;
            }

            var destinationName = SoldeVik.TelroDor.Internal.SingletonHolder374.eixo(destinationLink);
            SoldeVik.TelroDor.Internal.SingletonHolder373.eixm(this, destinationName);

            var commonLyrable = SoldeVik.TelroDor.Internal.SingletonHolder378.eixw(this, table, destinationName, SoldeVik.TelroDor.Internal.SingletonHolder372.eixk(destinationLink));
            if (commonLyrable != null)
            {
                SoldeVik.TelroDor.Internal.SingletonHolder224.eima(retVal, commonLyrable);
            }

            return retVal;
        }

        protected System.Collections.Generic.IList<SoldeVik.TelroDor.Internal.IFeatureRecord> GetRelatedItems(ArcGIS.Core.Data.Table table, long featureId, System.Collections.Generic.IReadOnlyList<ArcGIS.Desktop.Mapping.BasicFeatureLayer> layers, System.Collections.Generic.IReadOnlyList<ArcGIS.Desktop.Mapping.StandaloneTable> tables)
        {
            var retVal = SoldeVik.TelroDor.Internal.SingletonHolder222.eilw();
            var baseTable = SoldeVik.TelroDor.Internal.MapTableResolver.drqy(table);
            var datastore = SoldeVik.TelroDor.Internal.DatasetMetadataSource.drro(baseTable);

            using (datastore)
            {
                if (!(datastore is ArcGIS.Core.Data.Geodatabase geodatabase))
                {
                    return retVal;
                }

                using (var tableDefinition = SoldeVik.TelroDor.Internal.TableDefinitionFactory.dsqa(baseTable))
                {
                    var tableName = SoldeVik.TelroDor.Internal.SelfHolder1602.duvi(tableDefinition);

                    var relationships = System.Linq.Enumerable.Where(
                        System.Linq.Enumerable.Where(
                            System.Linq.Enumerable.Union<ArcGIS.Core.Data.RelationshipClassDefinition>(
                                geodatabase.GetDefinitions<ArcGIS.Core.Data.RelationshipClassDefinition>(),
                                geodatabase.GetDefinitions<ArcGIS.Core.Data.AttributedRelationshipClassDefinition>()),
                            rel => SoldeVik.TelroDor.Internal.SingletonHolder2835.cobp(SoldeVik.TelroDor.Internal.SelfHolder2852.dvey(rel), tableName)
                                   || SoldeVik.TelroDor.Internal.SingletonHolder2835.cobp(SoldeVik.TelroDor.Internal.SelfHolder2862.dvfa(rel), tableName)),
                        rel => !SoldeVik.TelroDor.Internal.SelfHolder2832.dveu(rel));

                    foreach (var relationship in relationships)
                    {
                        var relationshipClass = geodatabase.OpenDataset<ArcGIS.Core.Data.RelationshipClass>(SoldeVik.TelroDor.Internal.SelfHolder1602.duvi(relationship));
                        var originName = SoldeVik.TelroDor.Internal.SelfHolder2852.dvey(relationship);
                        var destinationName = SoldeVik.TelroDor.Internal.SelfHolder2862.dvfa(relationship);
                        var isOrigin = SoldeVik.TelroDor.Internal.SingletonHolder2835.cobp(originName, tableName);
                        var relatedName = isOrigin ? destinationName : originName;
                        var keyName = isOrigin ? SoldeVik.TelroDor.Internal.SingletonHolder381.eiyc(relationship) : SoldeVik.TelroDor.Internal.SingletonHolder380.eiya(relationship);

                        SoldeVik.TelroDor.Internal.SingletonHolder373.eixm(this, keyName);
                        var found = false;

                        foreach (var layer in layers)
                        {
                            var layerTable = SoldeVik.TelroDor.Internal.SingletonHolder179.eiio(layer);

                            if (layerTable != null
                                && SoldeVik.TelroDor.Internal.SingletonHolder382.eiye(SoldeVik.TelroDor.Internal.DatasetMetadataSource.drro(layerTable)) == SoldeVik.TelroDor.Internal.SingletonHolder382.eiye(datastore)
                                && SoldeVik.TelroDor.Internal.SingletonHolder2835.cobp(SoldeVik.TelroDor.Internal.SelfHolder1602.duvi(SoldeVik.TelroDor.Internal.TableDefinitionProvider.dspw(layerTable)), relatedName))
                            {
                                var rows = isOrigin
                                    ? SoldeVik.TelroDor.Internal.SingletonHolder384.eiyi(relationshipClass, whv.dspq(new long[] { featureId }))
                                    : SoldeVik.TelroDor.Internal.SingletonHolder383.eiyg(relationshipClass, whv.dspq(new long[] { featureId }));

                                if (SoldeVik.TelroDor.Internal.SingletonHolder385.eiyk(rows) != 0)
                                {
                                    found = true;
                                    var layerItem = SoldeVik.TelroDor.Internal.Slot496.cpue(layer);

                                    foreach (var relatedId in System.Linq.Enumerable.OrderBy(System.Linq.Enumerable.Select(rows, row => SoldeVik.TelroDor.Internal.SelfHolder0063.dvwg(row)), id => id))
                                    {
                                        SoldeVik.TelroDor.Internal.SingletonHolder386.eiym(retVal, SoldeVik.TelroDor.Internal.SingletonHolder307.eisk(layerItem, relatedId));
                                    }
                                }
                            }
                        }

                        foreach (var standaloneTable in tables)
                        {
                            var standaloneTableSource = SoldeVik.TelroDor.Internal.SingletonHolder388.eiyq(standaloneTable);

                            if (standaloneTableSource != null
                                && SoldeVik.TelroDor.Internal.SingletonHolder382.eiye(SoldeVik.TelroDor.Internal.DatasetMetadataSource.drro(standaloneTableSource)) == SoldeVik.TelroDor.Internal.SingletonHolder382.eiye(datastore)
                                && SoldeVik.TelroDor.Internal.SingletonHolder2835.cobp(SoldeVik.TelroDor.Internal.SelfHolder1602.duvi(SoldeVik.TelroDor.Internal.TableDefinitionProvider.dspw(standaloneTableSource)), relatedName))
                            {
                                var rows = isOrigin
                                    ? SoldeVik.TelroDor.Internal.SingletonHolder384.eiyi(relationshipClass, whv.dspq(new long[] { featureId }))
                                    : SoldeVik.TelroDor.Internal.SingletonHolder383.eiyg(relationshipClass, whv.dspq(new long[] { featureId }));

                                if (SoldeVik.TelroDor.Internal.SingletonHolder385.eiyk(rows) != 0)
                                {
                                    found = true;
                                    var tableItem = SoldeVik.TelroDor.Internal.SingletonHolder312.eisu(standaloneTable);

                                    foreach (var relatedId in System.Linq.Enumerable.OrderBy(System.Linq.Enumerable.Select(rows, row => SoldeVik.TelroDor.Internal.SelfHolder0063.dvwg(row)), id => id))
                                    {
                                        SoldeVik.TelroDor.Internal.SingletonHolder386.eiym(retVal, SoldeVik.TelroDor.Internal.SingletonHolder389.eiys(tableItem, relatedId));
                                    }
                                }
                            }
                        }

                        if (found)
                        {
                            continue;
                        }

                        var relatedRows = isOrigin
                            ? SoldeVik.TelroDor.Internal.SingletonHolder384.eiyi(relationshipClass, whv.dspq(new long[] { featureId }))
                            : SoldeVik.TelroDor.Internal.SingletonHolder383.eiyg(relationshipClass, whv.dspq(new long[] { featureId }));

                        if (SoldeVik.TelroDor.Internal.SingletonHolder385.eiyk(relatedRows) == 0)
                        {
                            continue;
                        }

                        var relatedTable = geodatabase.OpenDataset<ArcGIS.Core.Data.Table>(relatedName);

                        if (relatedTable is ArcGIS.Core.Data.FeatureClass featureClass)
                        {
                            SoldeVik.TelroDor.Internal.FeatureClassItem classItem = SoldeVik.TelroDor.Internal.SingletonHolder390.eiyu(featureClass)
                                ? SoldeVik.TelroDor.Internal.SingletonHolder394.eizc(featureClass)
                                : (SoldeVik.TelroDor.Internal.SingletonHolder391.eiyw(featureClass) ? SoldeVik.TelroDor.Internal.SingletonHolder393.eiza(featureClass) : SoldeVik.TelroDor.Internal.SingletonHolder392.eiyy(featureClass));

                            foreach (var relatedId in System.Linq.Enumerable.OrderBy(System.Linq.Enumerable.Select(relatedRows, row => SoldeVik.TelroDor.Internal.SelfHolder0063.dvwg(row)), id => id))
                            {
                                SoldeVik.TelroDor.Internal.SingletonHolder386.eiym(retVal, SoldeVik.TelroDor.Internal.SingletonHolder395.eize(classItem, relatedId));
                            }

                            continue;
                        }

                        if (SoldeVik.TelroDor.Internal.InstanceHolder02414.dsyc(relatedTable) != ArcGIS.Core.Data.DatasetType.Table)
                        {
                            continue;
                        }

                        var relatedTableItem = SoldeVik.TelroDor.Internal.SingletonHolder396.eizg(relatedTable);

                        foreach (var relatedId in System.Linq.Enumerable.OrderBy(System.Linq.Enumerable.Select(relatedRows, row => SoldeVik.TelroDor.Internal.SelfHolder0063.dvwg(row)), id => id))
                        {
                            SoldeVik.TelroDor.Internal.SingletonHolder386.eiym(retVal, SoldeVik.TelroDor.Internal.SingletonHolder397.eizi(relatedTableItem, relatedId));
                        }
                    }
                }
            }

            return retVal;
        }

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

                    var parent = SoldeVik.TelroDor.Internal.Slot496.cpue(layer);
                    var retVal = SoldeVik.TelroDor.Internal.SingletonHolder222.eilw();

                    foreach (var feature in wht.dspm(dataconnectionSource))
                    {
                        using (feature)
                        {
                            SoldeVik.TelroDor.Internal.SingletonHolder386.eiym(retVal, SoldeVik.TelroDor.Internal.SingletonHolder307.eisk(parent, SoldeVik.TelroDor.Internal.SelfHolder0063.dvwg(feature)));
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

                    var parent = SoldeVik.TelroDor.Internal.SingletonHolder312.eisu(table);
                    var retVal = SoldeVik.TelroDor.Internal.SingletonHolder222.eilw();

                    foreach (var feature in wht.dspm(dataconnectionSource))
                    {
                        using (feature)
                        {
                            SoldeVik.TelroDor.Internal.SingletonHolder386.eiym(retVal, SoldeVik.TelroDor.Internal.SingletonHolder389.eiys(parent, SoldeVik.TelroDor.Internal.SelfHolder0063.dvwg(feature)));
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

        private ArcGIS.Core.Data.RowCursor Search(ArcGIS.Desktop.Mapping.IDisplayTable table, string featureDataset, string targetFeatureDataset)
        {
            try
            {
                var fields = global::FieldsProvider.drgy(table);
                ArcGIS.Core.Data.Field field = fields == null ? null : System.Linq.Enumerable.FirstOrDefault(fields, arg => SoldeVik.TelroDor.Internal.SingletonHolder2835.cobp(SoldeVik.TelroDor.Internal.FieldNameFactory.drse(arg), targetFeatureDataset));

                if (field == null)
                {
                    return null;
                }

                var inspector = new ArcGIS.Desktop.Editing.Attributes.Inspector();
                SoldeVik.TelroDor.Internal.SingletonHolder365.eiww(inspector, SoldeVik.TelroDor.Internal.SingletonHolder218.eilo(this), SoldeVik.TelroDor.Internal.SingletonHolder180.eiiq(this));
                var isString = SoldeVik.TelroDor.Internal.FieldDefinitionResolver.drsg(field) == ArcGIS.Core.Data.FieldType.String;
                var columnPrefix = isString ? "{" : string.Empty;
                object value = SoldeVik.TelroDor.Internal.SingletonHolder400.eizo(inspector, featureDataset);

                if (isString && value is string text)
                {
                    value = text.Replace("'", "''");
                }

                return whs.dspk(table, new ArcGIS.Core.Data.QueryFilter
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
            var layer = SoldeVik.TelroDor.Internal.SingletonHolder366.eiwy(this);

            if (layer is null)
            {
                return null;
            }

            return SoldeVik.TelroDor.Internal.Slot336.cphw(SoldeVik.TelroDor.Internal.SingletonHolder401.eizq(layer, whv.dspq(new[] { SoldeVik.TelroDor.Internal.SingletonHolder180.eiiq(this) })), 0);
        }

        private bool mapMemberSelectionContainsObject()
        {
            var layer = SoldeVik.TelroDor.Internal.SingletonHolder366.eiwy(this);

            if (layer is null)
            {
                return false;
            }

            using var selection = SoldeVik.TelroDor.Internal.InstanceHolder06312.dtbc(layer);

            return selection is not null && System.Linq.Enumerable.Contains(SoldeVik.TelroDor.Internal.InstanceHolder337.ebhu(selection), SoldeVik.TelroDor.Internal.SingletonHolder180.eiiq(this));
        }

        private SoldeVik.TelroDor.Internal.IFeatureRecord[] GetRelatedRecords()
        {
            if (SoldeVik.TelroDor.Internal.SingletonHolder218.eilo(this) == null)
            {
                return null;
            }

            var mapView = SoldeVik.TelroDor.Internal.SingletonHolder1075.cnob();
            var map = mapView == null ? null : SoldeVik.TelroDor.Internal.SingletonHolder1085.cnod(mapView);

            if (map == null)
            {
                return null;
            }

            SoldeVik.TelroDor.Internal.SingletonHolder219.eilq(IgnoredNames);

            var layers = System.Linq.Enumerable.ToArray(System.Linq.Enumerable.OfType<ArcGIS.Desktop.Mapping.BasicFeatureLayer>(SoldeVik.TelroDor.Internal.SingletonHolder1435.cnqv(map)));
            var tables = SoldeVik.TelroDor.Internal.SingletonHolder1445.cnqx(map);
            var tableDefinition = SoldeVik.TelroDor.Internal.SingletonHolder02112.drke(SoldeVik.TelroDor.Internal.SingletonHolder402.eizs(this));
            var dataconnection = SoldeVik.TelroDor.Internal.SingletonHolder220.eils(SoldeVik.TelroDor.Internal.MapMemberConnectionResolver.dssk(SoldeVik.TelroDor.Internal.SingletonHolder402.eizs(this)));
            var sourceRelationships = SoldeVik.TelroDor.Internal.SingletonHolder377.eixu(tableDefinition);
            var retVal = SoldeVik.TelroDor.Internal.SingletonHolder222.eilw();

            foreach (var layer in layers)
            {
                SoldeVik.TelroDor.Internal.SingletonHolder224.eima(retVal, SoldeVik.TelroDor.Internal.SingletonHolder223.eily(this, layer, sourceRelationships, dataconnection));
            }

            foreach (var table in tables)
            {
                if ((object)table != SoldeVik.TelroDor.Internal.SingletonHolder402.eizs(this))
                {
                    SoldeVik.TelroDor.Internal.SingletonHolder224.eima(retVal, SoldeVik.TelroDor.Internal.SingletonHolder227.eimg(this, table, sourceRelationships, dataconnection));
                }
            }

            using (var table = SoldeVik.TelroDor.Internal.SingletonHolder388.eiyq(SoldeVik.TelroDor.Internal.SingletonHolder402.eizs(this)))
            {
                SoldeVik.TelroDor.Internal.SingletonHolder224.eima(retVal, SoldeVik.TelroDor.Internal.SingletonHolder228.eimi(this, table, SoldeVik.TelroDor.Internal.SingletonHolder180.eiiq(this), layers, tables));
            }

            return SoldeVik.TelroDor.Internal.SingletonHolder229.eimk(retVal);
        }

        #region Get Attributes

        private SoldeVik.TelroDor.Internal.IFieldInfo[] ReadAttributes()
        {
            if (Inspector == null)
            {
                return null;
            }

            try
            {
                attributes = null;
                SoldeVik.TelroDor.Internal.SingletonHolder183.eiiw(this);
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
            var field = SoldeVik.TelroDor.Internal.SingletonHolder404.eizw(this, Inspector, attribute);
            SoldeVik.TelroDor.Internal.SingletonHolder405.eizy(field, System.Linq.Enumerable.Any(IgnoredNames, exception =>
                SoldeVik.TelroDor.Internal.CaseInsensitiveComparer.cvbq(exception, SoldeVik.TelroDor.Internal.SingletonHolder129.eies(attribute), System.StringComparison.OrdinalIgnoreCase) == 0
                || SoldeVik.TelroDor.Internal.CaseInsensitiveComparer.cvbq(exception, System.Linq.Enumerable.Last(SoldeVik.TelroDor.Internal.StaticInstanceHolder095.cqcy(SoldeVik.TelroDor.Internal.SingletonHolder129.eies(attribute), '.', System.StringSplitOptions.None)), System.StringComparison.OrdinalIgnoreCase) == 0));
            return field;
        }

        #endregion Get Attributes

        #region Attachments

        private bool Validate()
        {
            if (SoldeVik.TelroDor.Internal.SingletonHolder366.eiwy(this) == null)
            {
                return false;
            }

            try
            {
                var displayTableSource = global::DisplayTableHelper.drig(SoldeVik.TelroDor.Internal.SingletonHolder366.eiwy(this));
                using var table = displayTableSource == null ? null : SoldeVik.TelroDor.Internal.MapTableResolver.drqy(displayTableSource);

                if (table == null)
                {
                    return false;
                }

                return abpl.edek(table);
            }
            catch
            {
                return false;
            }
        }

        private string GetSaveParameter()
        {
            var displayTableSource = global::DisplayTableHelper.drig(SoldeVik.TelroDor.Internal.SingletonHolder366.eiwy(this));
            using var table = displayTableSource == null ? null : SoldeVik.TelroDor.Internal.MapTableResolver.drqy(displayTableSource);

            var parameter = table is not null && !abpl.edek(table)
                ? SoldeVik.TelroDor.Internal.InstanceHolder13812.dtgw(table)
                : null;

            return parameter;
        }

        private bool HasChanges()
        {
            if (SoldeVik.TelroDor.Internal.SingletonHolder366.eiwy(this) == null)
            {
                return false;
            }

            try
            {
                var displayTableSource = global::DisplayTableHelper.drig(SoldeVik.TelroDor.Internal.SingletonHolder366.eiwy(this));
                using var table = displayTableSource == null ? null : SoldeVik.TelroDor.Internal.MapTableResolver.drqy(displayTableSource);

                if (table == null)
                {
                    return false;
                }

                if (!abpl.edek(table))
                {
                    return false;
                }

                using var row = SoldeVik.TelroDor.Internal.SingletonHolder181.eiis(table, SoldeVik.TelroDor.Internal.SingletonHolder180.eiiq(this));

                if (row == null)
                {
                    return false;
                }

                return SoldeVik.TelroDor.Internal.SingletonHolder406.ejaa(ablc.ecvs(row, null, true)) > 0;
            }
            catch
            {
                return false;
            }
        }

        private SoldeVik.TelroDor.Internal.AttachmentContent[] GetChoices()
        {
            if (SoldeVik.TelroDor.Internal.SingletonHolder366.eiwy(this) == null)
            {
                return null;
            }

            try
            {
                var displayTableSource = global::DisplayTableHelper.drig(SoldeVik.TelroDor.Internal.SingletonHolder366.eiwy(this));
                using var table = displayTableSource == null ? null : SoldeVik.TelroDor.Internal.MapTableResolver.drqy(displayTableSource);

                if (table == null)
                {
                    return null;
                }

                if (!abpl.edek(table))
                {
                    return null;
                }

                using var row = SoldeVik.TelroDor.Internal.SingletonHolder181.eiis(table, SoldeVik.TelroDor.Internal.SingletonHolder180.eiiq(this));

                if (row == null)
                {
                    return null;
                }

                var rowAttachments = ablc.ecvs(row, null, false);
                var attachments = SoldeVik.TelroDor.Internal.SingletonHolder407.ejac(SoldeVik.TelroDor.Internal.SingletonHolder406.ejaa(rowAttachments));

                foreach (var attachment in rowAttachments)
                {
                    using (attachment)
                    {
                        SoldeVik.TelroDor.Internal.SingletonHolder409.ejag(attachments, SoldeVik.TelroDor.Internal.SingletonHolder408.ejae(attachment));
                    }
                }

                return SoldeVik.TelroDor.Internal.SingletonHolder410.ejai(attachments);
            }
            catch
            {
                return null;
            }
        }

        #endregion Attachments
    }
}
