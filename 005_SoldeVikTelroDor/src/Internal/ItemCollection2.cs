namespace SoldeVik.TelroDor.Internal;

using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

/// <summary>
/// An IList of file filters that can also show a placeholder filter after its last item.
/// </summary>
internal sealed class ItemCollection2 : IFileFilterList, IList<IFileFilter>
{
    private readonly IList<IFileFilter> _collection = [];

    private bool _hasPlaceholder;

    public ItemCollection2()
    {
    }

    /// <summary>
    /// When true, <see cref="PlaceholderFileFilter.Instance"/> is listed after the last item of the collection.
    /// </summary>
    public bool HasPlaceholder
    {
        get => this._hasPlaceholder;
        set => this._hasPlaceholder = value;
    }

    #region IList<IFileFilter> Members

    /// <summary>
    /// Gets the index of the specified filter.
    /// </summary>
    /// <param name="item">The filter.</param>
    /// <returns></returns>
    public int IndexOf(IFileFilter item)
    {
        if (this.HasPlaceholder && ReferenceEquals(item, PlaceholderFileFilter.Instance))
            return this._collection.Count;

        return this._collection.IndexOf(item);
    }

    /// <summary>
    /// Inserts the specified filter.
    /// </summary>
    /// <param name="index">The index.</param>
    /// <param name="item">The filter.</param>
    public void Insert(int index, IFileFilter item)
    {
        if (item == null) throw new ArgumentNullException(nameof(item));

        if (ReferenceEquals(item, PlaceholderFileFilter.Instance))
        {
            this.HasPlaceholder = true;
            return;
        }

        int listIndex = this.HasPlaceholder && this._collection.Count + 1 == index ? index - 1 : index;
        this._collection.Insert(listIndex, item);
    }

    /// <summary>
    /// Removes the filter at the specified index.
    /// </summary>
    /// <param name="index">The index.</param>
    public void RemoveAt(int index)
    {
        if (this.HasPlaceholder && this._collection.Count == index)
        {
            this.HasPlaceholder = false;
            return;
        }

        this._collection.RemoveAt(index);
    }

    /// <summary>
    /// Gets or sets the filter at the specified index.
    /// </summary>
    /// <param name="index"></param>
    /// <returns></returns>
    public IFileFilter this[int index]
    {
        get => this.HasPlaceholder && this._collection.Count == index
            ? PlaceholderFileFilter.Instance
            : this._collection[index];
        set
        {
            if (value == null) throw new ArgumentNullException(nameof(value));

            if (ReferenceEquals(value, PlaceholderFileFilter.Instance))
            {
                this.HasPlaceholder = true;
                return;
            }

            if (this.HasPlaceholder && this._collection.Count == index)
                throw new InvalidOperationException($"Can't set the item reserved for {PlaceholderFileFilter.Instance.Description}.");

            this._collection[index] = value;
        }
    }

    #endregion

    #region ICollection<IFileFilter> Members

    /// <summary>
    /// Adds the specified filter.
    /// </summary>
    /// <param name="item">The filter.</param>
    public void Add(IFileFilter item) => this.Insert(this._collection.Count, item);

    /// <summary>
    /// Clears this instance.
    /// </summary>
    public void Clear() => this._collection.Clear();

    public bool Contains(IFileFilter item) =>
        ReferenceEquals(item, PlaceholderFileFilter.Instance) || this._collection.Contains(item);

    /// <summary>
    /// Copies the filters, including the placeholder if <see cref="HasPlaceholder"/> is true, to an array.
    /// </summary>
    /// <param name="array">The array.</param>
    /// <param name="arrayIndex">Index of the array.</param>
    public void CopyTo(IFileFilter[] array, int arrayIndex)
    {
        if (!this.HasPlaceholder)
        {
            this._collection.CopyTo(array, arrayIndex);
            return;
        }

        int count = this.Count;
        for (int modelIx = 0, arrayIx = arrayIndex; modelIx < count && arrayIx < array.Length; ++modelIx, ++arrayIx)
            array[arrayIx] = this[modelIx];
    }

    /// <summary>
    /// The count of filters in the collection, including the placeholder if <see cref="HasPlaceholder"/> is true.
    /// </summary>
    public int Count => this._collection.Count + (this.HasPlaceholder ? 1 : 0);

    /// <summary>
    /// Gets a value indicating whether this instance is read only.
    /// </summary>
    /// <value>
    /// 	<c>true</c> if this instance is read only; otherwise, <c>false</c>.
    /// </value>
    public bool IsReadOnly => this._collection.IsReadOnly;

    /// <summary>
    /// Removes the specified filter.
    /// </summary>
    /// <param name="item">The filter.</param>
    /// <returns></returns>
    public bool Remove(IFileFilter item)
    {
        if (ReferenceEquals(item, PlaceholderFileFilter.Instance))
        {
            this.HasPlaceholder = false;
            return true;
        }

        return this._collection.Remove(item);
    }

    #endregion

    #region IEnumerable<IFileFilter> Members

    /// <summary>
    /// Returns an enumerator that iterates through the collection.
    /// </summary>
    /// <returns></returns>
    public IEnumerator<IFileFilter> GetEnumerator()
    {
        foreach (var item in this._collection)
            yield return item;

        if (this.HasPlaceholder)
            yield return PlaceholderFileFilter.Instance;
    }

    IEnumerator IEnumerable.GetEnumerator() => this.GetEnumerator();

    #endregion

    /// <summary>
    /// Returns a <see cref="string"/> that represents this instance.
    /// </summary>
    /// <returns></returns>
    public override string ToString() => string.Join(";", this.Select(f => f.ToString()));
}
