using System.Collections.Generic;
using System.Windows.Data;
using SoldeVik.TelroDor.Core.Customization_old;

namespace SoldeVik.TelroDor.UI.ViewModels
{
    /// <summary>
    /// The property nodes nested in one property of a tool, named after that property; without a property, the group has no name.
    /// </summary>
    public sealed class PropertyNodesGroup : CollectionViewGroup
    {
        public PropertyNodesGroup(IEnumerable<PropertyNode> nodes, PropertyCustomizer customizer) : base(customizer?.DisplayName)
        {
            foreach (PropertyNode node in nodes)
                ProtectedItems.Add(node);
            ProtectedItemCount = ProtectedItems.Count;
        }

        public override bool IsBottomLevel => true;
    }
}
