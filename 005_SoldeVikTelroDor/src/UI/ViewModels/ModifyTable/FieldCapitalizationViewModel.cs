/*
 * Edits a field's Capitalization setting: the delegates read and write
 * FieldDescriptorEx.Capitalization, and Types offers the choices as the default collection view
 * over a list built from EnumUIItem<CapitalizationType>.Wrap().
 */
using System.ComponentModel;
using System.Linq;
using System.Windows.Data;
using SoldeVik.TelroDor.Tools.DataConverters;
using SoldeVik.TelroDor.Tools.ModifyTable;
using SoldeVik.TelroDor.UI.Common;

namespace SoldeVik.TelroDor.UI.ViewModels.ModifyTable
{
    public sealed class FieldCapitalizationViewModel : FieldPropertyViewModel<CapitalizationType>
    {
        public FieldCapitalizationViewModel(FieldDescriptorEx field)
            : base(field, FieldPropertyType.Capitalization)
        {
            getValue = () => field.Capitalization;
            setValue = (value) => field.Capitalization = value;

            // ToList materializes the wrapped items once, so the view sits over a fixed list built
            // at construction.
            Types = CollectionViewSource.GetDefaultView(EnumUIItem<CapitalizationType>.Wrap().ToList());
        }

        public ICollectionView Types { get; }
    }
}
