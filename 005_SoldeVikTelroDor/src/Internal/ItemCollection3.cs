/*
 * Holds MapPropertyBase objects in a private list and exposes them as an ICollection. Every
 * operation is passed straight to that list, except Add, which rejects null before appending.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using ArcGIS.Desktop.Mapping;

namespace SoldeVik.TelroDor.Internal
{
	internal sealed class ItemCollection3 : ICollection<MapPropertyBase>, IEnumerable<MapPropertyBase>, IEnumerable
	{
		private readonly List<MapPropertyBase> items = new List<MapPropertyBase>();
		
		/// <summary>
		/// Explicit interface members like this one and IsReadOnly can only be reached through an
		/// ICollection&lt;MapPropertyBase&gt; reference, not through the class type.
		/// </summary>
		void ICollection<MapPropertyBase>.CopyTo(MapPropertyBase[] array, int arrayIndex) => this.items.CopyTo(array, arrayIndex);
		
		public int Count => this.items.Count;
		
		bool ICollection<MapPropertyBase>.IsReadOnly => false;
		
		public IEnumerator<MapPropertyBase> GetEnumerator() => this.items.GetEnumerator();
		
		IEnumerator IEnumerable.GetEnumerator() => (IEnumerator) this.GetEnumerator();
		
		/// <summary>
		/// A null item throws ArgumentNullException and the list is left unchanged. Duplicates are
		/// accepted because the list does not check for them.
		/// </summary>
		public void Add(MapPropertyBase item) { if(item == null) throw new ArgumentNullException(StringResourceDecoder.Decrypt("...", 61883)); this.items.Add(item); }
		
		public void Clear() => this.items.Clear();
		
		public bool Contains(MapPropertyBase item) => this.items.Contains(item);
		
		/// <summary>
		/// Removes only the first equal occurrence and returns false when the item is absent.
		/// </summary>
		public bool Remove(MapPropertyBase item) => this.items.Remove(item);
	}
}
