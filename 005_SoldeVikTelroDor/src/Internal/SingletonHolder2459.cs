using System.Windows.Controls;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Selects all of a text box's text.
/// </summary>
internal static class SingletonHolder2459
{
    public static void diur(TextBox textBox) => textBox.SelectAll();
}
