/*
 * Swallows every mouse-wheel movement over the attached element by marking the tunneling
 * PreviewMouseWheel event handled, so the element and its descendants do not scroll with the
 * wheel; the handler is removed again on detach.
 */
using System.Windows;
using System.Windows.Input;
using Microsoft.Xaml.Behaviors;

namespace SoldeVik.TelroDor.UI.View.AttachedBehavior;

public sealed class HandleMouseWheelBehavior : Behavior<UIElement>
{
    protected override void OnAttached()
    {
        base.OnAttached();
        this.AssociatedObject.PreviewMouseWheel += this.AssociatedObject_PreviewMouseWheel;
    }

    private void AssociatedObject_PreviewMouseWheel(object sender, MouseWheelEventArgs e)
    {
        e.Handled = true;
        return;
    }

    protected override void OnDetaching()
    {
        this.AssociatedObject.PreviewMouseWheel -= this.AssociatedObject_PreviewMouseWheel;
        base.OnDetaching();
    }
}
