using System.Windows;
using System.Windows.Media;

namespace SoldeVik.TelroDor.UI.Common
{
    /// <summary>
    /// A brush of the colour scheme, looked up by its name in the application's theme resources (as ColorManager looks up the
    /// window background); null where the theme holds none.
    /// </summary>
    public static class ColorThemeUtilities
    {
        public static Brush GetThemeColorBrush(ThemeType theme, AccentType accent, ColorSchemeBrush brush) =>
            Application.Current?.TryFindResource(brush.ToString()) as Brush;
    }
}
