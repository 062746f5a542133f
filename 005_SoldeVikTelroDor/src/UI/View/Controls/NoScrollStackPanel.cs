/*
 * Stacks children like a StackPanel but never scrolls: children that don't fit the available space
 * are arranged into an empty rectangle, so they take no room. Measure uses the last child's size
 * across the stacking direction.
 */
using System.Windows;
using System.Windows.Controls;
using ArcGIS.Desktop.Framework.Controls;

namespace SoldeVik.TelroDor.UI.View.Controls {
 public sealed class NoScrollStackPanel : StackPanel {

  protected override Size MeasureOverride(Size availableSize) {
   Size desiredSize = new();
   foreach(UIElement child in Children) {
    child.Measure(availableSize);
    if(Orientation == Orientation.Vertical) {
     Size childSize = child.DesiredSize;
     desiredSize.Width = childSize.Width;
     double prev = desiredSize.Height;
     childSize = child.DesiredSize;
     desiredSize.Height = prev + childSize.Height;
    } else {
     Size childSize = child.DesiredSize;
     desiredSize.Height = childSize.Height;
     childSize = child.DesiredSize;
     // A child that would overflow the width adds nothing to the desired width.
     if(desiredSize.Width + childSize.Width <= availableSize.Width) {
      desiredSize.Width += childSize.Width;
     }
    }
   }
   return desiredSize;
  }

  protected override Size ArrangeOverride(Size arrangeSize) {
   if(Orientation == Orientation.Horizontal) {
    double x = 0;
    foreach(UIElement child in Children) {
     Size size = child.DesiredSize;
     double height = size.Height;
     // The offset still grows past a hidden child, so once one child overflows, every later one is
     // hidden too.
     if(x + size.Width > arrangeSize.Width) {
      child.Arrange(new Rect(0, 0, 0, 0));
     } else if(child is FrameworkElement element) {
      // Stretch is centred like Center, because the child keeps its desired height.
      double top = element.VerticalAlignment switch {
       VerticalAlignment.Bottom => arrangeSize.Height - size.Height,
       VerticalAlignment.Center or VerticalAlignment.Stretch => (arrangeSize.Height - size.Height) / 2,
       _ => 0
      };
      child.Arrange(new Rect(x, top, size.Width, height));
     }
     x += child.DesiredSize.Width;
    }
   } else {
    double y = 0;
    foreach(UIElement child in Children) {
     Size size = child.DesiredSize;
     if(y + size.Height > arrangeSize.Height) {
      child.Arrange(new Rect(0, 0, 0, 0));
     } else {
      child.Arrange(new Rect(0, y, size.Width, size.Height));
     }
     y += child.DesiredSize.Height;
    }
   }
   return arrangeSize;
  }
 }
}
