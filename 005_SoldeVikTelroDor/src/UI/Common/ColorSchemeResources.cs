using System;
using System.Windows;
using System.Windows.Media;

namespace SoldeVik.TelroDor.UI.Common
{
    public static class ColorSchemeResources
    {
        /// <summary>
        /// Gets a brush for the given Accent on the default theme
        /// </summary>
        /// <param name="accentType"></param>
        /// <param name="brush"></param>
        /// <returns></returns>
        /// <exception cref="ArgumentException"></exception>
        public static Brush GetBrush(AccentType accentType, ColorSchemeBrush brush)
        {
            return GetResource<Brush>(ThemeType.Default, accentType, brush.GetName());
        }
        /// <summary>
        /// Gets a brush for the given Accent on the given theme
        /// </summary>
        /// <param name="themeType"></param>
        /// <param name="accentType"></param>
        /// <param name="brush"></param>
        /// <returns></returns>
        /// <exception cref="ArgumentException"></exception>
        public static Brush GetBrush(ThemeType themeType, AccentType accentType, ColorSchemeBrush brush)
        {
            return GetResource<Brush>(themeType, accentType, brush.GetName());
        }
        /// <summary>
        /// Gets an TColor from the scheme
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="accentType"></param>
        /// <param name="key"></param>
        /// <returns></returns>
        /// <exception cref="ArgumentException"></exception>
        private static T GetResource<T>(ThemeType themeType, AccentType accentType, string key)
        {
            ColorScheme? theScheme = UIHelper.GetCurrentColorScheme(themeType, accentType);
            if (theScheme is null)
            {
                throw new ArgumentException($".NET theme and Color scheme pair not found in color scheme data: {accentType}", nameof(accentType));
            }

            ResourceDictionary? pairDictionary = theScheme.Resources;
            if (!pairDictionary.Contains(key))
            {
                throw new ArgumentException(".NET theme and Accent pair are both valid but the SoldeVik resource (" + key + ") does not exist in the dictionary", nameof(key));
            }
            if (!(pairDictionary[key] is T bv))
            {
                throw new ArgumentException($"Resource {key} exists in the color scheme pair but its type is not a {nameof(Brush)}", nameof(key));
            }

            return bv;
        }
        /// <summary>
        /// Gets the enum brush's resource key, or returns null if the enum is invalid
        /// </summary>
        /// <param name="brush"></param>
        /// <returns></returns>
        private static string? GetName(this ColorSchemeBrush brush)
        {
            switch (brush)
            {
                case ColorSchemeBrush.XtWindowBackgroundBrush:
                    {
                        return "XtWindowBackgroundBrush";
                    }
                case ColorSchemeBrush.XtWindowWorkAreaBackgroundBrush:
                    {
                        return "XtWindowWorkAreaBackgroundBrush";
                    }
                case ColorSchemeBrush.AccentColorBrush:
                    {
                        return "AccentColorBrush";
                    }
                case ColorSchemeBrush.AccentColorBrush3:
                    {
                        return "AccentColorBrush3";
                    }
                case ColorSchemeBrush.IdealAccentColorBrush:
                    {
                        return "IdealAccentColorBrush";
                    }
                default:
                    {
                        return null;
                    }
            }
        }
    }
}
