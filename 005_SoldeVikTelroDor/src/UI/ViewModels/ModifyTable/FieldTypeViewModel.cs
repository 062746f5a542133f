/*
 * Exposes the descriptor's field type as Value and offers the FieldType choices wrapped by
 * EnumUIItem for binding.
 */
using System.ComponentModel;
using System.Linq;
using System.Windows.Data;
using SoldeVik.TelroDor.Objects.Data;
using SoldeVik.TelroDor.Tools.ModifyTable;
using SoldeVik.TelroDor.UI.Common;

namespace SoldeVik.TelroDor.UI.ViewModels.ModifyTable
{
    public sealed class FieldTypeViewModel : FieldPropertyViewModel<FieldType>
    {
        public FieldTypeViewModel(FieldDescriptorEx field) : base(field, FieldPropertyType.Type)
        {
            this.getValue = () => _field.Type;
            this.setValue = (value) => _field.Type = value;
            // ToList materializes the wrapped items once, so the default view works over a fixed
            // list.
            this.Types = CollectionViewSource.GetDefaultView(EnumUIItem<FieldType>.Wrap(null).ToList());
        }

        public ICollectionView Types { get; }
    }
}
