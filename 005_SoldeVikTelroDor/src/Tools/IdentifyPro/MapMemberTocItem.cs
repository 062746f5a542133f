/*
 * Wraps an ArcGIS Pro map member so the identify tool can treat layers and tables alike as table
 * of contents entries. The base supplies the name, the validity, the wrapped object as Tag, and
 * equality by the wrapped member. Subclasses supply the selectability, editability, geometry kind
 * and attachment flag.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using ArcGIS.Desktop.Framework;
using ArcGIS.Desktop.Framework.Threading.Tasks;
using ArcGIS.Desktop.Mapping;
using SoldeVik.TelroDor.Core;
using SoldeVik.TelroDor.Objects.Geometry;

namespace SoldeVik.TelroDor.Tools.IdentifyPro
{
    /// <summary>
    /// Base class for things in the TOC.
    /// </summary>
    public abstract class MapMemberTocItem : ITocItem
    {
        private readonly MapMember _mapMember;
        /// <summary>
        /// Stays false unless a subclass sets it. The shown subclasses set it only in their
        /// constructors.
        /// </summary>
        private bool _supportsAttachments;
        private readonly object _tag;

        internal MapMemberTocItem(MapMember mapMember)
        {
            _tag = mapMember;
            _mapMember = mapMember;
        }

        internal MapMember UnderlyingObject => _mapMember;

        /// <inheritdoc />
        public string Name => _mapMember.Name;

        /// <inheritdoc />
        public virtual bool IsValid => _mapMember.ConnectionStatus != ConnectionStatus.Broken;

        /// <summary>
        /// These defaults apply to members that can't be selected or edited. Both shown subclasses
        /// override them.
        /// </summary>
        public virtual bool IsSelectable => false;
        public virtual bool IsEditable => false;

        public virtual GeometryType GeometryType => GeometryType.Unknown;

        /// <inheritdoc />
        public bool SupportsAttachments
        {
            get => _supportsAttachments;
            protected set => _supportsAttachments = value;
        }

        /// <inheritdoc />
        public Task<IReadOnlyDictionary<string, string>> GetDatasetInfo()
        {
            // This runs on the ArcGIS Pro queued worker thread, which data connection calls need.
            // Each returned pair becomes one dictionary entry, so a repeated key makes
            // ToDictionary throw.
            return QueuedTask.Run<IReadOnlyDictionary<string, string>>(() => _mapMember.GetDataConnection().XGetConnectionInfo().ToDictionary(i => i.Item1, i => i.Item2));
        }

        /// <inheritdoc />
        public object Tag => _tag;

        /// <inheritdoc />
        public override bool Equals(object obj) => obj is MapMemberTocItem m && _mapMember.Equals(m.UnderlyingObject);

        /// <inheritdoc />
        public override int GetHashCode() => _mapMember.GetHashCode();
    }
}
