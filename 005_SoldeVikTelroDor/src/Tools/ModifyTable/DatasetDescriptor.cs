using System;
using System.Runtime.Serialization;

namespace SoldeVik.TelroDor.Tools.ModifyTable;

/// <summary>
/// Defines data values to update from calculation methods
/// in tool Modify Table.
/// </summary>
[Serializable]
[DataContract]
public class DatasetDescriptor
{
    [DataMember(Name = "version", Order = 1)]
    public string Version { get; set; } = "1.1";

    [DataMember(Name = "fields", Order = 2)]
    public FieldDescriptorEx[] Fields { get; set; }
}
