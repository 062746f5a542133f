/*
 * Manages a layer's named definition queries and which one is active, for feature layers and
 * standalone tables, through the overrides of MapPropertyBase. Detach captures the layer's current
 * queries and active name as a snapshot that RestorePreviousState later reapplies. ReadValues
 * copies the live queries into the working fields and a dictionary, and ApplyValues loads edited
 * values back from such a dictionary. IsSupported then replaces the layer's queries with the
 * working set. ClearState resets both the working fields and the snapshot fields.
 */
using ArcGIS.Core.Data.Exceptions;
using ArcGIS.Desktop.Core;
using ArcGIS.Desktop.Mapping;
using log4net;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows;
using SoldeVik.TelroDor.Tools;
using SoldeVik.TelroDor.Tools.LayerProperties;

namespace SoldeVik.TelroDor.Internal
{
    internal sealed class DefinitionQueryFilter : MapPropertyBase
    {
        /// <summary>
        /// Key passed to the base constructor to identify this property.
        /// </summary>
        public const string DefinitionQueryKey = "DEFINITION_QUERY";

        /// <summary>
        /// Dictionary key under which ReadValues stores the wrapped query list and ApplyValues
        /// reads it back.
        /// </summary>
        protected const string DefinitionFiltersJsonKey = "DEFINITION_FILTERS_JSON";

        protected const string ActiveFilterNameKey = "ACTIVE_DEFINITION_FILTER_NAME";

        /// <summary>
        /// Working set of queries, filled by ReadValues or ApplyValues and pushed onto the layer by
        /// IsSupported.
        /// </summary>
        private IReadOnlyList<DefinitionQueryWrapper> m_queries;

        /// <summary>
        /// Snapshot taken by Detach and consumed only by RestorePreviousState.
        /// </summary>
        private IReadOnlyList<DefinitionQueryWrapper> _originalQueries;

        private string m_activeFilterName;

        private string m_originalactiveFilterName;

        public DefinitionQueryFilter() : base(DefinitionQueryKey)
        {
        }

        public override string Caption => Properties.Resources.QueryProperties;

        public override bool CanSelect(MapMember layer) => layer is FeatureLayer || layer is StandaloneTable;

        public override bool CanHandle_ChangeSet(MapMember layer) => (layer is FeatureLayer) || (layer is StandaloneTable);

        public override bool CanDelete(MapMember layer) => (layer is FeatureLayer) || (layer is StandaloneTable);

        /// <summary>
        /// Despite its name, this writes state to the layer: it replaces all of its queries with
        /// the working set and returns false only for members that are neither a FeatureLayer nor a
        /// StandaloneTable.
        /// </summary>
        protected override bool IsSupported(MapMember layer)
        {
            if (layer is FeatureLayer fl)
            {
                // A null working list becomes an empty array, so the next call clears every query
                // from the layer.
                var definitionQueries = m_queries?.Select(q => new DefinitionQuery(q.Name, q.WhereClause)).ToArray() ?? new DefinitionQuery[0];
                fl.RemoveAllDefinitionQueries();
                if (definitionQueries.Length != 0)
                    fl.SetDefinitionQueries(definitionQueries);
                // The active query is set only if one of the queries just applied carries that
                // name. With queries "A" and "B" and active name "B", B becomes active; with
                // active name "C", no query is activated.
                if (!string.IsNullOrEmpty(m_activeFilterName) && definitionQueries.Any(HasQueryWithActiveFilterName))
                    fl.SetActiveDefinitionQuery(m_activeFilterName);
            }
            else if (layer is StandaloneTable st)
            {
                var definitionQueries = m_queries?.Select(q => new DefinitionQuery(q.Name, q.WhereClause)).ToArray() ?? new DefinitionQuery[0];
                st.RemoveAllDefinitionQueries();
                if (definitionQueries.Length != 0)
                    st.SetDefinitionQueries(definitionQueries);
                // This predicate compares against the same working active name as the
                // feature-layer branch.
                if (!string.IsNullOrEmpty(m_activeFilterName) && definitionQueries.Any(HasOriginalQueryWithActiveFilterName))
                    st.SetActiveDefinitionQuery(m_activeFilterName);
            }
            else
                return false;

            return true;
        }

        /// <summary>
        /// Calls Select on the snapshot without a null check, so it relies on Detach having run
        /// first. Unlike IsSupported, it does not check that the saved active name matches a saved
        /// query.
        /// </summary>
        protected override void RestorePreviousState(MapMember layer)
        {
            if (layer is FeatureLayer fl)
            {
                var definitionQueries = _originalQueries.Select(q => new DefinitionQuery(q.Name, q.WhereClause)).ToArray();
                fl.RemoveAllDefinitionQueries();
                if (definitionQueries.Length != 0)
                    fl.SetDefinitionQueries(definitionQueries);
                if (!string.IsNullOrEmpty(m_originalactiveFilterName))
                    fl.SetActiveDefinitionQuery(m_originalactiveFilterName);
            }
            else if (layer is StandaloneTable st)
            {
                var definitionQueries = _originalQueries.Select(q => new DefinitionQuery(q.Name, q.WhereClause)).ToArray();
                st.RemoveAllDefinitionQueries();
                if (definitionQueries.Length != 0)
                    st.SetDefinitionQueries(definitionQueries);
                if (!string.IsNullOrEmpty(m_originalactiveFilterName))
                    st.SetActiveDefinitionQuery(m_originalactiveFilterName);
            }
        }

        protected override void Detach(MapMember layer)
        {
            if (layer is FeatureLayer fl)
            {
                var activeQuery = fl.ActiveDefinitionQuery;
                m_originalactiveFilterName = activeQuery?.Name;
                // Wrapping each query into a new array gives a snapshot that later edits to
                // m_queries do not touch.
                _originalQueries = fl.GetDefinitionQueries().Select(q => new DefinitionQueryWrapper(q)).ToArray();
            }
            else if (layer is StandaloneTable st)
            {
                var activeQuery = st.ActiveDefinitionQuery;
                m_originalactiveFilterName = activeQuery?.Name;
                _originalQueries = st.GetDefinitionQueries().Select(q => new DefinitionQueryWrapper(q)).ToArray();
            }
        }

        /// <summary>
        /// Returns false without touching the dictionary for unsupported members.
        /// </summary>
        protected override bool ReadValues(MapMember layer, Dictionary<string, object> collection)
        {
            if (layer is FeatureLayer fl)
            {
                var activeQuery = fl.ActiveDefinitionQuery;
                m_activeFilterName = activeQuery?.Name;
                m_queries = fl.GetDefinitionQueries().Select(q => new DefinitionQueryWrapper(q)).ToArray();

                // Dictionary.Add throws if either key is already present, so the collection passed
                // in must not hold these keys yet.
                collection.Add(DefinitionFiltersJsonKey, m_queries);
                collection.Add(ActiveFilterNameKey, m_activeFilterName);
            }
            else if (layer is StandaloneTable st)
            {
                var activeQuery = st.ActiveDefinitionQuery;
                m_activeFilterName = activeQuery?.Name;
                m_queries = st.GetDefinitionQueries().Select(q => new DefinitionQueryWrapper(q)).ToArray();

                collection.Add(DefinitionFiltersJsonKey, m_queries);
                collection.Add(ActiveFilterNameKey, m_activeFilterName);
            }
            else
                return false;

            return true;
        }

        /// <summary>
        /// Any failure while reading or casting an entry is logged and reported as false. If only
        /// the second read fails, m_queries has already been replaced.
        /// </summary>
        protected override bool ApplyValues(IReadOnlyDictionary<string, object> collection)
        {
            try
            {
                m_queries = (IReadOnlyList<DefinitionQueryWrapper>)DictionaryReader.Read(collection, DefinitionFiltersJsonKey);
                m_activeFilterName = (string)DictionaryReader.Read(collection, ActiveFilterNameKey);
            }
            catch (Exception ex)
            {
                Log.Error(ex, ex.Message);
                return false;
            }

            return true;
        }

        /// <summary>
        /// Resets the snapshot as well, so RestorePreviousState needs a new Detach after this call.
        /// </summary>
        protected override void ClearState()
        {
            m_queries = CreateDefault<IReadOnlyList<DefinitionQueryWrapper>>();
            _originalQueries = CreateDefault<IReadOnlyList<DefinitionQueryWrapper>>();
            m_activeFilterName = CreateDefault<string>();
            m_originalactiveFilterName = CreateDefault<string>();
            base.ClearState();
        }

        /// <summary>
        /// Uses string Equals, so the match is exact and case-sensitive.
        /// </summary>
        private bool HasQueryWithActiveFilterName(DefinitionQuery query) => query.Name.Equals(m_activeFilterName);

        private bool HasOriginalQueryWithActiveFilterName(DefinitionQuery query) => query.Name.Equals(m_activeFilterName);
    }
}
