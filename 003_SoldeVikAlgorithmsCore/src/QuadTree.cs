/*
 * Holds axis-aligned rectangles and a generic spatial index. QuadTree forwards Insert, Query,
 * ForEach and Count to a single root node built from the given rectangle and tolerance.
 */
using System.Collections.Generic;

namespace SoldeVik.Algorithms.Core
{
  public class XtRectangle
  {
    public double XMin { get; set; }
    public double YMin { get; set; }
    public double XMax { get; set; }
    public double YMax { get; set; }
    public double Width => this.XMax - this.XMin;

    public double Height => this.YMax - this.YMin;

    /// <summary>
    /// A rectangle is empty only when both width and height are zero. A zero-width but tall
    /// rectangle is not empty.
    /// </summary>
    public bool IsEmpty => this.Width == 0.0 && this.Height == 0.0;

    public XtRectangle(double xMin, double yMin, double xMax, double yMax)
    {
      this.XMin = xMin;
      this.YMin = yMin;
      this.XMax = xMax;
      this.YMax = yMax;
    }

    public static bool Intersect(XtRectangle lhs, XtRectangle rhs)
    {
      // Shared edges count as intersecting, since only strict comparisons reject a pair.
      return !(lhs.XMin > rhs.XMax) && !(lhs.YMin > rhs.YMax) && !(lhs.XMax < rhs.XMin) && !(lhs.YMax < rhs.YMin);
    }
  }

  public class QuadTree<T> where T : IHasRectangle
  {
    private QuadTreeNode<T> _root;
    private XtRectangle _rectangle;

    public XtRectangle Rectangle => this._rectangle;

    public int Count => this._root.Count;

    public QuadTree(XtRectangle rectangle, double tolerance)
    {
      this._rectangle = rectangle;
      this._root = new QuadTreeNode<T>(this._rectangle, tolerance);
    }

    public void Insert(T item)
    {
      this._root.Insert(item);
    }

    public List<T> Query(XtRectangle area)
    {
      return this._root.Query(area);
    }

    public void ForEach(QuadTree<T>.QTAction action)
    {
      this._root.ForEach(action);
    }

    public delegate void QTAction(QuadTreeNode<T> obj);
  }
}
