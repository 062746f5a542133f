using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using SoldeVik.TelroDor.MahApps.Metro;

namespace SoldeVik.TelroDor.UI.Common
{
    public static partial class UIManager
    {
        private static List<ColorScheme> _colorSchemes;

        public static event EventHandler<ColorSchemeChangedEventArgs> ColorSchemeChanged;

        public static IEnumerable<ColorScheme> ColorSchemes
        {
            get
            {
                if (_colorSchemes != null)
                    return _colorSchemes;
                _colorSchemes = new List<ColorScheme>();
                var index = 0;
                var colorSchemeNames = Enum.GetNames(typeof(ThemeType))
                    .SelectMany(theme => Enum.GetNames(typeof(AccentType)).Select(accent => $"{theme}\\{accent}")).ToArray();
                while (index < colorSchemeNames.Count())
                {
                    var filePath = colorSchemeNames[index];
                    try
                    {
                        var uri = new Uri($"pack://application:,,,/TelroDor;Component/General/ColorScheme/{filePath}.xaml");
                        _colorSchemes.Add(new ColorScheme(filePath, uri));
                    }
                    catch (Exception ex)
                    {
                        Common.Logger.ErrorException(ex, $@"Can't create Color Scheme for {filePath}");
                    }
                    index++;
                }
                return _colorSchemes;
            }
        }

        public static AccentType CurrentAccent => Behavior.Settings.GetAccent();

        public static ThemeType CurrentTheme => GetTheme(Behavior.Settings);

        public static ColorScheme GetColorScheme(ThemeType themeType, AccentType accentType) =>
            ColorSchemes.FirstOrDefault(x => x.ColorSchemeName.Equals($"{themeType}\\{accentType}", StringComparison.InvariantCultureIgnoreCase));

        /// <summary>
        /// Applies the colorscheme to a dynamic resource window.
        /// </summary>
        /// <param name="element">The element to apply the colorscheme to.</param>
        public static void ApplyStyle(FrameworkElement element)
        {
            if (element == null)
                throw new ArgumentNullException(nameof(element));
            element.ApplyStyle(GetTheme(Behavior.Settings), Behavior.Settings.GetAccent());
        }

        /// <summary>
        /// Applies the colorscheme to a dynamic resource window.
        /// </summary>
        /// <param name="element">The element to apply the colorscheme to.</param>
        public static void ApplySpecificStyle(FrameworkElement element, AccentType accentType)
        {
            element.ApplyStyle(GetTheme(Behavior.Settings), accentType);
        }

        /// <summary>
        /// Applies the theme to a dynamic resource window using provided theme type 
        /// and accent type.
        /// </summary>
        /// <param name="element">The element to apply the theme to.</param>
        public static void ApplySpecificStyle(FrameworkElement element, ThemeType themeType, AccentType accentType)
        {
            if (element == null)
                throw new ArgumentNullException(nameof(element));

            // Find requested color scheme, there must be one.
            var scheme = GetColorScheme(themeType, accentType);
            if (scheme == null)
                return;

            // AccentColor and ThemeColor colors will be already set from the application
            ThemeManager.ChangeTheme(Application.Current, element, scheme.ColorSchemeName, false);
            // Apply UI style
            ApplyResourceDictionaryEntries(element.Resources, scheme.ColorScheme);
        }

        public static void OnColorSchemeChanged(AccentType oldAccent, AccentType newAccent)
        {
            var ev = ColorSchemeChanged;
            if (ev == null)
                return;
            ev(null, new ColorSchemeChangedEventArgs(oldAccent, newAccent));
        }

        public static string GetColorSchemeType(this AccentType accent) =>
            $"{CurrentTheme}\\{accent}";
    }
}
