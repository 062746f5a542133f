/*
 * Serves standalone tables. Selectability and editability are read from the table on every access,
 * the geometry stays Unknown, and attachment support is checked once, at construction.
 */
using ArcGIS.Desktop.Mapping;
using SoldeVik.TelroDor.Core;
using SoldeVik.TelroDor.Objects;

namespace SoldeVik.TelroDor.Tools.IdentifyPro
{
    /// <summary>
    /// A standalone table in the TOC.
    /// </summary>
    public sealed class StandaloneTableTocItem : MapMemberTocItem
    {
        private readonly StandaloneTable _layer;

        internal StandaloneTableTocItem(StandaloneTable layer) : base(layer)
        {
            _layer = layer;
            SupportsAttachments = XTable.DatasetSupportsAttachments(layer);
        }

        /// <summary>
        /// Holds the same object as the base property. Equals below therefore compares the same
        /// table, but only against other table entries.
        /// </summary>
        internal new StandaloneTable UnderlyingObject => _layer;

        /// <inheritdoc />
        public override bool IsSelectable => _layer.XGetSelectable();

        /// <inheritdoc />
        public override bool IsEditable => _layer.XGetEditable();

        /// <inheritdoc />
        public override bool Equals(object obj) => obj is StandaloneTableTocItem f && _layer.Equals(f.UnderlyingObject);

        /// <inheritdoc />
        public override int GetHashCode() => _layer.GetHashCode();
    }
}
