/*
 * Mutable pair of one shape and its attribute values keyed by FieldCode; both start null until
 * set.
 */
using ArcGIS.Core.Geometry;
using System.Collections.Generic;

namespace SoldeVik.TelroDor.Internal
{
    internal sealed class GeometryState
    {
        private ArcGIS.Core.Geometry.Geometry geometry;
        private System.Collections.Generic.Dictionary<FieldCode, object> attributes;

        internal ArcGIS.Core.Geometry.Geometry Geometry { get => this.geometry; set => this.geometry = value; }
        /// <summary>
        /// Stores the caller's dictionary itself, not a copy, so edits through either reference are
        /// shared.
        /// </summary>
        internal System.Collections.Generic.Dictionary<FieldCode, object> Attributes { get => this.attributes; set => this.attributes = value; }
    }
}
