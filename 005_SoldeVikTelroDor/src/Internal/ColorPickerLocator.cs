using System.Windows;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Finds the application's colour editor (the eye dropper's Edit and Save): one editor, made on first use.
/// </summary>
internal static class ColorPickerLocator
{
    private static IColorPicker colorPicker;

    public static IColorPicker GetColorPicker(Application application) => colorPicker ??= new ColorPickerViewModel();
}
