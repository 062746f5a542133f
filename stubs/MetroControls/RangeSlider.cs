// Stand-in for the metro controls library: the range slider (a lower and an upper value between a minimum and a maximum, moved by the thumbs of its template).
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;

namespace SoldeVik.TelroDor.MahApps.Metro.Controls
{
    public class RangeSlider : Control
    {
        public static readonly DependencyProperty MinimumProperty = DependencyProperty.Register(
            nameof(Minimum), typeof(double), typeof(RangeSlider), new FrameworkPropertyMetadata(0.0));

        public static readonly DependencyProperty MaximumProperty = DependencyProperty.Register(
            nameof(Maximum), typeof(double), typeof(RangeSlider), new FrameworkPropertyMetadata(100.0));

        public static readonly DependencyProperty LowerValueProperty = DependencyProperty.Register(
            nameof(LowerValue), typeof(double), typeof(RangeSlider), new FrameworkPropertyMetadata(0.0, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));

        public static readonly DependencyProperty UpperValueProperty = DependencyProperty.Register(
            nameof(UpperValue), typeof(double), typeof(RangeSlider), new FrameworkPropertyMetadata(100.0, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));

        public static readonly RoutedEvent LowerThumbDragStartedEvent = Register<DragStartedEventHandler>(nameof(LowerThumbDragStarted));
        public static readonly RoutedEvent LowerThumbDragDeltaEvent = Register<DragDeltaEventHandler>(nameof(LowerThumbDragDelta));
        public static readonly RoutedEvent LowerThumbDragCompletedEvent = Register<DragCompletedEventHandler>(nameof(LowerThumbDragCompleted));
        public static readonly RoutedEvent UpperThumbDragStartedEvent = Register<DragStartedEventHandler>(nameof(UpperThumbDragStarted));
        public static readonly RoutedEvent UpperThumbDragDeltaEvent = Register<DragDeltaEventHandler>(nameof(UpperThumbDragDelta));
        public static readonly RoutedEvent UpperThumbDragCompletedEvent = Register<DragCompletedEventHandler>(nameof(UpperThumbDragCompleted));
        public static readonly RoutedEvent CentralThumbDragStartedEvent = Register<DragStartedEventHandler>(nameof(CentralThumbDragStarted));
        public static readonly RoutedEvent CentralThumbDragDeltaEvent = Register<DragDeltaEventHandler>(nameof(CentralThumbDragDelta));
        public static readonly RoutedEvent CentralThumbDragCompletedEvent = Register<DragCompletedEventHandler>(nameof(CentralThumbDragCompleted));

        static RoutedEvent Register<T>(string name) => EventManager.RegisterRoutedEvent(name, RoutingStrategy.Bubble, typeof(T), typeof(RangeSlider));

        public double Minimum { get => (double)GetValue(MinimumProperty); set => SetValue(MinimumProperty, value); }
        public double Maximum { get => (double)GetValue(MaximumProperty); set => SetValue(MaximumProperty, value); }
        public double LowerValue { get => (double)GetValue(LowerValueProperty); set => SetValue(LowerValueProperty, value); }
        public double UpperValue { get => (double)GetValue(UpperValueProperty); set => SetValue(UpperValueProperty, value); }

        public event DragStartedEventHandler LowerThumbDragStarted { add => AddHandler(LowerThumbDragStartedEvent, value); remove => RemoveHandler(LowerThumbDragStartedEvent, value); }
        public event DragDeltaEventHandler LowerThumbDragDelta { add => AddHandler(LowerThumbDragDeltaEvent, value); remove => RemoveHandler(LowerThumbDragDeltaEvent, value); }
        public event DragCompletedEventHandler LowerThumbDragCompleted { add => AddHandler(LowerThumbDragCompletedEvent, value); remove => RemoveHandler(LowerThumbDragCompletedEvent, value); }
        public event DragStartedEventHandler UpperThumbDragStarted { add => AddHandler(UpperThumbDragStartedEvent, value); remove => RemoveHandler(UpperThumbDragStartedEvent, value); }
        public event DragDeltaEventHandler UpperThumbDragDelta { add => AddHandler(UpperThumbDragDeltaEvent, value); remove => RemoveHandler(UpperThumbDragDeltaEvent, value); }
        public event DragCompletedEventHandler UpperThumbDragCompleted { add => AddHandler(UpperThumbDragCompletedEvent, value); remove => RemoveHandler(UpperThumbDragCompletedEvent, value); }
        public event DragStartedEventHandler CentralThumbDragStarted { add => AddHandler(CentralThumbDragStartedEvent, value); remove => RemoveHandler(CentralThumbDragStartedEvent, value); }
        public event DragDeltaEventHandler CentralThumbDragDelta { add => AddHandler(CentralThumbDragDeltaEvent, value); remove => RemoveHandler(CentralThumbDragDeltaEvent, value); }
        public event DragCompletedEventHandler CentralThumbDragCompleted { add => AddHandler(CentralThumbDragCompletedEvent, value); remove => RemoveHandler(CentralThumbDragCompletedEvent, value); }

        // The template's thumbs (named as the metro template names them) move the values by the dragged width and raise the slider's events.
        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            Hook("LowerRangeThumb", LowerThumbDragStartedEvent, LowerThumbDragDeltaEvent, LowerThumbDragCompletedEvent, true, false);
            Hook("HigherRangeThumb", UpperThumbDragStartedEvent, UpperThumbDragDeltaEvent, UpperThumbDragCompletedEvent, false, true);
            Hook("MiddleRangeThumb", CentralThumbDragStartedEvent, CentralThumbDragDeltaEvent, CentralThumbDragCompletedEvent, true, true);
        }

        void Hook(string name, RoutedEvent started, RoutedEvent delta, RoutedEvent completed, bool lower, bool upper)
        {
            if (GetTemplateChild(name) is not Thumb thumb) return;
            thumb.DragStarted += (s, e) => RaiseEvent(new DragStartedEventArgs(e.HorizontalOffset, e.VerticalOffset) { RoutedEvent = started, Source = thumb });
            thumb.DragCompleted += (s, e) => RaiseEvent(new DragCompletedEventArgs(e.HorizontalChange, e.VerticalChange, e.Canceled) { RoutedEvent = completed, Source = thumb });
            thumb.DragDelta += (s, e) =>
            {
                var change = ActualWidth > 0 ? e.HorizontalChange * (Maximum - Minimum) / ActualWidth : 0.0;
                if (lower && upper)
                    change = Math.Max(Minimum - LowerValue, Math.Min(Maximum - UpperValue, change));
                if (lower) LowerValue = Math.Max(Minimum, Math.Min(upper ? LowerValue + change : UpperValue, LowerValue + change));
                if (upper) UpperValue = Math.Min(Maximum, Math.Max(lower ? UpperValue + change : LowerValue, UpperValue + change));
                RaiseEvent(new DragDeltaEventArgs(e.HorizontalChange, e.VerticalChange) { RoutedEvent = delta, Source = thumb });
            };
        }
    }
}
