using System.Collections.Generic;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// The names the validated fields may not take.
/// </summary>
internal static class vuz
{
    public static void drqa(FieldNameValidator.Options options, IEnumerable<string> names) => options.ReservedNames = names;
}
