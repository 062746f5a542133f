using System.Collections.Generic;
using SoldeVik.TelroDor.Objects.Data;

namespace SoldeVik.TelroDor.Internal;

internal static class StaticHolder023
{
    public static IEnumerable<FieldType> CreateFilter() => new[] { FieldType.SmallInteger, FieldType.Integer, FieldType.BigInteger, FieldType.Single, FieldType.Double };
}
