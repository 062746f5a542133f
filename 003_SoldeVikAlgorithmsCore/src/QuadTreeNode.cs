using System;
using System.Collections.Generic;

namespace SoldeVik.Algorithms.Core
{
    /// <summary>
    /// A node of QuadTree: it keeps the items that fit no child and splits into four children on first insert.
    /// </summary>
    public class QuadTreeNode<T> where T : IHasRectangle
    {
        private readonly double _tolerance;
        private readonly List<QuadTreeNode<T>> _children = new List<QuadTreeNode<T>>(4);

        public QuadTreeNode(XtRectangle rectangle, double tolerance)
        {
            Rectangle = rectangle;
            _tolerance = tolerance;
        }

        public XtRectangle Rectangle { get; }

        public List<T> Contents { get; } = new List<T>();

        public bool IsLeaf => Rectangle.IsEmpty || _children.Count == 0;

        public int Count
        {
            get
            {
                var count = Contents.Count;
                foreach (var child in _children)
                    count += child.Count;
                return count;
            }
        }

        public List<T> AllItems
        {
            get
            {
                var items = new List<T>();
                foreach (var child in _children)
                    items.AddRange(child.AllItems);
                items.AddRange(Contents);
                return items;
            }
        }

        public List<T> Query(XtRectangle area)
        {
            var result = new List<T>();
            foreach (var item in Contents)
            {
                if (XtRectangle.Intersect(area, item.Rectangle))
                    result.Add(item);
            }

            foreach (var child in _children)
            {
                if (Contains(child.Rectangle, area))
                {
                    result.AddRange(child.Query(area));
                    break;
                }

                if (Contains(area, child.Rectangle))
                    result.AddRange(child.AllItems);
                else if (XtRectangle.Intersect(child.Rectangle, area))
                    result.AddRange(child.Query(area));
            }

            return result;
        }

        public void Insert(T item)
        {
            if (!Contains(Rectangle, item.Rectangle))
                throw new ArgumentOutOfRangeException(nameof(item), "The item is outside the node.");
            if (_children.Count == 0)
                Subdivide();
            foreach (var child in _children)
            {
                if (Contains(child.Rectangle, item.Rectangle))
                {
                    child.Insert(item);
                    return;
                }
            }

            Contents.Add(item);
        }

        public void ForEach(QuadTree<T>.QTAction action)
        {
            action(this);
            foreach (var child in _children)
                child.ForEach(action);
        }

        private void Subdivide()
        {
            var r = Rectangle;
            if (r.Width * r.Height <= Math.Max(1000 * _tolerance, 1e-6))
                return;
            var xMid = r.XMin + r.Width / 2;
            var yMid = r.YMin + r.Height / 2;
            _children.Add(new QuadTreeNode<T>(new XtRectangle(r.XMin, r.YMin, xMid, yMid), _tolerance));
            _children.Add(new QuadTreeNode<T>(new XtRectangle(r.XMin, yMid, xMid, r.YMax), _tolerance));
            _children.Add(new QuadTreeNode<T>(new XtRectangle(xMid, r.YMin, r.XMax, yMid), _tolerance));
            _children.Add(new QuadTreeNode<T>(new XtRectangle(xMid, yMid, r.XMax, r.YMax), _tolerance));
        }

        private bool Contains(XtRectangle outer, XtRectangle inner)
        {
            return (outer.XMin <= inner.XMin || Math.Abs(outer.XMin - inner.XMin) <= _tolerance)
                && (outer.XMax >= inner.XMax || Math.Abs(outer.XMax - inner.XMax) <= _tolerance)
                && (outer.YMin <= inner.YMin || Math.Abs(outer.YMin - inner.YMin) <= _tolerance)
                && (outer.YMax >= inner.YMax || Math.Abs(outer.YMax - inner.YMax) <= _tolerance);
        }
    }
}
