/*
 * Titled group of report items, rendered as each item's provider text concatenated in order.
 */
using System.Collections.Generic;
using System.Linq;

namespace SoldeVik.TelroDor.Internal;

public sealed class ReportSection
{
    public string Title { get; set; }

    public IEnumerable<ReportItem> Items { get; set; }

    public string Render(INameProvider nameProvider)
    {
        // No separator is used, and empty Items gives an empty string.
        return string.Join(string.Empty, Items.Select(item => item.Evaluate(nameProvider)));
    }
}
