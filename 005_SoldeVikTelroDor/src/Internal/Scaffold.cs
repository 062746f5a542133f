using System.ComponentModel;
using System.Linq;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Reads a property's declared default value.
/// </summary>
internal static class Scaffold
{
    public static object GetDefaultValue(PropertyDescriptor property) => property.Attributes.OfType<DefaultValueAttribute>().FirstOrDefault()?.Value;
}
