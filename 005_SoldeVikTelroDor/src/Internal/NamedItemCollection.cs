/*
 * Stores parameters keyed by the string InstanceHolder1339.cthq returns for each item, compared
 * with the comparer from KeyComparerFactory.evxj, and offers name lookup through
 * IParameterCollection.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace SoldeVik.TelroDor.Internal
{
    internal sealed class NamedItemCollection : KeyedCollection<string, IParameter>, IParameterCollection
    {
        public NamedItemCollection()
            : base(KeyComparerFactory.evxj())
        { }

        public NamedItemCollection(System.Collections.Generic.IEnumerable<IParameter> items)
            : base(KeyComparerFactory.evxj())
        {
            EnumerableExtensions.AddRange<IParameter>(this, items);
        }

        protected override string GetKeyForItem(IParameter item)
        {
            return InstanceHolder1339.cthq(item);
        }

        IParameter IParameterCollection.this[string name]
        {
            get
            {
                // Name lookup through the interface goes to ItemIndexer.evxl, not to the base
                // class indexer.
                return ItemIndexer.evxl(this, name);
            }
        }
    }
}
