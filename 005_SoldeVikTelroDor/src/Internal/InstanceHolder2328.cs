using SoldeVik.TelroDor.UI.ViewModels;

namespace SoldeVik.TelroDor.Internal;

internal static class InstanceHolder2328
{
    public static void Apply(FieldsSelectorViewModel fieldsSelector, string text) => fieldsSelector.TextFilterWatermark = text;
}
