/*
 * Maps a group, identified by ID and GroupName, to the PropertyGroup table along with its related
 * Statistic entries.
 */
using System.Collections.Generic;
using SoldeVik.TelroDor.Internal;

namespace SoldeVik.TelroDor.Tools.Statistics
{
    [System.ComponentModel.DataAnnotations.Schema.Table("PropertyGroup")]
    public class PropertyGroup
    {
        /// <summary>
        /// Construction passes the instance and a collection from CollectionFactory to
        /// PropertyGroupInitializer.
        /// </summary>
        public PropertyGroup() { PropertyGroupInitializer.Initialize(this, CollectionFactory.CreateCollection()); }

        public long ID { get; set; }
        public string GroupName { get; set; }

        public virtual ICollection<Statistic> Statistics { get; set; }
    }
}
