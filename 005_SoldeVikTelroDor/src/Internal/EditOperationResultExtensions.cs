using System;
using System.Threading.Tasks;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Checks the outcome of an edit operation's <c>ExecuteAsync</c> (true when the edits were made).
/// </summary>
internal static class EditOperationResultExtensions
{
    public static async Task EnsureSucceeded(this Task<bool> execution, bool throwOnFailure)
    {
        if (!await execution && throwOnFailure)
            throw new InvalidOperationException("The edit operation failed.");
    }
}
