using System.Windows;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// A name editing template's data template.
/// </summary>
internal static class SingletonHolder43710
{
    public static DataTemplate dmnx(SoldeVik.TelroDor.UI.View.SmartCatalog.NameEditingTemplate template) => template.DataTemplate;
}
