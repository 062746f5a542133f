/*
 * Serializable description of a table field, and a static factory copies its name, alias, type,
 * size, nullability, flags and default value from an IFieldDefinition. Only DataMember properties
 * take part in data-contract serialization, written in their Order: name, type, nullability,
 * length, precision, scale, alias, high precision. Type itself stays in memory only and travels as
 * its enum name through TypeStr.
 */
using System;
using System.Runtime.Serialization;
using SoldeVik.TelroDor.Objects.Data;

namespace SoldeVik.Core.Data.Fields;

[Serializable]
[DataContract]
public class FieldDescriptor
{
    /// <summary>
    /// Leaves IsNullable and IsEditable at true and every other member at its type default.
    /// </summary>
    public FieldDescriptor() {}

    /// <summary>A field like the given one (name, alias, type, size, nullability, default value).</summary>
    public static FieldDescriptor Create(SoldeVik.TelroDor.Internal.IFieldDefinition field) => new FieldDescriptor
    {
        Name = field.Name,
        Alias = field.AliasName,
        ModelName = field.ModelName,
        Type = field.FieldType,
        DomainFixed = field.IsDomainFixed,
        IsNullable = field.IsNullable,
        IsRequired = field.IsRequired,
        HasDefaultValue = field.DefaultValue != null,
        Length = field.Length,
        Scale = field.Scale,
        Precision = field.Precision,
        IsEditable = field.IsEditable,
        DefaultValue = field.DefaultValue,
        Visible = field.IsVisible
    };

    /// <summary>
    /// Name and type are marked required, so data-contract deserialization fails when either is
    /// missing.
    /// </summary>
    [DataMember(Name = "name", Order = 1, IsRequired = true)]
    public string Name { get; set; }

    [DataMember(Name = "alias", Order = 9)]
    public string Alias { get; set; }

    [IgnoreDataMember]
    public string ModelName { get; set; }

    [IgnoreDataMember]
    public FieldType Type { get; set; }

    [DataMember(Name = "type", Order = 2, IsRequired = true)]    
    public string TypeStr
    {
        get => Type.ToString();
        // A string that doesn't parse, including null, leaves Type as it was, without error.
        // Parsing is case-sensitive, so "string" won't match String.
        set { if (System.Enum.TryParse(value, out FieldType enumValue)) Type = enumValue; }
    }

    [IgnoreDataMember]
    public bool DomainFixed { get; set; }

    [DataMember(Name = "isNullable", Order = 3)]
    public bool IsNullable { get; set; } = true;
    
    [IgnoreDataMember]
    public bool IsRequired { get; set; }

    /// <summary>
    /// Create sets this from DefaultValue being non-null, but assigning DefaultValue later doesn't
    /// update it.
    /// </summary>
    [IgnoreDataMember]
    public bool HasDefaultValue { get; set; }

    /// <summary>
    /// Length, precision and scale have no range check here, and Create copies them unchanged.
    /// </summary>
    [DataMember(Name = "length", Order = 4)]
    public int Length { get; set; }

    [DataMember(Name = "scale", Order = 6)]
    public int Scale { get; set; }

    [DataMember(Name = "precision", Order = 5)]
    public int Precision { get; set; }

    [IgnoreDataMember]
    public bool IsEditable { get; set; } = true;

    [IgnoreDataMember]
    public string DomainName { get; set; }

    [IgnoreDataMember]    
    public object DefaultValue { get; set; }

    [IgnoreDataMember]
    public bool Visible { get; set; }

    /// <summary>
    /// Serialized last (Order 10), and Create never sets it.
    /// </summary>
    [DataMember(Name = "isHighPrecision", Order = 10)]
    public bool IsHighPrecision { get; set; }
}
