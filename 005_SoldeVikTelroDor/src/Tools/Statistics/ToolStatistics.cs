/*
 * Data contract grouping command, UI and executor statistics maps; with EmitDefaultValue set to
 * false, a null group is left out of the JSON instead of being written as null.
 */
using System.Runtime.Serialization;

namespace SoldeVik.TelroDor.Tools.Statistics
{
    [DataContract]
    public sealed class ToolStatistics 
    {
        [DataMember(EmitDefaultValue = false)]
        public StatisticsPropertiesDictionary<string, object> Command { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public StatisticsPropertiesDictionary<string, object> UI { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public StatisticsPropertiesDictionary<string, object> Executor { get; set; }

    }
}
