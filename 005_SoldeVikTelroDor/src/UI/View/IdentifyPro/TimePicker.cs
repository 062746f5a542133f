/*
 * Subclasses the MahApps time picker so that typing a time updates SelectedDateTime while keeping
 * its date. Each change in the template's text box is parsed with the control's Culture. While
 * that parse runs, the _changedFromUI flag stops the base class from writing the value back into
 * the text box. The handler is moved to the new text box whenever the template is applied.
 */
using System;
using System.Globalization;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using SoldeVik.TelroDor.MahApps.Metro.Controls;


namespace SoldeVik.TelroDor.UI.View.IdentifyPro
{
    public sealed class TimePicker: MahApps.Metro.Controls.TimePicker
    {
        private const DateTimeStyles DateTimeParseStyle = DateTimeStyles.None;
        private bool _changedFromUI;

        public override void OnApplyTemplate()
        {
            // Unsubscribing before the base call and subscribing after it keeps exactly one
            // handler on the current text box.
            UnsubscribeEvents();

            base.OnApplyTemplate();

            SubscribeEvents();
        }

        protected override void WriteValueToTextBox()
        {
            if (_changedFromUI)
                return;

            base.WriteValueToTextBox();
        }

        protected override void SetSelectedDateTime()
        {
            if (textBox == null)
            {
                return;
            }

            // Unparsable text leaves SelectedDateTime unchanged.
            if (DateTime.TryParse(textBox.Text, Culture, DateTimeParseStyle, out var result))
            {
                // Only the parsed time of day is taken, so a selection of 2020-07-05 08:00 with
                // the text "15:30" becomes 2020-07-05 15:30.
                SetValue(TimePickerBase.SelectedDateTimeProperty, SelectedDateTime.Value.Date + result.TimeOfDay);
            }
        }

        private void SubscribeEvents()
        {
            if (textBox != null)
            {
                textBox.TextChanged += TextBox_TextChanged;
            }
        }

        private void UnsubscribeEvents()
        {
            if (textBox != null)
            {
                textBox.TextChanged -= TextBox_TextChanged;
            }
        }

        private void TextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            // this flag prevents the case that entering "7/5/2020"  becomes "7/5/202" when processing the "2020" -> 
            // WriteValueToTextBox would replace in the TextBox "7/5/20" by "7/5/2020" while the user is still typing. 
            _changedFromUI = true;
            SetSelectedDateTime();
            _changedFromUI = false;
        }
    }
}
