using System.Collections.Generic;
using System.Linq;
using ArcGIS.Core.Data;

namespace SoldeVik.TelroDor.Internal
{
    /// <summary>
    /// Keeps the key field values of the current group of rows.
    /// </summary>
    internal sealed class RowAccumulator
    {
        private int _count;

        public RowAccumulator(IReadOnlyCollection<int> fieldIndexes)
        {
            Buckets = new List<AccumulatorEntry>(fieldIndexes.Count());
            Buckets.AddRange(fieldIndexes.Select(index => new AccumulatorEntry { Tally = index }));
        }

        public List<AccumulatorEntry> Buckets { get; }

        /// <summary>
        /// True when no values are assigned yet or any key value of the row differs from the stored one.
        /// </summary>
        public bool HasMatchingBucket(Row row)
        {
            if (_count == 0)
                return true;
            for (int i = Buckets.Count - 1; i >= 0; i--)
            {
                object value = row[Buckets[i].Tally];
                if (!object.Equals(Buckets[i].Value, value))
                    return true;
            }
            return false;
        }

        public void AssignRowValues(Row row)
        {
            foreach (AccumulatorEntry entry in Buckets)
                entry.Value = row[entry.Tally];
            _count++;
        }

        public void ClearValues()
        {
            foreach (AccumulatorEntry entry in Buckets)
                entry.Value = null;
            _count = 0;
        }

        public class AccumulatorEntry
        {
            internal int Tally { get; set; }

            internal object? Value { get; set; }
        }
    }
}
