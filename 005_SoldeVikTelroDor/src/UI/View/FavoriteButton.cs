using System.Windows.Controls.Primitives;

namespace SoldeVik.TelroDor.UI.View
{
    /// <summary>
    /// The toggle beside a data source selector's path (written from its use in DataSourceSelector.xaml): checked while the
    /// chosen data source is one of the favorites; a click adds it to them or removes it.
    /// </summary>
    public class FavoriteButton : ToggleButton
    {
    }
}
