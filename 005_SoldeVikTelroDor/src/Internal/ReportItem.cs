/*
 * Titled value node with optional child items whose text comes entirely from the supplied
 * INameProvider, which receives the item itself.
 */
using System.Collections.Generic;

namespace SoldeVik.TelroDor.Internal;

public sealed class ReportItem
{
    public string Title { get; set; }

    public string Value { get; set; }

    public IEnumerable<ReportItem> Children { get; set; }

    public string Evaluate(INameProvider nameProvider)
    {
        return nameProvider.GetName(this);
    }
}
