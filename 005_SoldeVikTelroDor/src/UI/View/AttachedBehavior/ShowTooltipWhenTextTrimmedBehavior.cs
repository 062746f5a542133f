/*
 * Lets a TextBlock's tooltip open only when its text is actually cut off, by cancelling the
 * ToolTipOpening event otherwise; a block with TextTrimming set to None always shows its tooltip.
 */
using System.Windows;
using System.Windows.Controls;

namespace SoldeVik.TelroDor.UI.View.AttachedBehavior
{
    internal sealed class ShowTooltipWhenTextTrimmedBehavior : BaseElementBehavior<TextBlock>
    {
        protected override void OnCustomAttach()
        {
            this.AssociatedObject.ToolTipOpening += this.OnToolTipOpening;
        }

        protected override void OnCustomDetach()
        {
            this.AssociatedObject.ToolTipOpening -= this.OnToolTipOpening;
        }

        private void OnToolTipOpening(object sender, RoutedEventArgs e)
        {
            var textBlock = this.AssociatedObject;
            e.Handled = textBlock.TextTrimming != TextTrimming.None && !IsTextTrimmed(textBlock);
        }

        /// <summary>
        /// Measuring with unlimited space gives the text's natural width. For example, an
        /// ActualWidth of 80 against a desired width of 120 means the text is trimmed, so Handled
        /// stays false and the tooltip opens.
        /// </summary>
        private static bool IsTextTrimmed(TextBlock textBlock)
        {
            textBlock.Measure(
                new Size(double.PositiveInfinity, double.PositiveInfinity));
            return textBlock.ActualWidth < textBlock.DesiredSize.Width;
        }
    }
}
