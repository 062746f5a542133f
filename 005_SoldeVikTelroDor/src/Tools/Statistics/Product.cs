/*
 * Maps a product row to the Product table: a name, a version split into four numeric parts, and a
 * collection of related Statistic entries.
 */
using System.Collections.Generic;
using SoldeVik.TelroDor.Internal;

namespace SoldeVik.TelroDor.Tools.Statistics
{
    [System.ComponentModel.DataAnnotations.Schema.Table("Product")]
    public class Product
    {
        /// <summary>
        /// Construction hands the new instance and a fresh collection from CollectionFactory to
        /// ProductInitializer.
        /// </summary>
        public Product() { ProductInitializer.Initialize(this, CollectionFactory.CreateCollection()); }

        public long ID { get; set; }
        public string Name { get; set; }
        public long MajorVersion { get; set; }
        public long MinorVersion { get; set; }
        public long Build { get; set; }
        public long Revision { get; set; }

        public virtual ICollection<Statistic> Statistics { get; set; }
    }
}
