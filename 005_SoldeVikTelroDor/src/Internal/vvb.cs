using System.Collections.Generic;
using System.Linq;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// The validation of one field.
/// </summary>
internal static class vvb
{
    public static FieldValidation drqe(IEnumerable<FieldValidation> validations, int index) => validations.ElementAt(index);
}
