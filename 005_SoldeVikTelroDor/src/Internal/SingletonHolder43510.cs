namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// A new matcher of the name editing template to pick.
/// </summary>
internal static class SingletonHolder43510
{
    public static SoldeVik.TelroDor.UI.View.SmartCatalog.NameEditingTemplateSelector.TargetTemplateMatcher dmnt() => new();
}
