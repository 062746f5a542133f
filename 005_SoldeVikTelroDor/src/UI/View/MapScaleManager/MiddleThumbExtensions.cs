/*
 * Colours a Thumb's background according to where its data context's minimum and maximum scale sit
 * against limits that come from outside the element. Four attached properties supply two value
 * lists and two brushes. Setting any of them reruns one update routine, which reduces each list to
 * its largest value and converts that value through the element's scale service. The routine then
 * applies a solid out-of-parent brush, a solid in-parent brush, or a horizontal gradient that
 * marks the out-of-range ends. Throughout, a value of 0 means no limit, and the update needs both
 * brushes and a TocElement data context to produce a result.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Media;
using System.Collections.Generic; 
using SoldeVik.TelroDor.UI.ViewModels.MapScaleManager;

namespace SoldeVik.TelroDor.UI.View.MapScaleManager
{
    public static class MiddleThumbExtensions
    {
        /// <summary>
        /// Width of the gap between two stops at nearly the same offset, so the colour changes at a
        /// hard edge instead of blending.
        /// </summary>
        private const double GradientStopOffsetEpsilon = 0.001; 

        /// <summary>
        /// The change callbacks of all four properties call the same update, so the background is
        /// recomputed whichever input arrives last; until both brushes are set the update returns
        /// without touching the thumb.
        /// </summary>
        public static readonly DependencyProperty OutOfParentMaximumScaleValuesProperty =
            DependencyProperty.RegisterAttached("OutOfParentMaximumScaleValues",
            typeof(IEnumerable<double>),
            typeof(MiddleThumbExtensions),
            new PropertyMetadata(new PropertyChangedCallback((sender, args) => UpdateThumbBackground(sender as Thumb))));

        public static IEnumerable<double> GetOutOfParentMaximumScaleValues(FrameworkElement element) => (IEnumerable<double>)element.GetValue(OutOfParentMaximumScaleValuesProperty);
        public static void SetOutOfParentMaximumScaleValues(FrameworkElement element, IEnumerable<double> value) => element.SetValue(OutOfParentMaximumScaleValuesProperty, value);

        public static readonly DependencyProperty OutOfParentMinimumScaleValuesProperty =
            DependencyProperty.RegisterAttached("OutOfParentMinimumScaleValues",
            typeof(IEnumerable<double>),
            typeof(MiddleThumbExtensions),
            new PropertyMetadata(new PropertyChangedCallback((sender, args) => UpdateThumbBackground(sender as Thumb))));

        public static IEnumerable<double> GetOutOfParentMinimumScaleValues(FrameworkElement element) => (IEnumerable<double>)element.GetValue(OutOfParentMinimumScaleValuesProperty);
        public static void SetOutOfParentMinimumScaleValues(FrameworkElement element, IEnumerable<double> value) => element.SetValue(OutOfParentMinimumScaleValuesProperty, value);

        public static readonly DependencyProperty OutOfParentScaleBackgroundProperty =
            DependencyProperty.RegisterAttached("OutOfParentScaleBackground",
            typeof(Brush),
            typeof(MiddleThumbExtensions), new PropertyMetadata(new PropertyChangedCallback((sender, args) => UpdateThumbBackground(sender as Thumb))));

        public static Brush GetOutOfParentScaleBackground(FrameworkElement element) => (Brush)element.GetValue(OutOfParentScaleBackgroundProperty);
        public static void SetOutOfParentScaleBackground(FrameworkElement element, Brush value) => element.SetValue(OutOfParentScaleBackgroundProperty, value);

        public static readonly DependencyProperty InParentScaleBackgroundProperty =
            DependencyProperty.RegisterAttached("InParentScaleBackground",
            typeof(Brush),
            typeof(MiddleThumbExtensions), new PropertyMetadata(new PropertyChangedCallback((sender, args) => UpdateThumbBackground(sender as Thumb))));

        public static Brush GetInParentScaleBackground(FrameworkElement element) => (Brush)element.GetValue(InParentScaleBackgroundProperty);
        public static void SetInParentScaleBackground(FrameworkElement element, Brush value) => element.SetValue(InParentScaleBackgroundProperty, value);

        private static void UpdateThumbBackground(Thumb thumb)
        {
            var outOfParentBackground = GetOutOfParentScaleBackground(thumb);
            if (outOfParentBackground == null) return;

            var inParentBackground = GetInParentScaleBackground(thumb);
            if (inParentBackground == null) return;

            // An absent or empty list becomes 0 through DefaultIfEmpty, so Max never throws on it,
            // and that 0 then reads as no limit; for example {500, 2000} gives 2000.
            var minValues = (GetOutOfParentMinimumScaleValues(thumb) ?? Enumerable.Empty<double>()).DefaultIfEmpty().Max();
            var maxValues = (GetOutOfParentMaximumScaleValues(thumb) ?? Enumerable.Empty<double>()).DefaultIfEmpty().Max();

            var tocElement = (TocElement)thumb.DataContext;
            double maxScale = tocElement.MaximumScale;
            double minScale = tocElement.MinimumScale;

            IScale scale = MapParentService.Instance.ScaleService.GetScale(tocElement.TocElement);

            // Zero is kept as zero instead of being converted, so that no limit survives the
            // conversion.
            minValues = (minValues is not 0d) ? scale.GetScale(minValues) : 0d;
            maxValues = (maxValues is not 0d) ? scale.GetScale(maxValues) : 0d;

            // Any of these three cases paints the whole thumb out-of-parent: the element's minimum
            // is below the converted maximum, its maximum is above the converted minimum, or the
            // converted maximum exceeds the converted minimum. Each test is skipped when a value
            // it uses is 0.
            bool parentOutOfBoundsByMin = (maxValues is not 0d && minScale is not 0d && minScale < maxValues);
            bool parentOutOfBoundsByMax = (minValues is not 0d && maxScale is not 0d && maxScale > minValues);
            bool parentIsOutOfBoundsInvalid = (maxValues is not 0d && minValues is not 0d && maxValues > minValues);

            if (parentOutOfBoundsByMin || parentOutOfBoundsByMax || parentIsOutOfBoundsInvalid)
            {
                thumb.SetValue(Control.BackgroundProperty, outOfParentBackground);
                return;
            }

            bool elementScalesEmpty = (maxScale is 0d && minScale is 0d);
            bool parentScalesEmpty = (minValues is 0d && maxValues is 0d);
            // True when each side of the element is either unbounded or lies beyond the
            // corresponding parent value, in which case no partial marking is needed.
            bool parentIsOutOfBoundsValid = (minScale < minValues || minValues is 0d || minScale is 0d) && (maxScale > maxValues || maxValues is 0d || maxScale is 0d);

            if (elementScalesEmpty || parentScalesEmpty || parentIsOutOfBoundsValid)
            {
                thumb.SetValue(Control.BackgroundProperty, inParentBackground);
                return;
            }

            // The span between the element's two scales, used as the denominator for both stop
            // offsets.
            double range = Math.Abs((minScale is not 0d ? minScale : tocElement.MinimumScale)
                         - (maxScale is not 0d ? maxScale : tocElement.MaximumScale));

            LinearGradientBrush brush = new()
            {
                StartPoint = new Point(0, 0),
                EndPoint = new Point(1, 0)
            };

            GradientStopCollection stops = brush.GradientStops;

            // Both brushes must be SolidColorBrush at this point; any other brush type makes these
            // casts throw InvalidCastException.
            var outOfParentColour = ((SolidColorBrush)outOfParentBackground).Color;
            var inParentColour = ((SolidColorBrush)inParentBackground).Color;

            // Left end: out-of-parent colour from 0 up to offset, then in-parent. Example: with
            // minScale 100000, maxScale 1000 and converted max 10900, range is 99000 and offset is
            // 9900 / 99000 = 0.1, giving stops at 0, 0.099 and 0.1.
            if (maxValues is not 0d && maxScale is not 0d)
            {
                double offset = Math.Abs(maxValues - maxScale) / range;
                stops.Add(new GradientStop(outOfParentColour, 0d));
                stops.Add(new GradientStop(outOfParentColour, offset - GradientStopOffsetEpsilon));
                stops.Add(new GradientStop(inParentColour, offset));
            }
            else
            {
                // Without a left-hand limit the gradient starts in-parent at 0.
                stops.Add(new GradientStop(inParentColour, 0d));
            }

            // Right end, mirrored from 1. With converted min 50000 in the same example, offset is
            // 1 - 50000 / 99000 ≈ 0.495, so the thumb is in-parent from 0.1 to about 0.495 and
            // out-of-parent beyond that.
            if (minValues is not 0d && minScale is not 0d)
            {
                double offset = 1 - Math.Abs(minValues - minScale) / range;
                stops.Add(new GradientStop(inParentColour, offset - GradientStopOffsetEpsilon));
                stops.Add(new GradientStop(outOfParentColour, offset));
            }

            thumb.SetValue(Control.BackgroundProperty, brush);
        }
    }
}
