using System.Windows;
using System.Windows.Input;
using Microsoft.Xaml.Behaviors;

namespace SoldeVik.TelroDor.UI.View.AttachedBehavior;

/// <summary>
/// Gets the Return key to cause focus to leave
/// the textbox, and thus update its binding source.
/// </summary>
public class EnterKeyUpdateBehavior : Behavior<UIElement>
{
    /// <summary>
    /// If set to true the element moves focus to the next element.
    /// Otherwise, the keyboard focus is cleared.
    /// </summary>
    public bool MoveFocus { get; set; }

    protected override void OnAttached()
    {
        if (this.AssociatedObject is null)
        {
            return;
        }

        base.OnAttached();
        this.AssociatedObject.KeyDown += this.AssociatedObject_KeyDown;
    }

    protected override void OnDetaching()
    {
        if (this.AssociatedObject is null)
        {
            return;
        }

        this.AssociatedObject.KeyDown -= this.AssociatedObject_KeyDown;
        base.OnDetaching();
    }


    private void AssociatedObject_KeyDown(object sender, KeyEventArgs e)
    {
        if (sender is not UIElement { } uie)
        {
            return;
        }

        if (e.Key != Key.Return)
        {
            return;
        }

        if (this.MoveFocus)
        {
            uie.MoveFocus(new TraversalRequest(FocusNavigationDirection.Next));
        }
        else
        {
            Keyboard.ClearFocus();
        }
    }
}
