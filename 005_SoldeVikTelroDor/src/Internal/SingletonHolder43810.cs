namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// The kind of name a name editing template edits.
/// </summary>
internal static class SingletonHolder43810
{
    public static SoldeVik.TelroDor.UI.View.SmartCatalog.NameEditingType dmnz(SoldeVik.TelroDor.UI.View.SmartCatalog.NameEditingTemplate template) => template.TemplateType;
}
