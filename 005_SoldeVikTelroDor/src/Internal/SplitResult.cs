/*
 * Carries the output of ShapeFilter.FilterParts: accepted parts keyed by their index in the split,
 * and an outline polygon built from the rejected ones.
 */
using System.Collections.Generic;

using ArcGIS.Core.Geometry;

namespace SoldeVik.TelroDor.Internal
{
    /// <summary>Результат разделения полигона на части</summary>
    internal sealed class SplitResult
    {
        private Polygon m_outline;
        private Dictionary<int, Polygon> m_partsByIndex;

        public SplitResult()
        {
            Outline = null;
            // Starts with an empty dictionary so callers can add or read parts without a null
            // check.
            PartsByIndex = new Dictionary<int, Polygon>();
        }

        /// <summary>Полигон из неотделённых частей</summary>
        public Polygon Outline
        {
            get { return m_outline; }
            set { m_outline = value; }
        }

        public Dictionary<int, Polygon> PartsByIndex
        {
            get { return m_partsByIndex; }
            set { m_partsByIndex = value; }
        }
    }
}
