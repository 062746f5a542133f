/*
 * Attached properties that, once set on an element, bind its Visibility to the state of the
 * nearest enclosing ListBoxItem through VisibilityUtilities.SetVisibilityBinding. The two
 * properties differ only in the converter passed: one yields Collapsed and the other Hidden when
 * no chosen state holds. Both write the same Visibility property, so whichever changes last
 * decides the binding, and setting either back to None clears the binding left by the other.
 */
using System.Windows;

namespace SoldeVik.TelroDor.UI.View
{
    public static class ListBoxItemHelper
    {
        /// <summary>
        /// The change callback runs only when the value actually changes, so with the default None
        /// no binding exists until a non-None value is set, for example MouseOver in XAML.
        /// </summary>
        public static readonly DependencyProperty VisibleToCollapsedSwitchersProperty = 
            DependencyProperty.RegisterAttached(
                "VisibleToCollapsedSwitchers",
                typeof(VisibilitySwitcherType),
                typeof(ListBoxItemHelper),
                new PropertyMetadata(VisibilitySwitcherType.None, (obj, args) =>  
                                  VisibilityUtilities
                                      .SetVisibilityBinding<System.Windows.Controls.ListBoxItem>(
                                          obj, 
                                          (VisibilitySwitcherType) args.NewValue, 
                                          VisibilityUtilities.VisibleToCollapsedConverter)));

        public static readonly DependencyProperty VisibleToHiddenSwitchersProperty = 
            DependencyProperty.RegisterAttached(
                "VisibleToHiddenSwitchers",
                typeof(VisibilitySwitcherType),
                typeof(ListBoxItemHelper),
                new PropertyMetadata(VisibilitySwitcherType.None, (obj, args) =>  
                                  VisibilityUtilities
                                      .SetVisibilityBinding<System.Windows.Controls.ListBoxItem>(
                                          obj, 
                                          (VisibilitySwitcherType) args.NewValue, 
                                          VisibilityUtilities.VisibleToHiddenConverter)));

        /// <summary>
        /// These static Get/Set pairs let XAML use the properties as attached properties, and they
        /// accept any UIElement, not only list box items.
        /// </summary>
        public static VisibilitySwitcherType GetVisibleToCollapsedSwitchers(UIElement element)
        {
            return (VisibilitySwitcherType)element.GetValue(VisibleToCollapsedSwitchersProperty);
        }

        public static void SetVisibleToCollapsedSwitchers(UIElement element, VisibilitySwitcherType value)
        {
            element.SetValue(VisibleToCollapsedSwitchersProperty, value);
        }

        public static VisibilitySwitcherType GetVisibleToHiddenSwitchers(UIElement element)
        {
            return (VisibilitySwitcherType)element.GetValue(VisibleToHiddenSwitchersProperty);
        }

        public static void SetVisibleToHiddenSwitchers(UIElement element, VisibilitySwitcherType value)
        {
            element.SetValue(VisibleToHiddenSwitchersProperty, value);
        }
    }
}
