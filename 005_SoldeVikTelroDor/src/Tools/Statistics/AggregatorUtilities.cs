/*
 * Pulls every single-quoted substring out of a value's text, so multi-value aggregators can parse
 * each one separately.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;

namespace SoldeVik.TelroDor.Tools.Statistics;

internal static class AggregatorUtilities
{
    private static readonly Regex _parseRegex = new(@"'(?<word>[^']*)'");

    internal static IEnumerable<string> ExtractValues(object value)
    {
        // Null gives no items; "'3' '5'" yields "3" then "5".
        foreach (var match in _parseRegex.Matches(value?.ToString() ?? "").OfType<Match>().Where(m => m.Success).Select(m => m.Groups[1].Value))
            yield return match;
    }
}
