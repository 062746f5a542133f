/*
 * Pushes a TextBox's text to its bound source when Enter is pressed, so a binding that normally
 * updates later, for example on lost focus, commits at once.
 */
using Microsoft.Xaml.Behaviors;
using System.Windows.Controls;
using System.Windows.Input;

namespace SoldeVik.TelroDor.UI.View.AttachedBehavior
{
    public class TextBoxEnterKeyUpdateBehavior : Behavior<TextBox>
    {
        protected override void OnAttached()
        {
            if (this.AssociatedObject == null)
            {
                return;
            }

            // base.OnAttached runs before the handler is subscribed and base.OnDetaching runs
            // after it is removed; both are skipped when no TextBox is attached.
            base.OnAttached();
            this.AssociatedObject.KeyDown += this.AssociatedObject_KeyDown;
        }

        protected override void OnDetaching()
        {
            if (this.AssociatedObject == null)
            {
                return;
            }

            this.AssociatedObject.KeyDown -= this.AssociatedObject_KeyDown;
            base.OnDetaching();
        }

        private void AssociatedObject_KeyDown(object sender, KeyEventArgs e)
        {
            if (this.AssociatedObject == null)
            {
                return;
            }

            // Other keys leave the binding to its own update trigger.
            if (e.Key == Key.Enter)
            {
                // Force update of the datasource
                this.AssociatedObject.GetBindingExpression(TextBox.TextProperty).UpdateSource();
            }
        }
    }
}
