/*
 * Extension methods for ArcGIS Pro map members that check visibility and connection status by
 * walking up the parent chain, read fields and features through a layer's table or a row cursor,
 * and edit a feature layer's CIM definition to change its definition query and definition filters.
 * Each definition edit reads the layer's CIM definition, changes it and writes it back with
 * SetDefinition. Most methods reject a null layer but catch any other exception and send it to
 * debug output. Callers then get null or an unchanged layer instead of an error. No state is kept
 * between calls.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using ArcGIS.Core.CIM;
using ArcGIS.Core.Data;
using ArcGIS.Desktop.Mapping;
using ArcGIS.Desktop.Internal.Mapping;

namespace SoldeVik.TelroDor.Tools.Utilities
{
    public static class LayerUtilities
    {

        /// <summary>
        /// Returns false as soon as the layer itself is hidden. Otherwise, when the parent is a
        /// CompositeLayer, the answer comes from that parent's IsLayerVisible, and a layer whose
        /// parent is not a CompositeLayer counts as visible.
        /// </summary>
        public static bool IsVisibleWithParents(this Layer layer)
        {
            if (!layer.IsVisible)
                return false;
            else if (layer.Parent is CompositeLayer parent)
                return parent.IsLayerVisible();
            return true;
        }

        public static IEnumerable<Field> GetFields(this FeatureLayer featureLayer)
        {
            if (featureLayer is null)
                throw new ArgumentNullException(nameof(featureLayer));

            var table = featureLayer.GetTable();

            // Each step falls back to null, so a layer with no table or no definition yields an
            // empty sequence rather than null, and callers can enumerate the result without a
            // check.
            var tableDefinition = (table == null) ? null : table.GetDefinition();

            IEnumerable<Field> fields = (tableDefinition == null) ? null : tableDefinition.GetFields();

            if (fields is null)
                fields = Enumerable.Empty<Field>();

            return fields;
        }

        /// <summary>
        /// This is an iterator, so nothing runs until enumeration starts, including the null check
        /// and the cursor search. A null layer therefore throws on the first MoveNext, not at the
        /// call.
        /// </summary>
        public static IEnumerable<Feature> GetFeatures(this FeatureLayer featureLayer, QueryFilter filter = null, bool onlySelected=false, bool recycling=false)
        {

            if (featureLayer is null)
                throw new ArgumentNullException(nameof(featureLayer));

            if (filter is null)
                filter = new QueryFilter();

            // The recycling flag only reaches the selection search; the plain layer search ignores
            // it. With a recycling cursor the same row object may be reused, so a Feature should
            // not be kept past the next item.
            RowCursor rows = (onlySelected)? featureLayer.GetSelection().Search(filter,recycling) : featureLayer.Search(filter);
            try
            {
                while (rows.MoveNext())
                    yield return (Feature)rows.Current;

            }
            finally
            {
                rows.Dispose();
            }

        }

        /// <summary>
        /// The name match uses string ==, which is ordinal and case-sensitive, and only the first
        /// match is returned. The result is null when nothing matches or the lookup throws.
        /// </summary>
        public static CIMDefinitionFilter GetDefinitionFilterByName(this FeatureLayer featureLayer, string filterName) 
        {
            if (featureLayer is null)
                throw new ArgumentNullException(nameof(featureLayer));
            try
            {
                return featureLayer.GetDefinitionFilters().FirstOrDefault((a) => (a.Name == filterName));
            }
            catch(Exception e)
            {
                Debug.WriteLine(e);
            }
            return null;
        }

        /// <summary>
        /// Same lookup as by name, but against each filter's DefinitionExpression, compared exactly
        /// as text.
        /// </summary>
        public static CIMDefinitionFilter GetDefinitionFilterByExpression(this FeatureLayer featureLayer, string expression)
        {
            if (featureLayer is null)
                throw new ArgumentNullException(nameof(featureLayer));
            try
            {
                return featureLayer.GetDefinitionFilters().FirstOrDefault((a) => (a.DefinitionExpression == expression));
            }
            catch (Exception e)
            {
                Debug.WriteLine(e);
            }
            return null;
        }

        public static ConnectionStatus GetStatus(this MapMember mapMember)
        {
            // Standalone tables report their own status. A layer whose status is Broken hands off
            // to its parent layer, recursively, so a broken sublayer inside a connected parent
            // reports the parent's status. A broken layer with no parent layer stays Broken.
            ConnectionStatus connectionStatus = default;
            // Check for StandaloneTable first 
            if (mapMember is StandaloneTable mapTable)
                return mapTable.ConnectionStatus;

            if (mapMember is Layer layer)
            {
                connectionStatus = layer.ConnectionStatus;
                //If broken see if the parent layer is connected
                if (connectionStatus == ConnectionStatus.Broken) 
                {
                    if (layer.Parent is Layer parentLayer)
                        return parentLayer.GetStatus();
                }
                return connectionStatus;
            }
            return mapMember.ConnectionStatus;
        }

        /// <summary>
        /// Applies the definition query to the FeatureLayer, clearing it when the expression is empty.
        /// </summary>
        /// <param name="featureLayer"> The FeatureLayer </param>
        /// <param name="definitionExpression"> The SQL where clause</param>
        public static void SetDefinitionQueryEx(this FeatureLayer featureLayer, string definitionExpression)
        {
            if (featureLayer is null)
                throw new ArgumentNullException(nameof(featureLayer));
            try
            {
                // An empty expression clears both the cached and the regular definition query
                // directly in the CIM, while a non-empty one goes through SetDefinitionQuery.
                if (string.IsNullOrEmpty(definitionExpression))
                {
                    var definition = (CIMFeatureLayer)featureLayer.GetDefinition();

                    definition.FeatureTable.FeatureCacheDefinitionQuery = null;
                    definition.FeatureTable.DefinitionExpression = null;

                    featureLayer.SetDefinition(definition);
                    return;
                }

                   featureLayer.SetDefinitionQuery(definitionExpression);

            }
            catch (Exception e)
            {
                Debug.WriteLine(e);
            }
        }

        public static void RemoveDefinitionFilterByName(this FeatureLayer featureLayer, string  filterName)
        {
            if (featureLayer is null)
                throw new ArgumentNullException(nameof(featureLayer));
            try
            {
                var layerDefn = (CIMFeatureLayer)featureLayer.GetDefinition();
                // Keeps every filter whose Name differs, so every filter with that name is
                // removed. When none match, the unchanged list is still written back.
                var definitionFilters = layerDefn.DefinitionFilters.Where((a) => (a.Name != filterName)).ToArray();
                layerDefn.FeatureTable.DefinitionFilters = definitionFilters;
                featureLayer.SetDefinition(layerDefn);
            }
            catch (Exception e)
            {
                Debug.WriteLine(e);
            }
        }

        /// <summary>
        /// Removes the definition filter from the FeatureLayer.
        /// </summary>
        /// <param name="featureLayer"> The FeatureLayer </param>
        public static void RemoveDefinitionFilter(this FeatureLayer featureLayer, CIMDefinitionFilter filter)
        {
            if (featureLayer is null)
                throw new ArgumentNullException(nameof(featureLayer));
            try
            {
                var layerDefn = (CIMFeatureLayer)featureLayer.GetDefinition();
                // Matching uses != against the given object, so which entries are dropped depends
                // on how CIMDefinitionFilter compares for equality.
                var definitionFilters = layerDefn.DefinitionFilters.Where((a) => (a != filter)).ToArray();
                layerDefn.FeatureTable.DefinitionFilters = definitionFilters;
                featureLayer.SetDefinition(layerDefn);
            }
            catch (Exception e)
            {
                Debug.WriteLine(e);
            }
        }
        /// <summary>
        /// Removes the named Layer from the map
        /// </summary>
        /// <param name="layer"> The FeatureLayer</param>
        public static void Remove(this Layer layer)
        {

            if (layer is null)
                throw new ArgumentNullException(nameof(layer));

            try
            {
                //Can only remove layers at the map root and from group layers so check parent is an editable container

                if (!(layer.Parent is ILayerContainerEdit parent))
                    return;
                parent.RemoveLayer(layer);
            }
            catch (Exception e)
            {
                Debug.WriteLine(e, $"{nameof(LayerUtilities)}.{nameof(Remove)} [{layer}]");
            }
        }

        public static int GetDisplayFieldIndex(this FeatureLayer featureLayer)
        {
            if (featureLayer is null)
                throw new ArgumentNullException(nameof(featureLayer));
            var displayfieldName = featureLayer.GetDisplayFieldName();
            // A layer with no display field name gives -1 without touching its table; otherwise
            // the index comes from FindField on the table definition.
            if (string.IsNullOrEmpty(displayfieldName))
                return -1;
            return featureLayer.GetTable().GetDefinition().FindField(displayfieldName);

        }
        public static string GetDisplayFieldName(this FeatureLayer featureLayer)
        {
            if (featureLayer is null)
                throw new ArgumentNullException(nameof(featureLayer));
            // Returns null when the definition is not a CIMFeatureLayer or has no feature table.
            var cimFeatureLayer = featureLayer.GetDefinition() as CIMFeatureLayer;
            var cimFeatureTable = cimFeatureLayer == null ? null : cimFeatureLayer.FeatureTable;
            if (cimFeatureTable == null)
                return null;
            return cimFeatureTable.DisplayField;
        }

    }


}
