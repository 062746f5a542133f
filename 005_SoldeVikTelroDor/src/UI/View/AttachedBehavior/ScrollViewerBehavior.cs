/*
 * Takes over mouse-wheel scrolling for a ScrollViewer through its tunnelling PreviewMouseWheel
 * event. The wheel is left alone while an open drop-down or popup should receive it. Otherwise the
 * event is marked handled and the vertical offset is moved by the wheel delta directly. Attach and
 * detach add and remove the single handler, so the subscriptions stay balanced.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using SoldeVik.TelroDor.MahApps.Metro.Controls;

namespace SoldeVik.TelroDor.UI.View.AttachedBehavior
{
    public class ScrollViewerBehavior : BaseElementBehavior<ScrollViewer>
    {
        protected override void OnCustomAttach()
        {
            if (this.AssociatedObject == null)
            {
                return;
            }

            this.AssociatedObject.PreviewMouseWheel += this.PreviewMouseWheelHandler;
        }

        protected override void OnCustomDetach()
        {
            if (this.AssociatedObject == null)
            {
                return;
            }

            this.AssociatedObject.PreviewMouseWheel -= this.PreviewMouseWheelHandler;
        }

        private void PreviewMouseWheelHandler(object sender, MouseWheelEventArgs e)
        {
            // Returning from this handler without setting Handled passes the wheel on to the
            // element under the pointer, such as an open drop-down list that scrolls itself.
            var child = e.MouseDevice.DirectlyOver as DependencyObject;
            if (child is not null)
            {
                // Is the element we're hovering over part of an open drop-down or popup?
                switch (child)
                {
                    case ComboBox { IsDropDownOpen: true }:
                    case AutoCompleteBox { IsDropDownOpen: true }:
                    // Catches elements inside any open Popup that TreeHelper.TryFindParent returns
                    // for the hovered element.
                    case not null when TreeHelper.TryFindParent<Popup>(child) is { IsOpen: true }:
                        return;
                }
            }

            // The focused element here is the logical focus in the focus scope of the event
            // source. If it sits in an open AutoCompleteBox or PopupButton whose keyboard focus is
            // elsewhere, the wheel is swallowed; if keyboard focus is inside, the event is left
            // for the drop-down.
            if (FocusManager.GetFocusedElement(FocusManager.GetFocusScope((DependencyObject)e.OriginalSource)) is DependencyObject focusedElement)
            {
                var autoCompleteBox = TreeHelper.TryFindParent<AutoCompleteBox>(focusedElement);
                if (autoCompleteBox is { IsDropDownOpen: true })
                {
                    if (!autoCompleteBox.IsKeyboardFocusWithin)
                    {
                        e.Handled = true;
                    }

                    return;
                }

                var popupButton = TreeHelper.TryFindParent<PopupButton>(focusedElement);
                if (popupButton is { IsDropDownOpen: true })
                {
                    if (!popupButton.IsKeyboardFocusWithin)
                    {
                        e.Handled = true;
                    }

                    return;
                }
            }

            // Handling the preview event also stops the paired MouseWheel event from bubbling, so
            // nested scroll viewers do not scroll as well.
            e.Handled = true;

            var scrollViewer = (ScrollViewer)sender;
            // Delta is positive when the wheel rolls away from the user, so subtracting it scrolls
            // up. For example, an offset of 300 with one 120-unit notch up becomes 180.
            scrollViewer.ScrollToVerticalOffset(scrollViewer.VerticalOffset - e.Delta);
        }
    }
}
