using System.Collections.Generic;
using SoldeVik.Core.Data.Fields;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Validates new field names against the existing fields.
/// </summary>
internal static class vva
{
    public static IEnumerable<FieldValidation> drqc(IReadOnlyList<FieldDescriptor> fields, FieldTypeProfile profile, FieldTypeProfile sourceProfile, int existingFieldCount, IRuleValidator validator, FieldNameValidator.Options options) => FieldNameValidator.Validate(fields, profile, sourceProfile, existingFieldCount, validator, options);
}
