/*
 * Turns on the clear-text button in the TextBox template, the Button named PART_ClearText, once
 * the box has loaded. If the button cannot be found yet, the behavior waits for the box to become
 * visible and retries on the dispatcher. A flag stops further work once the button has been
 * enabled.
 */
using System.Windows;
using System.Windows.Controls;
using SoldeVik.TelroDor.MahApps.Metro.Controls;

namespace SoldeVik.TelroDor.UI.View.AttachedBehavior
{
    public class TextBoxReadOnlyWithClearButtonBehavior : BaseElementBehavior<TextBox>
    {
        private const string _textBoxClearButtonName = "PART_ClearText";
        /// <summary>
        /// Set once the button is found and enabled; later calls return early.
        /// </summary>
        private bool _textBoxClearTextButtonEnabled;

        protected override void OnCustomAttach()
        {
            if (this.AssociatedObject == null)
            {
                return;
            }

            this.AssociatedObject.Loaded += this.AssociatedObject_Loaded;
        }

        protected override void OnCustomDetach()
        {
            if (this.AssociatedObject == null)
            {
                return;
            }

            this.AssociatedObject.Loaded -= this.AssociatedObject_Loaded;
            this.AssociatedObject.IsVisibleChanged -= this.AssociatedObject_IsVisibleChanged;
        }

        private void AssociatedObject_Loaded(object sender, RoutedEventArgs e)
        {
            this.EnableTextBoxClearTextButton();
        }

        private void EnableTextBoxClearTextButton()
        {
            if (this.AssociatedObject == null)
            {
                return;
            }

            if (this._textBoxClearTextButtonEnabled)
            {
                return;
            }

            // Any exception from the lookup is swallowed, leaving the button as it was.
            try
            {
                var clearButton = TreeHelper.FindChild<Button>(this.AssociatedObject, _textBoxClearButtonName);

                if (clearButton is not null)
                {
                    clearButton.IsEnabled = this._textBoxClearTextButtonEnabled = true;
                }
                else
                {
                    // Removing the handler before adding it keeps a single subscription when this
                    // branch runs on several retries.
                    this.AssociatedObject.IsVisibleChanged -= this.AssociatedObject_IsVisibleChanged;
                    this.AssociatedObject.IsVisibleChanged += this.AssociatedObject_IsVisibleChanged;
                }
            }
            catch
            {
            }
        }

        private void AssociatedObject_IsVisibleChanged(
            object sender, DependencyPropertyChangedEventArgs e)
        {
            // ContextIdle priority runs the retry after pending layout and render work for the
            // newly visible box. The subscription stays in place after success, but later calls
            // exit early on the flag.
            if ((bool)e.NewValue)
            {
                this.AssociatedObject.Dispatcher.BeginInvoke(this.EnableTextBoxClearTextButton, System.Windows.Threading.DispatcherPriority.ContextIdle);
            }
        }
    }
}
