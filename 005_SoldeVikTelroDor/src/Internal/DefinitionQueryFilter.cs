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
        public const string DefinitionQueryKey = "DEFINITION_QUERY";

        protected const string DefinitionFiltersJsonKey = "DEFINITION_FILTERS_JSON";

        protected const string ActiveFilterNameKey = "ACTIVE_DEFINITION_FILTER_NAME";

        private IReadOnlyList<DefinitionQueryWrapper> m_queries;

        private IReadOnlyList<DefinitionQueryWrapper> _originalQueries;

        private string m_activeFilterName;

        private string m_originalactiveFilterName;

        public DefinitionQueryFilter() : base(DefinitionQueryKey)
        {
        }

        public override string Caption => Strings.QueryProperties;

        public override bool CanSelect(MapMember layer) => layer is FeatureLayer || layer is StandaloneTable;

        public override bool CanHandle_ChangeSet(MapMember layer) => (layer is FeatureLayer) || (layer is StandaloneTable);

        public override bool CanDelete(MapMember layer) => (layer is FeatureLayer) || (layer is StandaloneTable);

        protected override bool IsSupported(MapMember layer)
        {
            if (layer is FeatureLayer fl)
            {
                var definitionQueries = m_queries?.Select(q => new DefinitionQuery(q.Name, q.WhereClause)).ToArray() ?? new DefinitionQuery[0];
                fl.RemoveAllDefinitionQueries();
                if (definitionQueries.Length != 0)
                    fl.SetDefinitionQueries(definitionQueries);
                if (!string.IsNullOrEmpty(m_activeFilterName) && definitionQueries.Any(HasQueryWithActiveFilterName))
                    fl.ActivateDefinitionQuery(m_activeFilterName);
            }
            else if (layer is StandaloneTable st)
            {
                var definitionQueries = m_queries?.Select(q => new DefinitionQuery(q.Name, q.WhereClause)).ToArray() ?? new DefinitionQuery[0];
                st.RemoveAllDefinitionQueries();
                if (definitionQueries.Length != 0)
                    st.SetDefinitionQueries(definitionQueries);
                if (!string.IsNullOrEmpty(m_activeFilterName) && definitionQueries.Any(HasOriginalQueryWithActiveFilterName))
                    st.ActivateDefinitionQuery(m_activeFilterName);
            }
            else
                return false;

            return true;
        }

        protected override void RestorePreviousState(MapMember layer)
        {
            if (layer is FeatureLayer fl)
            {
                var definitionQueries = _originalQueries.Select(q => new DefinitionQuery(q.Name, q.WhereClause)).ToArray();
                fl.RemoveAllDefinitionQueries();
                if (definitionQueries.Length != 0)
                    fl.SetDefinitionQueries(definitionQueries);
                if (!string.IsNullOrEmpty(m_originalactiveFilterName))
                    fl.ActivateDefinitionQuery(m_originalactiveFilterName);
            }
            else if (layer is StandaloneTable st)
            {
                var definitionQueries = _originalQueries.Select(q => new DefinitionQuery(q.Name, q.WhereClause)).ToArray();
                st.RemoveAllDefinitionQueries();
                if (definitionQueries.Length != 0)
                    st.SetDefinitionQueries(definitionQueries);
                if (!string.IsNullOrEmpty(m_originalactiveFilterName))
                    st.ActivateDefinitionQuery(m_originalactiveFilterName);
            }
        }

        protected override void Detach(MapMember layer)
        {
            if (layer is FeatureLayer fl)
            {
                var activeQuery = fl.GetActiveDefinitionQuery();
                m_originalactiveFilterName = activeQuery?.Name;
                _originalQueries = fl.GetDefinitionQueries().Select(q => q.ToWrapper()).ToArray();
            }
            else if (layer is StandaloneTable st)
            {
                var activeQuery = st.GetActiveDefinitionQuery();
                m_originalactiveFilterName = activeQuery?.Name;
                _originalQueries = st.GetDefinitionQueries().Select(q => q.ToWrapper()).ToArray();
            }
        }

        protected override bool ReadValues(MapMember layer, Dictionary<string, object> collection)
        {
            if (layer is FeatureLayer fl)
            {
                var activeQuery = fl.GetActiveDefinitionQuery();
                m_activeFilterName = activeQuery?.Name;
                m_queries = fl.GetDefinitionQueries().Select(q => q.ToWrapper()).ToArray();

                collection.Add(DefinitionFiltersJsonKey, m_queries);
                collection.Add(ActiveFilterNameKey, m_activeFilterName);
            }
            else if (layer is StandaloneTable st)
            {
                var activeQuery = st.GetActiveDefinitionQuery();
                m_activeFilterName = activeQuery?.Name;
                m_queries = st.GetDefinitionQueries().Select(q => q.ToWrapper()).ToArray();

                collection.Add(DefinitionFiltersJsonKey, m_queries);
                collection.Add(ActiveFilterNameKey, m_activeFilterName);
            }
            else
                return false;

            return true;
        }

        protected override bool ApplyValues(IReadOnlyDictionary<string, object> collection)
        {
            try
            {
                m_queries = (IReadOnlyList<DefinitionQueryWrapper>)collection.AsPropertyCollection().GetRequired(DefinitionFiltersJsonKey);
                m_activeFilterName = (string)collection.AsPropertyCollection().GetRequired(ActiveFilterNameKey);
            }
            catch (Exception ex)
            {
                _log.Error(ex.Message, ex);
                return false;
            }

            return true;
        }

        protected override void ClearState()
        {
            m_queries = CreateDefault<IReadOnlyList<DefinitionQueryWrapper>>();
            _originalQueries = CreateDefault<IReadOnlyList<DefinitionQueryWrapper>>();
            m_activeFilterName = CreateDefault<string>();
            m_originalactiveFilterName = CreateDefault<string>();
            InitializeDefaults();
        }

        private bool HasQueryWithActiveFilterName(DefinitionQuery query) => query.Name.Equals(m_activeFilterName);

        private bool HasOriginalQueryWithActiveFilterName(DefinitionQuery query) => query.Name.Equals(m_activeFilterName);
    }
}
