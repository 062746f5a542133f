using System;
using System.Threading.Tasks;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Checks the outcome of an edit operation.
/// </summary>
internal static class EditOperationExtensions
{
    /// <summary>
    /// Waits for the edit operation; where it failed and the caller asks for it, the failure is raised.
    /// </summary>
    public static async Task EnsureSucceeded(this Task<bool> execution, bool throwOnFailure)
    {
        if (!await execution && throwOnFailure)
            throw new InvalidOperationException("The edit operation failed.");
    }
}
