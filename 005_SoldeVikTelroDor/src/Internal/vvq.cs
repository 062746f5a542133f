using System;
using SoldeVik.TelroDor.Objects.Data;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// The rule by which an existing field's type can take a new field's.
/// </summary>
internal static class vvq
{
    public static void drri(FieldNameValidator.Options options, Func<FieldType, FieldType, bool> compatibility) => options.TypeCompatibility = compatibility;
}
