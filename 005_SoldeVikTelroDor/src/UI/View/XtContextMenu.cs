/*
 * Context menu that looks up its default style by its own type and turns on layout rounding.
 */
using System.Windows;
using System.Windows.Controls;

namespace SoldeVik.TelroDor.UI.View
{
    public sealed class XtContextMenu : ContextMenu
    {
        static XtContextMenu()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(XtContextMenu), new FrameworkPropertyMetadata(typeof(XtContextMenu)));
        }

        public XtContextMenu()
        {
            this.UseLayoutRounding = true;
        }
    }
}
