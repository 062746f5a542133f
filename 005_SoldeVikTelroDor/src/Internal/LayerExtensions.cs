/*
 * Extension helpers for ArcGIS Pro map members: walking layer trees, reading features through
 * cursors, finding, setting and removing definition queries and filters, removing layers and
 * tables from their containers, and comparing data sources. Most writes read the layer's CIM
 * definition, change it and pass it back with SetDefinition, because edits to that object only
 * take effect once written back. Most read and write helpers catch exceptions, log them through
 * Logger and return null or nothing, so callers see failures only as missing results.
 */
using ArcGIS.Core.CIM;
using ArcGIS.Core.Data;
using ArcGIS.Desktop.Mapping;
using System;
using System.Collections.Generic;
using System.Linq;
using SoldeVik.TelroDor.Utilities;

namespace SoldeVik.TelroDor.Internal {
    internal static class LayerExtensions {
        public static Boolean IsLayerEmpty(this Layer layer) {
            // A layer that fails the child check is always false; otherwise the result is true
            // unless its parent is a CompositeLayer that fails childLayersAreGrouped.
            if (!layer.isChildLayer()) { return false; }
            return !(layer.Parent is CompositeLayer parent) || parent.childLayersAreGrouped();
        }

        public static IEnumerable<MapMember> FlattenMapMembers(IEnumerable<MapMember> members) {
            // Each member is yielded before its descendants, and duplicates are not removed:
            // passing both a group and one of its children yields that child twice.
            foreach (var member in members) {
                yield return member;
                // CompositeLayerWithTables is tested before CompositeLayer because it derives from
                // it; in the other order the tables in a group would be skipped.
                if (member is CompositeLayerWithTables withTables) {
                    foreach (var child in withTables.GetMapMembersAsFlattenedList()) { yield return child; }
                } else if (member is CompositeLayer composite) {
                    foreach (var child in composite.GetLayersAsFlattenedList()) { yield return child; }
                }
            }
        }

        /// <summary>
        /// Because this is an iterator, the null check and the search only run on the first
        /// MoveNext, and the cursor is disposed when enumeration ends or the enumerator is
        /// disposed.
        /// </summary>
        public static IEnumerable<Feature> GetFeatures(this FeatureLayer layer, QueryFilter queryFilter = null, Boolean useAlternateCursor = false, Boolean useRecyclingCursor = false) {
            if (layer == null) { throw new ArgumentNullException(nameof(layer)); }
            if (queryFilter == null) { queryFilter = new QueryFilter(); }
            // The alternate path searches the underlying table, bypassing layer-level filtering
            // such as the definition query; the recycling flag only reaches that path, and with
            // recycling each feature should be used before moving on.
            using (var cursor = useAlternateCursor ? layer.GetTable().Search(queryFilter, useRecyclingCursor) : layer.Search(queryFilter)) {
                while (cursor.MoveNext()) {
                    yield return (Feature)cursor.Current;
                }
            }
        }

        public static DefinitionQuery FindDefinitionQueryByName(this FeatureLayer layer, String name) {
            if (layer is null) { throw new ArgumentNullException(nameof(layer)); }
            try {
                // Matching uses string ==, so it is ordinal and case-sensitive; null means either
                // no match or a logged read error.
                return layer.DefinitionQueries.FirstOrDefault(q => q.Name == name);
            } catch (Exception ex) {
                Logger.LogException(ex, Resources.ExReadDefQ);
            }
            return null;
        }

        public static DefinitionQuery FindDefinitionQueryByQuery(this FeatureLayer layer, String whereClause) {
            if (layer is null) { throw new ArgumentNullException(nameof(layer)); }
            try {
                return layer.DefinitionQueries.FirstOrDefault(q => q.WhereClause == whereClause);
            } catch (Exception ex) {
                Logger.LogException(ex, Resources.ExReadDefQ);
            }
            return null;
        }

        /// <summary>Gets the connection status.</summary>
        /// <param name="member">Layer to check.</param>
        /// <returns>The status of the member, or of its parent layer when the member itself is connected.</returns>
        public static ConnectionStatus GetStatus(this MapMember member) {
            if (member is StandaloneTable table) { return table.ConnectionStatus; }
            if (!(member is Layer layer)) { return member.ConnectionStatus; }
            var status = layer.ConnectionStatus;
            // The check recurses upward: a Connected child under a Broken parent returns Broken,
            // and only a fully Connected chain returns Connected.
            if (status == ConnectionStatus.Connected && layer.Parent is Layer parent) { return parent.GetStatus(); }
            return status;
        }

        public static void ApplyDefinitionQuery(this FeatureLayer layer, String whereClause) {
            if (layer == null) { throw new ArgumentNullException(nameof(layer)); }
            try {
                // A null or empty clause clears both the expression and its name through the CIM,
                // instead of passing an empty query.
                if (String.IsNullOrEmpty(whereClause)) {
                    var def = (CIMFeatureLayer)layer.GetDefinition();
                    def.FeatureTable.DefinitionExpression = null;
                    def.FeatureTable.DefinitionExpressionName = null;
                    layer.SetDefinition(def);
                } else {
                    layer.SetDefinitionQuery(whereClause);
                }
            } catch (Exception ex) {
                Logger.LogException(ex, Resources.ExWriteDefQ);
            }
        }

        public static void RemoveDefinitionFiltersByName(this FeatureLayer layer, String name) {
            if (layer == null) { throw new ArgumentNullException(nameof(layer)); }
            try {
                var def = (CIMFeatureLayer)layer.GetDefinition();
                // Every filter with the given name is dropped, not just the first, and the rest
                // keep their order.
                var filters = def.FeatureTable.DefinitionFilters.Where(f => f.Name != name);
                def.FeatureTable.DefinitionFilters = filters.ToArray();
                layer.SetDefinition(def);
            } catch (Exception ex) {
                Logger.LogException(ex, Resources.ExWriteDefQ);
            }
        }

        public static void RemoveDefinitionFilter(this FeatureLayer layer, CIMDefinitionFilter definition) {
            if (layer == null) { throw new ArgumentNullException(nameof(layer)); }
            try {
                var def = (CIMFeatureLayer)layer.GetDefinition();
                // Filters are kept by the != operator against the ones read from a fresh
                // definition.
                var filters = def.FeatureTable.DefinitionFilters.Where(i => i != definition);
                def.FeatureTable.DefinitionFilters = filters.ToArray();
                layer.SetDefinition(def);
            } catch (Exception ex) {
                Logger.LogException(ex, Resources.ExWriteDefQ);
            }
        }

        public static void Remove(this Layer layer) {
            if (layer == null) { throw new ArgumentNullException(nameof(layer)); }
            try {
                // When the parent is not an editable layer container, including when it is null,
                // the call does nothing.
                if (!(layer.Parent is ILayerContainerEdit parent)) { return; }
                parent.RemoveLayer(layer);
            } catch (Exception ex) {
                Logger.LogException(ex, Resources.ExRemoveLayer.Replace(Resources.tokenName, layer.name()));
            }
        }

        public static void Remove(this StandaloneTable table) {
            if (table == null) { throw new ArgumentNullException(nameof(table)); }
            try {
                if (!(table.Parent is IStandaloneTableContainerEdit parent)) { return; }
                parent.RemoveStandaloneTable(table);
            } catch (Exception ex) {
                Logger.LogException(ex, Resources.ExRemoveLayer.Replace(Resources.tokenName, table.name()));
            }
        }

        public static int GetDataSourceId(this FeatureLayer layer) {
            if (layer == null) { throw new ArgumentNullException(nameof(layer)); }
            var fieldName = layer.GetFeatureTableName();
            // Returns -1 when the CIM display field is missing; otherwise the FindField index,
            // which is also -1 when no field has that name.
            if (String.IsNullOrEmpty(fieldName)) { return -1; }
            return layer.GetTable().GetDefinition().FindField(fieldName);
        }

        public static String GetFeatureTableName(this FeatureLayer layer) {
            if (layer == null) { throw new ArgumentNullException(nameof(layer)); }
            var table = (layer.GetDefinition() as CIMFeatureLayer)?.FeatureTable;
            if (table == null) { return null; }
            return table.DisplayField;
        }

        public static Boolean DatasourceEquals(this FeatureLayer a, FeatureLayer b) {
            var da = a.datasource();
            var db = b.datasource();
            // Comparison is ordinal and ignores case, and two null data sources count as equal.
            return String.Equals(da, db, StringComparison.OrdinalIgnoreCase);
        }
    }
}
