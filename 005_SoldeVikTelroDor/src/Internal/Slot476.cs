using System.Windows.Controls;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Sets a content control's content.
/// </summary>
internal static class Slot476
{
    public static void cpsq(ContentControl control, object content) => control.Content = content;
}
