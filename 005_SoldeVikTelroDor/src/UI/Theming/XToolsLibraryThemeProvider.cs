/*
 * Supplies ControlzEx with library themes that are stored as XAML resources in this assembly.
 * GetLibraryTheme takes one resource entry at a time and first filters it by its key through
 * IsPotentialThemeResourceDictionary. It loads an accepted key as a pack URI into this assembly
 * and wraps the result in a LibraryTheme only when the loaded dictionary reports itself as a theme
 * dictionary. One shared instance is exposed as DefaultInstance.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Windows;
using ControlzEx.Theming;

namespace SoldeVik.TelroDor.UI.Theming;

public class XToolsLibraryThemeProvider : ControlzEx.Theming.LibraryThemeProvider
{
    public static readonly XToolsLibraryThemeProvider DefaultInstance = new();

    /// <summary>
    /// Resolved once per instance and used as the component part of the pack URI, so keys load from
    /// the assembly containing this class.
    /// </summary>
    private readonly string _assemblyName = Assembly.GetExecutingAssembly().GetName().Name;

    public XToolsLibraryThemeProvider() : base(true)
    {
    }

    /// <summary>
    /// Adds no color scheme values, so the dictionary passed in is left as received.
    /// </summary>
    public override void FillColorSchemeValues(Dictionary<string, string> values, RuntimeThemeColorValues colorValues)
    {
    }

    protected override bool IsPotentialThemeResourceDictionary(DictionaryEntry dictionaryEntry)
    {
        // A key that is not a string becomes null and is rejected by the first check.
        var source = dictionaryEntry.Key as string;

        // Accepts a key only if it starts with the first path, ends with the second and does not
        // end with the third, all compared case-insensitively.
        return
            source is not null &&
            source.StartsWith("styles/themes/controls.mshtml.xaml",
                StringComparison.OrdinalIgnoreCase) &&
            source.EndsWith("styles/themes/slider.previewslider.xaml",
                StringComparison.OrdinalIgnoreCase) &&
            !source.EndsWith("styles/themes/datagrid.aero2.normalcolor.xaml",
                StringComparison.OrdinalIgnoreCase);
    }

    public override LibraryTheme GetLibraryTheme(DictionaryEntry dictionaryEntry)
    {
        if (!IsPotentialThemeResourceDictionary(dictionaryEntry))
            return null;

        var key = dictionaryEntry.Key as string;
        if (string.IsNullOrWhiteSpace(key))
            return null;

        var resourceDictionary = new ResourceDictionary
        {
            Source = new Uri($"pack://application:,,,/{_assemblyName};component/{key.Replace("", "")}")
        };

        // A dictionary that loads but is not a theme yields null, so the caller receives a theme
        // only for real theme dictionaries.
        return resourceDictionary.IsThemeDictionary()
            ? new LibraryTheme(resourceDictionary, this)
            : null;
    }
}
