using SoldeVik.TelroDor.UI.ViewModels;

namespace SoldeVik.TelroDor.Internal;

internal static class InstanceHolder2348
{
    public static void Apply(FieldsSelectorViewModel fieldsSelector, string text) => fieldsSelector.TextFilterDescription = text;
}
