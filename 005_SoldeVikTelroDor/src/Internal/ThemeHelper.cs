using System;
using System.Windows;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Gives a window that a tool opens outside its tool window the host's theme (the application's resources, as the simple
/// windows take them) when asked, and the tool's own resources (by the tool's name, as the tool windows load theirs).
/// </summary>
internal static class ThemeHelper
{
    public static void UpdateResource(string toolName, FrameworkElement element, bool withApplicationTheme)
    {
        if (withApplicationTheme)
            ColorManager.ApplyColorScheme(element);
        element.Resources.MergedDictionaries.Add(new ResourceDictionary
        {
            Source = new Uri($"/{typeof(ThemeHelper).Assembly.GetName().Name};component/Resources/{toolName}/Resources.xaml", UriKind.RelativeOrAbsolute)
        });
    }
}
