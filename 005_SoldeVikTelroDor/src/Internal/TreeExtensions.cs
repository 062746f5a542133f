/*
 * Two doubly linked node types whose neighbour setters keep both ends of each link consistent.
 * TreeNode also tracks Head2, the first node of its sibling chain. Head2 starts as the node
 * itself, and SetHead pushes it forward to the later siblings whenever links change, raising
 * HeadChanged on each node whose head moves.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace SoldeVik.TelroDor.Internal;

internal sealed class LinkedNode<T> : IChain<T>, IEnumerable<IChain<T>>
{
    private T _Value;
    private LinkedNode<T> _Previous;
    private LinkedNode<T> _Next;

    public LinkedNode(T value)
    {
        this.Value = value;
    }

    public T Value
    {
        get { return _Value; }
        set { _Value = value; }
    }

    public LinkedNode<T> Previous
    {
        get { return _Previous; }
        set
        {
            if (_Previous == value) return;

            LinkedNode<T> old = _Previous;
            // Clearing the field first means old's Next setter finds this side already detached
            // and stops, instead of recursing back here.
            _Previous = null;

            if (old != null) old.Next = null;

            _Previous = value;

            if (_Previous != null) _Previous.Next = this;
        }
    }
    public LinkedNode<T> Next
    {
        get { return _Next; }
        set
        {
            if (_Next == value) return;

            LinkedNode<T> old = _Next;
            _Next = null;

            if (old != null) old.Previous = null;

            _Next = value;

            if (_Next != null) _Next.Previous = this;
        }
    }

    IChain<T> IChain<T>.Tail { get { return Previous; } }
    IChain<T> IChain<T>.Head { get { return Next; } }

    /// <summary>
    /// Yields this node and then each following node, so nodes before this one are never visited.
    /// </summary>
    public IEnumerator<IChain<T>> GetEnumerator()
    {
        LinkedNode<T> O = this;
        while (O != null)
        {
            yield return O;
            O = O.Next;
        }
    }

    IEnumerator IEnumerable.GetEnumerator()
    {
        return this.GetEnumerator();
    }
}

internal sealed class TreeNode<T> : IEnumerable<TreeNode<T>>, IEnumerable, IChain<T>, IEnumerable<IChain<T>>
{
    private T _Value;
    private TreeNode<T> _PreviousSibling;
    private TreeNode<T> _NextSibling;
    private TreeNode<T> _Head;

    public TreeNode(T value)
    {
        this.Value = value;
        // A lone node is its own head until a sibling setter or Link method attaches it behind
        // another node.
        this.Head2 = this;
    }

    public T Value
    {
        get { return _Value; }
        set { _Value = value; }
    }

    public TreeNode<T> PreviousSibling
    {
        get { return _PreviousSibling; }
        set
        {
            if (_PreviousSibling == value) return;

            TreeNode<T> old = _PreviousSibling;
            _PreviousSibling = null;

            if (old != null) old.NextSibling = null;

            _PreviousSibling = value;

            if (_PreviousSibling != null) _PreviousSibling.NextSibling = this;

            // A node with no previous sibling heads its own chain; otherwise it inherits that
            // sibling's head.
            this.SetHead(_PreviousSibling == null ? this : _PreviousSibling.Head2);

            // SetHead returns early when this node's head did not change, so the next sibling is
            // updated directly.
            if (_NextSibling != null) _NextSibling.SetHead(Head2);
        }
    }

    /// <summary>
    /// Inserts node between this and its previous sibling by writing fields, not setters. In chain
    /// A-B, B.LinkBefore(N) gives A-N-B with N headed by A. If B was first, N heads itself and
    /// B.SetHead(N) moves B and later siblings to N. Passing this node, or its previous sibling,
    /// throws ArgumentException.
    /// </summary>
    public void LinkBefore(TreeNode<T> node)
    {
        TreeNode<T> thisPrev = _PreviousSibling;

        node._PreviousSibling = thisPrev;
        node._NextSibling = this;

        if (ReferenceEquals(node, this)) throw new ArgumentException();

        this._PreviousSibling = node;

        if (thisPrev != null)
        {
            thisPrev._NextSibling = node;

            if (ReferenceEquals(thisPrev, node)) throw new ArgumentException();
        }

        node.SetHead(thisPrev == null ? node : thisPrev.Head2);
        this.SetHead(node.Head2);
    }
    /// <summary>
    /// Inserts node between this and its next sibling by direct field writes. The final SetHead
    /// gives node this chain's head and passes it on through SetHead's recursion.
    /// </summary>
    public void LinkAfter(TreeNode<T> node)
    {
        TreeNode<T> thisNext = _NextSibling;

        if (thisNext != null) thisNext._PreviousSibling = node;

        node._NextSibling = thisNext;

        if (ReferenceEquals(node, thisNext)) throw new ArgumentException();

        node._PreviousSibling = this;
        this._NextSibling = node;

        if (ReferenceEquals(_NextSibling, this)) throw new ArgumentException();

        _NextSibling.SetHead(Head2);
    }

    public TreeNode<T> NextSibling
    {
        get { return _NextSibling; }
        set
        {
            if (_NextSibling == value) return;

            TreeNode<T> old = _NextSibling;
            _NextSibling = null;

            if (old != null) old.PreviousSibling = null;

            _NextSibling = value;

            if (ReferenceEquals(_NextSibling, this)) throw new ArgumentException();

            if (_NextSibling != null) _NextSibling.PreviousSibling = this;

            if (_NextSibling != null) _NextSibling.SetHead(Head2);
        }
    }

    public bool IsFirst
    {
        get { return _PreviousSibling == null; }
    }

    public bool IsLast
    {
        get { return _NextSibling == null; }
    }

    public TreeNode<T> Head2
    {
        get { return _Head; }
        private set { _Head = value; }
    }

    IChain<T> IChain<T>.Tail { get { return PreviousSibling; } }
    IChain<T> IChain<T>.Head { get { return NextSibling; } }

    /// <summary>
    /// Returning on an unchanged head stops propagation at the first node that already holds value.
    /// Otherwise it raises HeadChanged with the old and new head and recurses down the later
    /// siblings, one call per node.
    /// </summary>
    private void SetHead(TreeNode<T> value)
    {
        if (ReferenceEquals(value, Head2))
            return;

        TreeNode<T> thisHead = Head2;

        Head2 = value;

        OnHeadChanged(thisHead, value);

        if (_NextSibling != null) _NextSibling.SetHead(value);
    }

    public event EventHandler<GenericValueChangedEventArgs<TreeNode<T>>> HeadChanged;

    private void OnHeadChanged(
        TreeNode<T> oldHead,
        TreeNode<T> newHead)
    {
        // Copying the delegate means the null check and the call use the same subscriber list.
        EventHandler<GenericValueChangedEventArgs<TreeNode<T>>> handler = HeadChanged;

        handler?.Invoke(this, new GenericValueChangedEventArgs<TreeNode<T>>(oldHead, newHead));
    }

    public IEnumerator<TreeNode<T>> GetEnumerator()
    {
        TreeNode<T> N = this;

        while (!(ReferenceEquals(N, null)))
        {
            yield return N;

            N = N.NextSibling;
        }
    }

    IEnumerator IEnumerable.GetEnumerator()
    {
        return GetEnumerator();
    }

    IEnumerator<IChain<T>> IEnumerable<IChain<T>>.GetEnumerator()
    {
        return GetEnumerator();
    }
}
