/*
 * Data contract for the top-level JSON document: four metadata strings, three timestamps and the
 * aggregated items, written in the order set by each member's Order value.
 */
using System;
using System.Runtime.Serialization;

namespace SoldeVik.TelroDor.Tools.Statistics
{
    /// <summary>
    /// ToolStatistics is declared known so instances of it can be serialized as object values
    /// inside Items.
    /// </summary>
    [DataContract]
    [KnownType(typeof(ToolStatistics))]
    sealed class StatisticsPackage
    {
        [DataMember(Order = 0)]
        public string ProductName { get; set; }

        [DataMember(Order = 1)]
        public string ProductVersion { get; set; }

        [DataMember(Order = 2)]
        public string JsonSerializerVersion { get; set; }

        [DataMember(Order = 3)]
        public string DataBaseSchemaVersion { get; set; }

        [DataMember(Order = 4)]
        public DateTime DateSent { get; set; }

        [DataMember(Order = 5)]
        public DateTime StartDate { get; set; }

        [DataMember(Order = 6)]
        public DateTime EndDate { get; set; }

        [DataMember(Order = 7)]
        public StatisticsPropertiesDictionary<string, object> Items { get; set; }
    }
}
