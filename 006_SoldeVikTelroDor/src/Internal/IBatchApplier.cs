using System.Collections.Generic;

namespace SoldeVik.TelroDor.Internal
{
    // Applies further checks to a whole set of field validation results.
    internal interface IBatchApplier
    {
        void Apply(List<FieldValidationResult> results);
    }
}
