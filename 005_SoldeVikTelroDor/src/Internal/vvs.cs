using SoldeVik.Core.Data.Fields;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// The existing field a validated field meets.
/// </summary>
internal static class vvs
{
    public static FieldDescriptor drrm(FieldValidation validation) => validation.ExistingField;
}
