/*
 * Wraps every item, including items that are UI elements themselves, in a new ContentPresenter
 * instead of adding the item to the panel directly.
 */
using System.Windows;
using System.Windows.Controls;

namespace SoldeVik.TelroDor.UI.View.Controls
{
    public class CustomItemsControl : ItemsControl
    {
        protected override DependencyObject GetContainerForItemOverride() => new ContentPresenter();

        protected override bool IsItemItsOwnContainerOverride(object item) => false;
    }
}
