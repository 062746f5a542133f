using SoldeVik.TelroDor.UI.Tools.Identity;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Creates the identity tool's page of the source and overlay id fields.
/// </summary>
internal static class InstanceHolder2378
{
    public static IdentityFieldsViewModel CreateFieldPair(FieldParameter sourceIdFieldNameParameter, FieldParameter overlayIdFieldNameParameter)
        => new IdentityFieldsViewModel(sourceIdFieldNameParameter, overlayIdFieldNameParameter);
}
