/*
 * Selects all text in the attached TextBox on a triple left click by watching the tunnelling
 * mouse-down event, which runs before the TextBox's own click handling.
 */
using System.Windows.Controls;
using System.Windows.Input;

namespace SoldeVik.TelroDor.UI.View.AttachedBehavior
{
    internal sealed class SelectAllTextOnTripleClickBehavior : BaseElementBehavior<TextBox>
    {
        public string BoundPropertyName { get; set; }

        protected override void OnCustomAttach()
        {
            this.AssociatedObject.PreviewMouseLeftButtonDown += this.AssociatedObject_PreviewMouseLeftButtonDown;
        }

        private void AssociatedObject_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // ClickCount counts rapid clicks in a row, so only the third one triggers this; a
            // fourth click has count 4 and does nothing here.
            if (e.ClickCount == 3)
            {
                this.AssociatedObject.SelectAll();
            }
        }

        protected override void OnCustomDetach()
        {
            this.AssociatedObject.PreviewMouseLeftButtonDown -= this.AssociatedObject_PreviewMouseLeftButtonDown;
        }
    }
}
