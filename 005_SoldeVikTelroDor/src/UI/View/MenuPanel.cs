/*
 * Lays out menu items in a row or a column, and fits a horizontal row into the available width by
 * collapsing expandable items from the end. An item counts as expandable if it implements
 * IExpandable itself or if it is a PopupButton whose PopupContent does. MeasureOverride reports a
 * size built from the children's desired sizes. ArrangeOverride picks each horizontal child's
 * width, calls Collapse or Expand on the expandable ones, and positions them. In vertical mode it
 * stacks children and gives any that run past the bottom an empty rectangle.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using SoldeVik.TelroDor.Internal;

namespace SoldeVik.TelroDor.UI.View
{
    public sealed class MenuPanel : StackPanel
    {
        protected override Size MeasureOverride(Size availableSize)
        {
            // Horizontally, a child's width is added only while the running total stays within the
            // available width, and the height is the last child's. Vertically, heights add up and
            // the width is the last child's.
            var required = new Size(0, 0);
            foreach(UIElement element in this.Children)
            {
                element.Measure(availableSize);
                if (this.Orientation == Orientation.Horizontal)
                {
                    var size = element.DesiredSize;
                    required.Height = size.Height;
                    double totalWidth = required.Width + size.Width;
                    if(totalWidth <= availableSize.Width)
                    {
                        required.Width = totalWidth;
                    }
                }
                else
                {
                    var size = element.DesiredSize;
                    required.Width = size.Width;
                    double totalHeight = required.Height + size.Height;
                    required.Height = totalHeight;
                }
            }
            return required;
        }

        protected override Size ArrangeOverride(Size arrangeSize)
        {
            if (this.Orientation == Orientation.Horizontal)
            {
                var textboxes = this.Children.OfType<UIElement>().ToList();
                var widths = new List<double>();
                // The starting widths come from GetMaxSize for expandable children and from
                // DesiredSize for all others.
                foreach (var control in textboxes)
                {
                    Size size = control.DesiredSize;
                    var expandable = control as IExpandable;
                    if (expandable == null)
                    {
                        expandable = (control as PopupButton)?.PopupContent as IExpandable;
                    }
                    if (expandable != null)
                    {
                        size = expandable.GetMaxSize();
                    }
                    widths.Add(size.Width);
                }
                // first is the lowest index whose expandable gets collapsed. It stays int.MaxValue
                // when the full widths already fit, so every expandable is then expanded.
                int first = int.MaxValue;
                if (widths.Sum() > arrangeSize.Width)
                {
                    // Walks back from the last child, lowering each width to its minimum until the
                    // sum fits. Example: with max widths 100, 80 and 60, minimums of 30 and 200
                    // available, index 2 drops to 30 (sum 210) and index 1 drops to 30 (sum 160),
                    // so first is 1 and only index 0 stays expanded. If even the minimums never
                    // fit, first stays int.MaxValue and the reduced widths are still used.
                    for (int i = textboxes.Count - 1; i >= 0; i--)
                    {
                        var c = textboxes[i];
                        Size s = c.DesiredSize;
                        var expandable = c as IExpandable;
                        if (expandable == null)
                        {
                            expandable = (c as PopupButton)?.PopupContent as IExpandable;
                        }
                        if (expandable != null)
                        {
                            s = expandable.GetMinSize();
                        }

                        if (s.Width < widths[i])
                        {
                            widths[i] = s.Width;
                        }

                        if (widths.Sum() <= arrangeSize.Width)
                        {
                            first = i;
                            break;
                        }
                    }
                }

                for (int i = 0; i < textboxes.Count; i++)
                {
                    var c = textboxes[i];
                    var expandable = c as IExpandable;
                    if (expandable == null)
                    {
                        expandable = (c as PopupButton)?.PopupContent as IExpandable;
                    }
                    if (expandable != null)
                    {
                        if (i >= first) expandable.Collapse();
                        else expandable.Expand();
                    }
                }

                // up is the running x offset and down is the y offset. Center and Stretch both
                // centre the child on its desired height. A child that is not a FrameworkElement
                // is not arranged, but its width still moves up forward.
                double up = 0, down = 0;
                for (int i = 0; i < textboxes.Count; i++)
                {
                    var element = textboxes[i];
                    var size = element.DesiredSize;
                    if (element is FrameworkElement tb)
                    {
                        switch (tb.VerticalAlignment)
                        {
                            case VerticalAlignment.Top:
                                down = 0;
                                break;
                            case VerticalAlignment.Center:
                                down = (arrangeSize.Height - size.Height) / 2;
                                break;
                            case VerticalAlignment.Bottom:
                                down = arrangeSize.Height - size.Height;
                                break;
                            case VerticalAlignment.Stretch:
                                down = (arrangeSize.Height - size.Height) / 2;
                                break;
                        }
                        tb.Arrange(new Rect(up, down, widths[i], size.Height));
                    }
                    up += widths[i];
                }
            }
            else
            {
                double y = 0;
                foreach (UIElement element in this.Children)
                {
                    var size = element.DesiredSize;
                    // Once a child overflows, y is already past the height, so every later child
                    // also gets an empty rectangle.
                    if (y + size.Height > arrangeSize.Height)
                    {
                        element.Arrange(new Rect(0, 0, 0, 0));
                    }
                    else
                    {
                        element.Arrange(new Rect(0, y, size.Width, size.Height));
                    }
                    y += element.DesiredSize.Height;
                }
            }

            // The panel claims the whole size it was given, whatever the children used.
            return arrangeSize;
        }
    }
}
