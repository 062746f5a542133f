/*
 * Collects error and warning messages, each added with an optional category that defaults to
 * Default. It reports whether any message, or any message of a given category, is present, and
 * Clone returns another IValidationResult.
 */
using System.Collections.Generic;

namespace SoldeVik.TelroDor.Validation
{
    public interface IValidationResult
    {
        IEnumerable<string> Errors { get; }
        IEnumerable<string> Warnings { get; }
        bool HasErrors { get; }
        bool HasWarnings { get; }
        void AddError(string error, EsriErrorCategory type = EsriErrorCategory.Default);
        bool HasError(EsriErrorCategory type);
        void AddWarning(string warning, EsriWarningCategory type = EsriWarningCategory.Default);
        bool HasWarning(EsriWarningCategory type);        
        IValidationResult Clone();        
    }
}
