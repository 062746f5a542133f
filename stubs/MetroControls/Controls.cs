// Stand-in for the metro controls library: a window that holds its dialogs, and the plain controls the views place.
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;
using SoldeVik.TelroDor.MahApps.Metro.Controls.Dialogs;

namespace SoldeVik.TelroDor.MahApps.Metro.Controls
{
    public class MetroWindow : Window
    {
        public static readonly DependencyProperty RightWindowCommandsProperty = DependencyProperty.Register(
            nameof(RightWindowCommands), typeof(WindowCommands), typeof(MetroWindow));

        public static readonly DependencyProperty LeftWindowCommandsProperty = DependencyProperty.Register(
            nameof(LeftWindowCommands), typeof(WindowCommands), typeof(MetroWindow));

        internal readonly List<BaseMetroDialog> Dialogs = new List<BaseMetroDialog>();

        public WindowCommands RightWindowCommands
        {
            get => (WindowCommands)this.GetValue(RightWindowCommandsProperty);
            set => this.SetValue(RightWindowCommandsProperty, value);
        }

        public WindowCommands LeftWindowCommands
        {
            get => (WindowCommands)this.GetValue(LeftWindowCommandsProperty);
            set => this.SetValue(LeftWindowCommandsProperty, value);
        }

        public MetroDialogSettings MetroDialogOptions { get; set; } = new MetroDialogSettings();
    }

    public class WindowCommands : ItemsControl
    {
    }

    public class MetroContentControl : ContentControl
    {
    }

    public class MetroProgressBar : ProgressBar
    {
    }

    public class ProgressRing : Control
    {
        public static readonly DependencyProperty IsActiveProperty = DependencyProperty.Register(
            nameof(IsActive), typeof(bool), typeof(ProgressRing), new PropertyMetadata(true));

        public bool IsActive
        {
            get => (bool)this.GetValue(IsActiveProperty);
            set => this.SetValue(IsActiveProperty, value);
        }
    }

    public class NumericUpDown : Control
    {
        public static readonly DependencyProperty ValueProperty = DependencyProperty.Register(
            nameof(Value), typeof(double?), typeof(NumericUpDown),
            new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, null, CoerceValue));

        public static readonly DependencyProperty MinimumProperty = DependencyProperty.Register(
            nameof(Minimum), typeof(double), typeof(NumericUpDown), new PropertyMetadata(double.MinValue));

        public static readonly DependencyProperty MaximumProperty = DependencyProperty.Register(
            nameof(Maximum), typeof(double), typeof(NumericUpDown), new PropertyMetadata(double.MaxValue));

        public static readonly DependencyProperty IntervalProperty = DependencyProperty.Register(
            nameof(Interval), typeof(double), typeof(NumericUpDown), new PropertyMetadata(1d));

        public double? Value
        {
            get => (double?)this.GetValue(ValueProperty);
            set => this.SetValue(ValueProperty, value);
        }

        public double Minimum
        {
            get => (double)this.GetValue(MinimumProperty);
            set => this.SetValue(MinimumProperty, value);
        }

        public double Maximum
        {
            get => (double)this.GetValue(MaximumProperty);
            set => this.SetValue(MaximumProperty, value);
        }

        public double Interval
        {
            get => (double)this.GetValue(IntervalProperty);
            set => this.SetValue(IntervalProperty, value);
        }

        private static object CoerceValue(DependencyObject d, object value)
        {
            var control = (NumericUpDown)d;
            if (value is double v)
                return System.Math.Min(control.Maximum, System.Math.Max(control.Minimum, v));
            return value;
        }
    }

    public static class Extensions
    {
        public static T Invoke<T>(this DispatcherObject dispatcherObject, Func<T> func)
            => dispatcherObject.Dispatcher.CheckAccess() ? func() : dispatcherObject.Dispatcher.Invoke(func);
    }

    public static class ScrollViewerHelper
    {
        public static readonly DependencyProperty VerticalOffsetProperty = DependencyProperty.RegisterAttached(
            "VerticalOffset", typeof(double), typeof(ScrollViewerHelper),
            new PropertyMetadata(0d, (d, e) => (d as ScrollViewer)?.ScrollToVerticalOffset((double)e.NewValue)));

        public static double GetVerticalOffset(DependencyObject element) => (double)element.GetValue(VerticalOffsetProperty);

        public static void SetVerticalOffset(DependencyObject element, double value) => element.SetValue(VerticalOffsetProperty, value);
    }
}
