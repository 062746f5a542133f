/*
 * Subclasses the MahApps date-time picker so the selected value follows what the user types. Each
 * change in the template's text box is parsed with the control's Culture and, if it parses, is
 * written to SelectedDateTime and DisplayDate. While that parse runs, the _changedFromUI flag
 * stops the base class from rewriting the half-typed text. Display text is built from the
 * culture's date pattern, plus a space and its time pattern when UseTime is true. When UseTime is
 * false, the template's PickerButton part is also hidden.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using SoldeVik.TelroDor.MahApps.Metro.Controls;

namespace SoldeVik.TelroDor.UI.View.IdentifyPro
{
    public sealed class DateTimePicker : MahApps.Metro.Controls.DateTimePicker
    {
        private const DateTimeStyles DateTimeParseStyle = DateTimeStyles.None;
        /// <summary>
        /// True only while TextBox_TextChanged runs SetSelectedDateTime, so that write-backs
        /// triggered by that parse are skipped.
        /// </summary>
        private bool _changedFromUI;

        public bool UseTime { get; set; } = true;

        public override void OnApplyTemplate()
        {
            // Detaching before the base call and attaching after it moves the handler from the old
            // text box to the new one, so re-applying the template never leaves two handlers on
            // one box.
            UnsubscribeEvents();

            base.OnApplyTemplate();

            SubscribeEvents();

            // Only the named template part is hidden; the date portion of the template stays
            // visible.
            if (!UseTime && GetTemplateChild("PickerButton") is UIElement button)
            {
                button.Visibility = Visibility.Collapsed;
            }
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

            // Text that does not parse, such as a partly typed "7/", leaves the previous selection
            // and display date unchanged.
            if (DateTime.TryParse(textBox.Text, Culture, DateTimeParseStyle, out var result))
            {
                SetValue(SelectedDateTimeProperty, result);
                SetValue(DisplayDateProperty, result);
            }
        }

        protected override string GetValueForTextBox()
        {
            var dateTimeFormatInfo = Culture.DateTimeFormat;

            var timeFormat = TimeFormat == TimePickerFormat.Long ? dateTimeFormatInfo.LongTimePattern : dateTimeFormatInfo.ShortTimePattern;

            var dateFormat = DateFormat == DatePickerFormat.Short ? dateTimeFormatInfo.ShortDatePattern : dateTimeFormatInfo.LongDatePattern;
            // With en-US, short date and short time this yields "M/d/yyyy h:mm tt", so 5 July 2020
            // 15:04 is shown as "7/5/2020 3:04 PM".
            var format = UseTime ? string.Intern(string.Concat(dateFormat, " ", timeFormat)) : dateFormat;

            var selectedDateTime = SelectedDateTime;

            // With no selection the method returns null instead of a formatted string, even though
            // the format was already built.
            if (selectedDateTime == null)
                return null;

            var value = selectedDateTime.Value;

            return value.ToString(format, Culture);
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

        private DateTime? GetSelectedDateTimeFromGUI()
        {
            if (SelectedDate is { } date)
            {
                var dateTime = date.Date;
                var time = SelectedTime;
                return dateTime + time.GetValueOrDefault();
            }

            return null;
        }
    }
}
