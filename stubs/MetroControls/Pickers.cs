// Stand-in for the metro controls library: the date and time pickers, whose selected value is written to and read from their text box.
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Controls;

namespace SoldeVik.TelroDor.MahApps.Metro.Controls
{
    public enum TimePickerFormat
    {
        Long = 0,
        Short = 1,
    }

    public abstract class TimePickerBase : Control
    {
        public static readonly DependencyProperty SelectedDateTimeProperty = DependencyProperty.Register(
            nameof(SelectedDateTime), typeof(DateTime?), typeof(TimePickerBase),
            new PropertyMetadata(null, (d, e) => ((TimePickerBase)d).WriteValueToTextBox()));

        public static readonly DependencyProperty CultureProperty = DependencyProperty.Register(
            nameof(Culture), typeof(CultureInfo), typeof(TimePickerBase));

        public static readonly DependencyProperty TimeFormatProperty = DependencyProperty.Register(
            nameof(TimeFormat), typeof(TimePickerFormat), typeof(TimePickerBase), new PropertyMetadata(TimePickerFormat.Long));

        protected TextBox textBox;

        public DateTime? SelectedDateTime
        {
            get => (DateTime?)this.GetValue(SelectedDateTimeProperty);
            set => this.SetValue(SelectedDateTimeProperty, value);
        }

        public CultureInfo Culture
        {
            get => (CultureInfo)this.GetValue(CultureProperty) ?? CultureInfo.CurrentCulture;
            set => this.SetValue(CultureProperty, value);
        }

        public TimePickerFormat TimeFormat
        {
            get => (TimePickerFormat)this.GetValue(TimeFormatProperty);
            set => this.SetValue(TimeFormatProperty, value);
        }

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            this.textBox = this.GetTemplateChild("PART_TextBox") as TextBox;
            this.WriteValueToTextBox();
        }

        protected virtual void WriteValueToTextBox()
        {
            if (this.textBox != null)
                this.textBox.Text = this.GetValueForTextBox();
        }

        protected virtual string GetValueForTextBox() => this.SelectedDateTime?.ToString(this.Culture);

        protected virtual void SetSelectedDateTime()
        {
            if (this.textBox != null && DateTime.TryParse(this.textBox.Text, this.Culture, DateTimeStyles.None, out var result))
                this.SetValue(SelectedDateTimeProperty, result);
        }
    }

    public class TimePicker : TimePickerBase
    {
    }

    public class DateTimePicker : TimePickerBase
    {
        public static readonly DependencyProperty DisplayDateProperty = DependencyProperty.Register(
            nameof(DisplayDate), typeof(DateTime), typeof(DateTimePicker));

        public static readonly DependencyProperty DateFormatProperty = DependencyProperty.Register(
            nameof(DateFormat), typeof(DatePickerFormat), typeof(DateTimePicker), new PropertyMetadata(DatePickerFormat.Short));

        public DateTime DisplayDate
        {
            get => (DateTime)this.GetValue(DisplayDateProperty);
            set => this.SetValue(DisplayDateProperty, value);
        }

        public DatePickerFormat DateFormat
        {
            get => (DatePickerFormat)this.GetValue(DateFormatProperty);
            set => this.SetValue(DateFormatProperty, value);
        }

        public DateTime? SelectedDate => this.SelectedDateTime?.Date;

        public TimeSpan? SelectedTime => this.SelectedDateTime?.TimeOfDay;
    }
}
