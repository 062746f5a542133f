/*
 * Implements a watermark by putting hint text into the TextBox's real Text. Setting WatermarkText
 * writes the hint straight into Text, and enabling IsWatermarkEnabled hooks focus events that
 * clear the hint on focus and put it back when an empty box loses focus. Because the hint is the
 * Text value itself, anything bound to Text sees it as well.
 */
using System.Windows;
using System.Windows.Controls;

namespace SoldeVik.TelroDor.UI.View.AttachedBehavior
{
    public static class TextBoxFocusBehavior
    {
        public static readonly DependencyProperty IsWatermarkEnabled = DependencyProperty.RegisterAttached(
            "IsWatermarkEnabled",
            typeof(bool),
            typeof(TextBoxFocusBehavior),
            new UIPropertyMetadata(false, IsWatermarkProperty_Changed));

        public static readonly DependencyProperty WatermarkText = DependencyProperty.RegisterAttached(
            "WatermarkText",
            typeof(string),
            typeof(TextBoxFocusBehavior),
            new UIPropertyMetadata(string.Empty, WatermarkText_Changed));

        public static string GetWatermarkText(DependencyObject obj)
        {
            return (string)obj.GetValue(WatermarkText);
        }

        public static void SetWatermarkText(DependencyObject obj, string value)
        {
            obj.SetValue(WatermarkText, value);
        }

        public static bool GetIsWatermarkEnabled(DependencyObject obj)
        {
            return (bool)obj.GetValue(IsWatermarkEnabled);
        }

        public static void SetIsWatermarkEnabled(DependencyObject obj, bool value)
        {
            obj.SetValue(IsWatermarkEnabled, value);
        }

        /// <summary>
        /// Fires only when the hint changes and overwrites whatever Text holds; the default empty
        /// string never triggers it.
        /// </summary>
        private static void WatermarkText_Changed(object d, DependencyPropertyChangedEventArgs e)
        {
            if (d is not TextBox textBox)
            {
                return;
            }

            textBox.Text = (string)e.NewValue;
        }

        /// <summary>
        /// Setting the flag to true subscribes both handlers and setting it to false removes them.
        /// Setting true twice is not a change, so the handlers are not added twice.
        /// </summary>
        private static void IsWatermarkProperty_Changed(object d, DependencyPropertyChangedEventArgs e)
        {
            if (d is not TextBox textBox)
            {
                return;
            }

            if ((bool)e.NewValue)
            {
                textBox.GotFocus += TextBox_GotFocus;
                textBox.LostFocus += TextBox_LostFocus;
            }
            else
            {
                textBox.GotFocus -= TextBox_GotFocus;
                textBox.LostFocus -= TextBox_LostFocus;
            }
        }

        /// <summary>
        /// Whitespace counts as empty, so leaving a box that holds three spaces replaces them with
        /// the hint.
        /// </summary>
        private static void TextBox_LostFocus(object sender, RoutedEventArgs e)
        {
            TextBox textBox = e.OriginalSource as TextBox;
            if (textBox != null)
            {
                if (string.IsNullOrWhiteSpace(textBox.Text))
                {
                    textBox.Text = GetWatermarkText(textBox);
                }
            }
        }

        /// <summary>
        /// Clears only text equal to the hint, using an ordinal, case-sensitive match, so typed
        /// text that exactly matches the hint is cleared too.
        /// </summary>
        private static void TextBox_GotFocus(object sender, RoutedEventArgs e)
        {
            TextBox textBox = e.OriginalSource as TextBox;
            if (textBox != null)
            {
                if (string.Equals(textBox.Text, GetWatermarkText(textBox)))
                {
                    textBox.Text = string.Empty;
                }
            }
        }
    }
}
