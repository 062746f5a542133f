using System.Windows.Controls;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// A text box's text.
/// </summary>
internal static class SingletonHolder4268
{
    public static string djit(TextBox textBox) => textBox.Text;
}
