/*
 * Maps a named property to the Properties table, together with its related Statistic entries.
 */
using System.Collections.Generic;
using SoldeVik.TelroDor.Internal;

namespace SoldeVik.TelroDor.Tools.Statistics
{
    [System.ComponentModel.DataAnnotations.Schema.Table("Properties")]
    public class Property
    {
        /// <summary>
        /// Construction passes the instance and a new collection to PropertyInitializer.
        /// </summary>
        public Property() { PropertyInitializer.Initialize(this, CollectionFactory.CreateCollection()); }

        public long ID { get; set; }
        public string Name { get; set; }

        public virtual ICollection<Statistic> Statistics { get; set; }
    }
}
