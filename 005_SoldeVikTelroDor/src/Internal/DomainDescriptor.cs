/*
 * Plain data holder for a domain: name, description, field type, untyped minimum and maximum, and
 * a dictionary from values to strings.
 */
using System.Collections.Generic;
using SoldeVik.TelroDor.Objects.Data;

namespace SoldeVik.TelroDor.Internal;

public sealed class DomainDescriptor
{
    public string Name { get; set; }

    public string Description { get; set; }

    public FieldType FieldType { get; set; }

    public object MinValue { get; set; }

    public object MaxValue { get; set; }

    public Dictionary<object, string> Values { get; set; }
}
