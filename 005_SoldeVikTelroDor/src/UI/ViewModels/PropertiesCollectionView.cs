/*
 * Exposes the nodes as a WPF list view whose Groups are rebuilt on every read, each group pairing
 * the nodes of one outermost parent property with the customizer whose PropertyName equals it.
 */
namespace SoldeVik.TelroDor.UI.ViewModels
{
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Linq;
    using System.Windows.Data;
    using SoldeVik.TelroDor.Core.Customization_old;

    public sealed class PropertiesCollectionView : ListCollectionView
    {
        private readonly IEnumerable<PropertyCustomizer> _propertyCustomizers;

        public PropertiesCollectionView(IEnumerable<PropertyNode> propertyNodes, IEnumerable<PropertyCustomizer> propertyCustomizers) : base(propertyNodes.ToList())
        {
            _propertyCustomizers = propertyCustomizers;
        }

        /// <summary>
        /// False sorts before true and OrderBy is stable, so groups with a null Name go last and
        /// the others keep first-seen order.
        /// </summary>
        public override ReadOnlyObservableCollection<object> Groups => new ReadOnlyObservableCollection<object>(new ObservableCollection<object>(CreateGroups(this.Cast<PropertyNode>(), _propertyCustomizers).OrderBy(g => g.Name == null)));

        private static IEnumerable<PropertyNodesGroup> CreateGroups(IEnumerable<PropertyNode> nodes, IEnumerable<PropertyCustomizer> customizers)
        {
            // Empty or null parent names give a null key, and empty keys get no customizer; parents
            // ["Size","Width"] and ["Size"] share key "Size".
            return nodes.GroupBy(node => node.ParentDisplayNames == null ? null : node.ParentDisplayNames.FirstOrDefault()).Select(g => new PropertyNodesGroup(g, string.IsNullOrEmpty(g.Key) ? null : customizers.FirstOrDefault(c => c.PropertyName == g.Key)));
        }
    }
}
