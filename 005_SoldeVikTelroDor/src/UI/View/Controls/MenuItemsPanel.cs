/*
 * Lays out children in side-by-side slots (the code names them rows), choosing how many slots fit
 * the width and dealing children into them in turn, tallest first. Measure records an entry for
 * each new child in the shared position map and reports the tallest slot's stacked height. Arrange
 * places every child at its own origin and moves it with an animated TranslateTransform, fading it
 * in when its slot position changes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Animation;
using ArcGIS.Desktop.Framework.Controls;

namespace SoldeVik.TelroDor.UI.View.Controls {
 public sealed class MenuItemsPanel : Panel {

  /// <summary>
  /// When true, each new band of slots starts level, below the tallest slot so far.
  /// </summary>
  public static readonly DependencyProperty StretchToRowsProperty = DependencyProperty.Register(nameof(StretchToRows), typeof(bool), typeof(MenuItemsPanel), new(false));
  public bool StretchToRows { get => (bool)GetValue(StretchToRowsProperty); set => SetValue(StretchToRowsProperty, value); }

  /// <summary>
  /// The last target offset given to each child, with X holding the slot's horizontal offset and Y
  /// its vertical position; (-1,-1) marks a child not yet placed.
  /// </summary>
  private readonly Dictionary<UIElement, Point> prevPositions = new();

  protected override Size MeasureOverride(Size availableSize) {

   foreach(UIElement? child in Children) {
    child.Measure(availableSize);
    // Seeding here lets Arrange find the child, and since no offset equals -1 its first placement
    // fades it in.
    if(!prevPositions.ContainsKey(child)) {
     prevPositions[child] = new(-1, -1);
    }
   }

   // Measure and Arrange must sort the same way so that each child lands in the same slot in both
   // passes.
   var sortedItems = Children.OfType<UIElement>().OrderByDescending(a => a.DesiredSize.Height).ThenByDescending(a => a.DesiredSize.Width).ToArray();
   int itemsPerRow = GetItemsPerRow(sortedItems, availableSize);
   double[] rowSizes = new double[itemsPerRow];
   int i = 0;
   foreach(UIElement child in sortedItems) {
    // Child i goes into slot i % itemsPerRow, so each slot's height is the sum of its members'
    // heights.
    rowSizes[i++ % itemsPerRow] += child.DesiredSize.Height;
   }
   return new(availableSize.Width, rowSizes.Max());
  }

  protected override Size ArrangeOverride(Size finalSize) {
   var sortedItems = Children.OfType<UIElement>().OrderByDescending(a => a.DesiredSize.Height).ThenByDescending(a => a.DesiredSize.Width).ToArray();
   int itemsPerRow = GetItemsPerRow(sortedItems, finalSize);
   double[] rowSizes = new double[itemsPerRow];
   int i = 0;
   foreach(UIElement child in sortedItems) {
    // Each slot is as wide as its widest member.
    rowSizes[i % itemsPerRow] = Math.Max(rowSizes[i % itemsPerRow], child.DesiredSize.Width);
    ++i;
   }

   var rowPositions = new double[itemsPerRow];
   var rowHeights = new double[itemsPerRow];
   // Slot j's horizontal offset is the sum of the widths of slots 0 to j-1; widths 100 and 80 give
   // offsets 0 and 100.
   for(int j = 0; j < itemsPerRow; ++j) {
    for(int k = 0; k <= j - 1; k++) {
     rowHeights[j % itemsPerRow] += rowSizes[k];
    }
   }

   int column = 0;
   foreach(UIElement child in sortedItems) {
    if(child.RenderTransform is not TranslateTransform transform) {
     child.RenderTransformOrigin = new Point(0, 0);
     transform = new TranslateTransform();
     child.RenderTransform = transform;
    }

    double rowHeight = rowHeights[column % itemsPerRow];
    // Every child is arranged at the origin, so its visible position comes only from the
    // transform.
    child.Arrange(new Rect(new Point(0, 0), child.DesiredSize));
    if(prevPositions.TryGetValue(child, out var prevPos) is true) {
     // The fade runs only when both offsets differ from the previous ones.
     if(prevPos.X != rowHeight && prevPos.Y != rowPositions[column % itemsPerRow]) {
      var animation = new DoubleAnimation(0, 1, new Duration(TimeSpan.FromMilliseconds(500))) { EasingFunction = new ExponentialEase() { EasingMode = EasingMode.EaseIn, Exponent = 2 } };
      child.BeginAnimation(OpacityProperty, animation, HandoffBehavior.Compose);
     }
     prevPositions[child] = new(rowHeight, rowPositions[column % itemsPerRow]);
    }

    transform.BeginAnimation(TranslateTransform.XProperty, new DoubleAnimation(rowHeight, TimeSpan.FromMilliseconds(300)), HandoffBehavior.Compose);
    transform.BeginAnimation(TranslateTransform.YProperty, new DoubleAnimation(rowPositions[column % itemsPerRow], TimeSpan.FromMilliseconds(300)), HandoffBehavior.Compose);

    // At each multiple of itemsPerRow past the first, every slot's Y is raised to the current
    // maximum.
    if(StretchToRows && column > 0 && column % itemsPerRow == 0) {
     double prev = rowPositions.Max();
     for(int k = 0; k < rowPositions.Length; ++k) {
      rowPositions[k] = prev;
     }
    }
    rowPositions[column % itemsPerRow] += child.DesiredSize.Height;
    column++;
   }

   return finalSize;
  }

  /// <summary>
  /// Tries counts from one upward and returns the last one whose slot widths still fit; widths 100,
  /// 80 and 60 in 200 give 2, since 3 slots need 240. An empty list yields 1.
  /// </summary>
  private static int GetItemsPerRow(UIElement[] items, Size availableSize) {
   for(int itemsPerRow = 1; itemsPerRow <= items.Length; ++itemsPerRow) {
    double[] rowSizes = new double[itemsPerRow];
    for(int i = 0; i < items.Length; ++i) {
     rowSizes[i % itemsPerRow] = Math.Max(rowSizes[i % itemsPerRow], items[i].DesiredSize.Width);
    }
    if(rowSizes.Sum() > availableSize.Width) {
     return Math.Max(itemsPerRow - 1, 1);
    } else if(itemsPerRow == items.Length) {
     return itemsPerRow;
    }
   }
   return 1;
  }
 }
}
