/*
 * Lays out children along a horizontal axis, at positions taken from each child's attached
 * ScaleValue and mapped through the IScale in Scale onto the Minimum to Maximum range. Measuring
 * only passes the available size on to the children. All placement happens in ArrangeOverride,
 * which walks the children in collection order and centres each one on its mapped point. It can
 * then mirror the child, clamp or hide it at the edges, or hide it when it sits too close to the
 * last child shown. Every property here is registered to invalidate arrangement, so changing any
 * of them re-runs the layout.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using SoldeVik.TelroDor.UI.ViewModels.MapScaleManager;

namespace SoldeVik.TelroDor.UI.View.MapScaleManager;

public sealed class ScalePanel : Panel
{
    public IScale Scale
    {
        get { return (IScale)GetValue(ScaleProperty); }
        set { SetValue(ScaleProperty, value); }
    }
    public double Minimum
    {
        get { return (double)GetValue(MinimumProperty); }
        set { SetValue(MinimumProperty, value); }
    }
    public double Maximum
    {
        get { return (double)GetValue(MaximumProperty); }
        set { SetValue(MaximumProperty, value); }
    }
    public bool SearchForScaleValue
    {
        get { return (bool)GetValue(SearchForScaleValueProperty); }
        set { SetValue(SearchForScaleValueProperty, value); }
    }
    public bool AllowChildrenOverlapping
    {
        get { return (bool)GetValue(AllowChildrenOverlappingProperty); }
        set { SetValue(AllowChildrenOverlappingProperty, value); }
    }
    public bool ArrangeFromLeft
    {
        get { return (bool)GetValue(ArrangeFromLeftProperty); }
        set { SetValue(ArrangeFromLeftProperty, value); }
    }
    public PreventChildrenClippingMethod PreventChildrenClipping
    {
        get { return (PreventChildrenClippingMethod)GetValue(PreventChildrenClippingProperty); }
        set { SetValue(PreventChildrenClippingProperty, value); }
    }
    public double MinimumDistanceBetweenChildren
    {
        get { return (double)GetValue(MinimumDistanceBetweenChildrenProperty); }
        set { SetValue(MinimumDistanceBetweenChildrenProperty, value); }
    }

    /// <summary>
    /// Each child must be measured before it is arranged so that its DesiredSize is set; the panel
    /// then returns the base result rather than a size built from its children, so its own size
    /// depends on what its parent gives it.
    /// </summary>
    protected override Size MeasureOverride(Size availableSize)
    {
        foreach (UIElement child in Children)
        {
            child.Measure(availableSize);
        }
        return base.MeasureOverride(availableSize);
    }
    protected override Size ArrangeOverride(Size finalSize)
    {
        IScale scale = Scale;
        double scaleTransformationStart = Minimum;
        double scaleTransformationEnd = Maximum;
        // Right edge, in unmirrored coordinates, of the last child that was shown; starting at
        // MinValue lets the first child always pass the spacing test.
        double lastChildRight = double.MinValue;
        foreach (UIElement child in Children)
        {
            Size childDesiredSize = child.DesiredSize;
            double childOffsetY = 0;
            FrameworkElement? childAsFrameworkElement = child as FrameworkElement;
            if (childAsFrameworkElement != null)
            {
                // Top and any other alignment keep offset 0; Stretch changes only the local copy
                // of the desired height, so the child is arranged at the full panel height.
                switch (childAsFrameworkElement.VerticalAlignment)
                {
                    case VerticalAlignment.Bottom:
                        childOffsetY = finalSize.Height - childDesiredSize.Height;
                        break;
                    case VerticalAlignment.Center:
                        childOffsetY = (finalSize.Height - childDesiredSize.Height) / 2;
                        break;
                    case VerticalAlignment.Stretch:
                        childDesiredSize.Height = finalSize.Height;
                        break;
                }
            }
            double childScaleValue;
            double childScaleTransformationRatio;
            // Any exception in this block, including one from a null Scale, collapses the child to
            // an empty rect at the origin and skips it, so it neither shows nor moves
            // lastChildRight.
            try
            {
                childScaleValue = FindScaleValue(child);
                if (double.IsNaN(childScaleValue))
                {
                    childScaleValue = Minimum;
                }
                childScaleTransformationRatio = scale.GetRelativePosition(childScaleValue, scaleTransformationStart, scaleTransformationEnd);
            }
            catch
            {
                child.Arrange(new Rect(0, 0, 0, 0));
                continue;
            }
            // Centres the child on its mapped point: with panel width 200, ratio 0.25 and a child
            // 20 wide, 200 * 0.25 - 10 = 40.
            double childScaleLeft = finalSize.Width * childScaleTransformationRatio - (childDesiredSize.Width / 2);
            double childRectLeft = childScaleLeft;
            double childRectTop = childOffsetY;
            // The spacing test follows collection order and uses the unmirrored position, so it
            // assumes children sorted by increasing value; a child whose left edge lies less than
            // MinimumDistanceBetweenChildren past the previous shown child's right edge is hidden.
            bool displayElement = AllowChildrenOverlapping || (childScaleLeft >= lastChildRight + MinimumDistanceBetweenChildren);
            if (!ArrangeFromLeft)
            {
                // Mirrors the position: the same child gets 200 - 40 - 20 = 140.
                childRectLeft = finalSize.Width - childScaleLeft - childDesiredSize.Width;
            }
            switch (PreventChildrenClipping)
            {
                case PreventChildrenClippingMethod.SnapToLimits:
                    childRectLeft = Math.Max(childRectLeft, 0);
                    // When the child is wider than the panel, this second bound wins and the left
                    // edge ends up negative.
                    childRectLeft = Math.Min(childRectLeft, finalSize.Width - childDesiredSize.Width);
                    break;
                case PreventChildrenClippingMethod.Hide:
                    if (childRectLeft + childDesiredSize.Width > finalSize.Width || childRectLeft < 0)
                    {
                        displayElement = false;
                    }
                    break;
            }
            // Hidden children keep their position and width but get zero height.
            child.Arrange(new Rect(childRectLeft, childRectTop, childDesiredSize.Width, displayElement ? childDesiredSize.Height : 0));

            if (displayElement)
            {
                // Only shown children move the spacing reference, and it is taken from the
                // unclamped, unmirrored position.
                lastChildRight = childScaleLeft + childDesiredSize.Width;
            }
        }
        return finalSize;
    }

    /// <summary>
    /// Returns the element's own ScaleValue, or, when SearchForScaleValue is set, the first non-NaN
    /// value found by a depth-first walk of its visual descendants; the lazy query stops at the
    /// first hit, and if nothing is found FirstOrDefault yields 0 rather than NaN.
    /// </summary>
    private double FindScaleValue(DependencyObject obj)
    {
        double childScaleValue = GetScaleValue(obj);
        if (!double.IsNaN(childScaleValue))
        {
            return childScaleValue;
        }
        if (!SearchForScaleValue)
        {
            return double.NaN;
        }
        return Enumerable.Range(0, VisualTreeHelper.GetChildrenCount(obj)).Select(i => FindScaleValue(VisualTreeHelper.GetChild(obj, i))).FirstOrDefault(v => !double.IsNaN(v));
    }

    #region Scale

    public static readonly DependencyProperty ScaleProperty = DependencyProperty.Register(
        nameof(Scale), typeof(IScale), typeof(ScalePanel), new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.AffectsArrange));

    #endregion

    #region Minimum

    /// <summary>
    /// Minimum (default 0) and Maximum (default 100) are passed as the start and end of the range
    /// to GetRelativePosition.
    /// </summary>
    public static readonly DependencyProperty MinimumProperty = DependencyProperty.Register(
        nameof(Minimum), typeof(double), typeof(ScalePanel), new FrameworkPropertyMetadata(0.0, FrameworkPropertyMetadataOptions.AffectsArrange));

    #endregion

    #region Maximum

    public static readonly DependencyProperty MaximumProperty = DependencyProperty.Register(
        nameof(Maximum), typeof(double), typeof(ScalePanel), new FrameworkPropertyMetadata(100.0, FrameworkPropertyMetadataOptions.AffectsArrange));

    #endregion

    #region SearchForScaleValue

    public static readonly DependencyProperty SearchForScaleValueProperty = DependencyProperty.Register(
        nameof(SearchForScaleValue), typeof(bool), typeof(ScalePanel), new FrameworkPropertyMetadata(false, FrameworkPropertyMetadataOptions.AffectsArrange));

    #endregion

    #region ScaleValue

    /// <summary>
    /// Set on each child; the NaN default means no value, and AffectsParentArrange makes a change
    /// re-arrange the panel that holds the element.
    /// </summary>
    public static readonly DependencyProperty ScaleValueProperty = DependencyProperty.RegisterAttached(
        "ScaleValue", typeof(double), typeof(ScalePanel), new FrameworkPropertyMetadata(double.NaN, FrameworkPropertyMetadataOptions.AffectsArrange | FrameworkPropertyMetadataOptions.AffectsParentArrange));

    public static double GetScaleValue(DependencyObject obj)
    {
        return (double)obj.GetValue(ScaleValueProperty);
    }

    public static void SetScaleValue(DependencyObject obj, double value)
    {
        obj.SetValue(ScaleValueProperty, value);
    }

    #endregion

    #region AllowOverlapping

    public static readonly DependencyProperty AllowChildrenOverlappingProperty = DependencyProperty.Register(
        nameof(AllowChildrenOverlapping), typeof(bool), typeof(ScalePanel), new FrameworkPropertyMetadata(true, FrameworkPropertyMetadataOptions.AffectsArrange));

    #endregion

    #region ArrangeFromLeft

    public static readonly DependencyProperty ArrangeFromLeftProperty = DependencyProperty.Register(
        nameof(ArrangeFromLeft), typeof(bool), typeof(ScalePanel), new FrameworkPropertyMetadata(true, FrameworkPropertyMetadataOptions.AffectsArrange));

    #endregion

    #region PreventChildrenClipping

    public static readonly DependencyProperty PreventChildrenClippingProperty = DependencyProperty.Register(
        nameof(PreventChildrenClipping), typeof(PreventChildrenClippingMethod), typeof(ScalePanel), new FrameworkPropertyMetadata(PreventChildrenClippingMethod.None, FrameworkPropertyMetadataOptions.AffectsArrange));

    #endregion

    #region MinimumDistanceBetweenChildren

    /// <summary>
    /// Gap in layout units, default 10, consulted only when AllowChildrenOverlapping is false.
    /// </summary>
    public static readonly DependencyProperty MinimumDistanceBetweenChildrenProperty = DependencyProperty.Register(
        nameof(MinimumDistanceBetweenChildren), typeof(double), typeof(ScalePanel), new FrameworkPropertyMetadata(10.0, FrameworkPropertyMetadataOptions.AffectsArrange));

    #endregion
}
