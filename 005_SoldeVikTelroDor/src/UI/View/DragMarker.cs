/*
 * Draws a grip pattern of filled squares in two columns on alternating rows, sized from the
 * element's width and painted with its Foreground brush.
 */
using System.Windows;
using System.Windows.Media;
using System.Windows.Controls;

namespace SoldeVik.TelroDor.UI.View
{
    public class DragMarker : FrameworkElement
    {
        public static readonly DependencyProperty ForegroundProperty = RadioButton.ForegroundProperty.AddOwner(typeof(DragMarker));
        public Brush Foreground
        {
            get { return (Brush)GetValue(ForegroundProperty); }
            set { SetValue(ForegroundProperty, value); }
        }

        protected override void OnRender(DrawingContext drawingContext)
        {
            Brush foreground = Foreground;

            // Width splits into five equal columns, so width 50 gives 10-unit squares.
            double cellSize = (ActualWidth / 5);
            // Truncation drops a partial row, so height 35 gives 3 rows.
            int cellHeight = (int)(ActualHeight / cellSize);
            for (int i = 0; i < cellHeight; i++)
            {
                // Only even rows draw, leaving gaps; squares land at x=10 and x=30 in that
                // example.
                if (i % 2 == 0)
                {
                    drawingContext.DrawRectangle(foreground, null, new Rect(cellSize, i * cellSize, cellSize, cellSize));
                    drawingContext.DrawRectangle(foreground, null, new Rect(cellSize * 3, i * cellSize, cellSize, cellSize));
                }
            }
        }
    }
}
