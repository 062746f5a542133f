/*
 * Draws the drop-position marker on a list item under the pointer: a thin black line and a thicker
 * red line with arrowheads at both ends, along the top or bottom edge chosen by IsAboveElement.
 * The constructor adds the adorner to the given layer. Attach adds it if absent and shows it, and Remove
 * only collapses it, leaving it in the layer.
 */
using System.Windows;
using System.Windows.Documents;
using System.Windows.Media;

namespace SoldeVik.TelroDor.UI.Common.DragAndDrop;

/// <summary>
/// The adorner which is used to render a line with arrow marks
/// to indicate a distinct insertion point within a ListBox.
/// </summary>
public class ListBoxAdorner : Adorner
{
  /// <summary>
  /// The layer on which all the ListBoxAdorners are rendered.
  /// </summary>
  private AdornerLayer _adornerLayer;
  /// <summary>
  /// Indicates whether the line is rendered
  /// at the top or bottom of the ListBoxItem being adorned.
  /// </summary>
  private bool _isAboveElement;

  /// <summary>
  /// Gets or sets whether the line is rendered at the top of the adorned element.
  /// </summary>
  public bool IsAboveElement
  {
    get => _isAboveElement;
    set => _isAboveElement = value;
  }

  /// <summary>
  /// Initializes a new instance of the <see cref="ListBoxAdorner"/> class.
  /// </summary>
  /// <param name="adornedElement"></param>
  /// <param name="adornerLayer"></param>
  public ListBoxAdorner(UIElement adornedElement, AdornerLayer adornerLayer)
    : base(adornedElement)
  {
    _adornerLayer = adornerLayer;
    _adornerLayer.Add(this);
  }

  /// <inheritdoc />
  protected override void OnRender(DrawingContext drawingContext)
  {
    // The rect starts at 0,0 in the adorned element's own space and spans its desired size; for a
    // 200 by 20 item, the bottom edge is y = 20.
    Rect rect = new Rect(AdornedElement.DesiredSize);
    var linePen = new Pen(new SolidColorBrush(Colors.Black), 1);
    var arrowPen = new Pen(new SolidColorBrush(Colors.Red), 2);

    if (IsAboveElement)
    {
      drawingContext.DrawLine(linePen, new Point(rect.TopLeft.X + 5, rect.TopLeft.Y + 2), new Point(rect.TopRight.X, rect.TopRight.Y + 2));
      drawingContext.DrawLine(arrowPen, new Point(rect.TopLeft.X + 5, rect.TopLeft.Y), rect.TopRight);
      // Left arrowhead: two strokes start at x = 0, 5 pixels below and above the edge, and meet at
      // x = 5 on the edge. The head points toward the item and spans 10 pixels across the edge.
      drawingContext.DrawLine(arrowPen, new Point(rect.TopLeft.X, rect.TopLeft.Y + 5), new Point(rect.TopLeft.X + 5, rect.TopLeft.Y));
      drawingContext.DrawLine(arrowPen, new Point(rect.TopLeft.X, rect.TopLeft.Y - 5), new Point(rect.TopLeft.X + 5, rect.TopLeft.Y));
      // Right arrowhead starts 5 pixels past the right edge, so it is drawn just outside the
      // item's bounds, pointing back at the line's end.
      drawingContext.DrawLine(arrowPen, new Point(rect.TopRight.X + 5, rect.TopRight.Y + 5), rect.TopRight);
      drawingContext.DrawLine(arrowPen, new Point(rect.TopRight.X + 5, rect.TopRight.Y - 5), rect.TopRight);
    }
    else
    {
      drawingContext.DrawLine(linePen, new Point(rect.BottomLeft.X + 5, rect.BottomLeft.Y + 2), new Point(rect.BottomRight.X, rect.BottomRight.Y + 2));
      drawingContext.DrawLine(arrowPen, new Point(rect.BottomLeft.X + 5, rect.BottomLeft.Y), rect.BottomRight);
      drawingContext.DrawLine(arrowPen, new Point(rect.BottomLeft.X, rect.BottomLeft.Y + 5), new Point(rect.BottomLeft.X + 5, rect.BottomLeft.Y));
      drawingContext.DrawLine(arrowPen, new Point(rect.BottomLeft.X, rect.BottomLeft.Y - 5), new Point(rect.BottomLeft.X + 5, rect.BottomLeft.Y));
      drawingContext.DrawLine(arrowPen, new Point(rect.BottomRight.X + 5, rect.BottomRight.Y + 5), rect.BottomRight);
      drawingContext.DrawLine(arrowPen, new Point(rect.BottomRight.X + 5, rect.BottomRight.Y - 5), rect.BottomRight);
    }
  }

  /// <summary>
  /// Causes the AdornerLayer to add me.
  /// </summary>
  internal void Attach()
  {
    if (VisualParent == null)
      _adornerLayer.Add(this);
    this.Visibility = Visibility.Visible;
  }

  /// <summary>
  /// Hides this adorner.
  /// </summary>
  public void Remove()
  {
    this.Visibility = Visibility.Collapsed;
  }
}
