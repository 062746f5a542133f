namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// A name editing template selector's templates.
/// </summary>
internal static class SingletonHolder43610
{
    public static SoldeVik.TelroDor.UI.View.SmartCatalog.NameEditingTemplatesCollection dmnv(SoldeVik.TelroDor.UI.View.SmartCatalog.NameEditingTemplateSelector selector) => selector.EditingTemplates;
}
