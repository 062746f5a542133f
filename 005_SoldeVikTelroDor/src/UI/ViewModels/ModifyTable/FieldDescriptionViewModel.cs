/*
 * Edits the Description of a field's raster definition; reading yields null when RasterDef is
 * null, while writing requires RasterDef to be present.
 */
using SoldeVik.TelroDor.Tools.ModifyTable;

namespace SoldeVik.TelroDor.UI.ViewModels.ModifyTable
{
    public sealed class FieldDescriptionViewModel : FieldPropertyViewModel<string>
    {
        public FieldDescriptionViewModel(FieldDescriptorEx field)
            : base(field, FieldPropertyType.Description)
        {
            getValue = () => field.RasterDef?.Description;
            setValue = (value) => field.RasterDef.Description = value;
        }
    }
}
