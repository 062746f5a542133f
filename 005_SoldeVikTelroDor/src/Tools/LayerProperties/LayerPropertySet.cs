using System;
using System.Collections;
using System.Collections.Generic;

namespace SoldeVik.TelroDor.Tools.LayerProperties
{
	public sealed class LayerPropertySet : IEnumerable<LayerProperty>, ICollection<LayerProperty>
	{
		private readonly List<LayerProperty> _properties = new List<LayerProperty>();

		/// <summary>
		/// Adds <paramref name="item"/> to the collection.
		/// </summary>
		/// <param name="item">The item to add.</param>
		/// <exception cref="ArgumentNullException">Thrown if <paramref name="item"/> is <see langword="null" />.</exception>
		public void Add(LayerProperty item)
		{
			if (item == null) throw new ArgumentNullException(nameof(item));

			_properties.Add(item);
		}

		///<summary>
		///Removes all items from the <see cref="LayerPropertySet"/>.
		///</summary>
		public void Clear()
		{
			_properties.Clear();
		}

		/// <summary>
		/// Determines whether the collection contains a specific value.
		/// </summary>
		public bool Contains(LayerProperty item)
		{
			return _properties.Contains(item);
		}

		void ICollection<LayerProperty>.CopyTo(LayerProperty[] array, int arrayIndex)
		{
			_properties.CopyTo(array, arrayIndex);
		}

		///<summary>
		///Gets the number of elements contained in the <see cref="LayerPropertySet"/> instance.
		///</summary>
		public int Count => _properties.Count;

		bool ICollection<LayerProperty>.IsReadOnly => false;

		/// <summary>
		/// Removes the first occurrence of a specific object from the collection.
		/// </summary>
		/// <returns><c>true</c> if item was successfully removed from the collection; otherwise, <c>false</c>. This
		/// method also returns <c>false</c> if item is not found in the original collection. </returns>
		public bool Remove(LayerProperty item)
		{
			return _properties.Remove(item);
		}

		/// <summary>
		/// Returns an enumerator that iterates through the collection.
		/// </summary>
		/// <returns>A <see cref="IEnumerator{T}" /> that can be used to iterate through the collection.</returns>
		public IEnumerator<LayerProperty> GetEnumerator()
		{
			return (IEnumerator<LayerProperty>) _properties.GetEnumerator();
		}

		/// <summary>
		/// Returns an enumerator that iterates through a collection.
		/// </summary>
		/// <returns>An <see cref="IEnumerator" /> object that can be used to iterate through the collection.</returns>
		IEnumerator IEnumerable.GetEnumerator()
		{
			return GetEnumerator();
		}
	}
}
