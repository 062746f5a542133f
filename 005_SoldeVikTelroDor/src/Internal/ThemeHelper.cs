using System;
using System.Windows;
using SoldeVik.TelroDor.UI.Common;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Gives a window that a tool opens outside its tool window the tool's resources (by the tool's name, as the tool windows
/// load theirs) and, when asked, the scale of the shared dialogs.
/// </summary>
internal static class ThemeHelper
{
    public static void UpdateResource(string toolName, FrameworkElement element, bool applyScale)
    {
        element.Resources.MergedDictionaries.Add(new ResourceDictionary
        {
            Source = new Uri($"/{typeof(ThemeHelper).Assembly.GetName().Name};component/Resources/{toolName}/Resources.xaml", UriKind.RelativeOrAbsolute)
        });
        if (applyScale)
            UIManager.ApplyScale(element);
    }
}
