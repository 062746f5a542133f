using System.Windows.Controls;

namespace SoldeVik.TelroDor.UI.View
{
    /// <summary>
    /// A button drawn flat by its style; it behaves as a <see cref="Button"/>.
    /// </summary>
    public class FlatButton : Button
    {
    }
}
