/*
 * Draws two concentric elliptical bands around a control in the adorner layer and fades them in
 * when loaded. The outer band, painted with the control's BorderBrush, is 3 units thick and sits 2
 * units outside the control's edge; the inner band fills that 2-unit gap with the window
 * background brush. The geometry is sized once from the control's ActualWidth and ActualHeight at
 * construction, so later size changes do not reshape the rings.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;
using System.Windows.Media.Animation;
using SoldeVik.TelroDor.UI.Common;

namespace SoldeVik.TelroDor.Internal
{
    internal sealed class RingAdorner : Adorner
    {
        private const double RingThickness = 3;
        private const double RingGap = 2;
        private readonly Brush gapBrush;
        private readonly Geometry outerRing;
        private readonly Geometry innerRing;

        public RingAdorner(UIElement adornedElement)
            : base(adornedElement)
        {
            // The adorner is decorative only: it takes no mouse input or focus, and drawing beyond
            // the adorned bounds is allowed because the rings lie outside them.
            this.IsHitTestVisible = false;
            this.Focusable = false;
            this.ClipToBounds = false;
            this.gapBrush = (Brush) Application.Current.FindResource(ColorSchemeBrush.XtWindowBackgroundBrush);
            // The cast requires a FrameworkElement, and OnRender further requires a Control for
            // its BorderBrush.
            FrameworkElement child = (FrameworkElement) this.AdornedElement;
            double actualWidth = child.ActualWidth;
            double actualHeight = child.ActualHeight;
            Point center = new Point(actualWidth / 2, actualHeight / 2);
            // Example: a 100 by 40 control gives radii 55 and 25 for the outer ellipse and 52 and
            // 22 for the hole, leaving a 3-unit band.
            this.outerRing = new CombinedGeometry(GeometryCombineMode.Exclude,
                new EllipseGeometry(center, actualWidth / 2 + RingThickness + RingGap, actualHeight / 2 + RingThickness + RingGap),
                new EllipseGeometry(center, actualWidth / 2 + RingGap, actualHeight / 2 + RingGap));
            this.innerRing = new CombinedGeometry(GeometryCombineMode.Exclude,
                new EllipseGeometry(center, actualWidth / 2 + RingGap, actualHeight / 2 + RingGap),
                new EllipseGeometry(center, actualWidth / 2, actualHeight / 2));
            this.Loaded += new RoutedEventHandler(this.OnLoaded);
        }

        protected override void OnRender(DrawingContext drawingContext)
        {
            // The pen is null, so only fills are drawn, the outer band first.
            drawingContext.DrawGeometry(((Control) this.AdornedElement).BorderBrush, (Pen) null, this.outerRing);
            drawingContext.DrawGeometry(this.gapBrush, (Pen) null, this.innerRing);
            base.OnRender(drawingContext);
        }

        private void OnLoaded(object sender, RoutedEventArgs e)
        {
            // Opacity runs from 0 to 1 over 200 milliseconds each time the adorner is loaded.
            DoubleAnimation d = new DoubleAnimation();
            d.From = new double?(0d);
            d.To = new double?(1d);
            d.Duration = new Duration(TimeSpan.FromMilliseconds(200d));
            DoubleAnimation animation = d;
            Storyboard storyboard = new Storyboard();
            storyboard.Children.Add(animation);
            Storyboard.SetTarget(storyboard, this);
            Storyboard.SetTargetProperty(animation, new PropertyPath(UIElement.OpacityProperty));
            storyboard.Begin(this);
        }
    }
}
