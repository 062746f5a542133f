using System.Collections.Generic;

namespace SoldeVik.TelroDor.Internal
{
    /// <summary>
    /// The licence records of a product version, under the version's id and key (its credential).
    /// </summary>
    internal sealed class EntityCollection : ProtectedCredential
    {
        public EntityCollection(string text, byte[] bytes) : base(text, bytes)
        {
        }

        /// <summary>
        /// The version's records in the store; the first is the primary one.
        /// </summary>
        public IEnumerable<DataRecord> Records
        {
            get
            {
                ReadMode mode = ReadMode.Primary;
                foreach (DataSource source in CacheStore.Cache.ListRecords(Text))
                {
                    yield return new DataRecord(source, this, mode);
                    mode = ReadMode.Default;
                }
            }
        }
    }
}
