/*
 * Exposes one WPF UIElement that a control offers as its default element.
 */
using System.Windows;

namespace SoldeVik.TelroDor.UI.View
{
    public interface ICustomControl
    {
        UIElement GetDefaultElement();
    }
}
