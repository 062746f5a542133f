/*
 * Edits the IsManaged flag of a field's raster definition; reads give false when RasterDef is
 * null, while writes need RasterDef to be present.
 */
using SoldeVik.TelroDor.Tools.ModifyTable;

namespace SoldeVik.TelroDor.UI.ViewModels.ModifyTable
{
    public sealed class FieldIsManagedViewModel : FieldPropertyViewModel<bool>
    {
        public FieldIsManagedViewModel(FieldDescriptorEx field)
            : base(field, FieldPropertyType.IsManaged)
        {
            getValue = () => field.RasterDef?.IsManaged == true;
            setValue = (value) => field.RasterDef.IsManaged = value;
        }
    }
}
