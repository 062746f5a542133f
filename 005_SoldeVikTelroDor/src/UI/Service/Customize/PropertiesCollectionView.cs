/*
 * Presents property nodes as a list view whose groups are computed from each node's first group
 * name instead of WPF group descriptions.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Data;
using System.Windows.Markup;
using SoldeVik.TelroDor.Core.Customization_old;

namespace SoldeVik.TelroDor.UI.Service.Customize
{
    public sealed class PropertiesCollectionView : ListCollectionView
    {
        private readonly IEnumerable<PropertyCustomizer> _propertyCustomizers;

        /// <summary>
        /// The nodes are copied into a new list, so later changes to the source sequence do not
        /// reach the view.
        /// </summary>
        public PropertiesCollectionView(IEnumerable<PropertyNode> propertyNodes, IEnumerable<PropertyCustomizer> propertyCustomizers) : base(propertyNodes.ToList())
        {
            _propertyCustomizers = propertyCustomizers;
        }

        public override ReadOnlyObservableCollection<object> Groups
        {
            get
            {
                // Groups are rebuilt on every read from the nodes the view currently passes.
                IEnumerable<PropertyNodesGroup> groups = GetPropertyNodesGroups(this.Cast<PropertyNode>(), _propertyCustomizers);
                // OrderBy on a bool puts non-default groups first and the default group last,
                // keeping the original order within each part.
                return new ReadOnlyObservableCollection<object>(new ObservableCollection<object>(groups.OrderBy(x => x.IsDefaultGroup)));
            }
        }

        private static IEnumerable<PropertyNodesGroup> GetPropertyNodesGroups(IEnumerable<PropertyNode> propertyNodes, IEnumerable<PropertyCustomizer> propertyCustomizers)
        {
            // Nodes with a null or empty Group share one group with a null key, which gets no
            // customizer; other groups take the first customizer whose ItemType equals the key, or
            // null if none matches.
            return propertyNodes
                .GroupBy(node => node.Group != null && node.Group.Any() ? node.Group.First() : null)
                .Select(group => new PropertyNodesGroup(group, string.IsNullOrEmpty(group.Key) ? null : propertyCustomizers.FirstOrDefault(customizer => customizer.ItemType == group.Key)));
        }
    }
}
