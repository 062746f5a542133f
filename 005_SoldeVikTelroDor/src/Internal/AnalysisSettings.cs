/*
 * Holds one export's options: the data source, whether only selected features count, and the field
 * names; FeatureTaskRunner passes them into an export request.
 */
using System.Collections.Generic;

namespace SoldeVik.TelroDor.Internal
{
    /// <summary>Параметры выгрузки</summary>
    internal sealed class AnalysisSettings
    {
        private DataSource m_layer;
        private IReadOnlyList<string> m_fieldNames;
        // Использовать только выделенные объекты
        private bool m_useSelection = true;

        /// <summary>Источник данных</summary>
        public DataSource Layer
        {
            get { return m_layer; }
            set { m_layer = value; }
        }

        // Использовать только выделенные объекты
        public bool UseSelection
        {
            get { return m_useSelection; }
            set { m_useSelection = value; }
        }

        public IReadOnlyList<string> FieldNames
        {
            get { return m_fieldNames; }
            set { m_fieldNames = value; }
        }
    }
}
