/*
 * Two field view styles; Compact is zero, so it is the default.
 */
using SoldeVik.TelroDor.Objects.Data;

namespace SoldeVik.TelroDor.UI.ViewModels
{
    public enum FieldsViewStyle
    {
        Compact,
        Detailed
    }
}
