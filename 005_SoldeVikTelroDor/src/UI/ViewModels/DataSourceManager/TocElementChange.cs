/*
 * Wraps one TOC element as a recorded change, and its text form lists that element's own changes.
 */
using System;
using System.Linq;

namespace SoldeVik.TelroDor.UI.ViewModels.DataSourceManager
{
    /// <summary>
    /// Records a Datasource change on a TOC Element.
    /// </summary>
    /// <seealso cref="IDSMChange" />
    public sealed class TocElementChange : IDSMChange
    {

        public TocElementChange(DSMTocElementVM tocElement)
        {
            TocElement = tocElement;
        }

        public DSMTocElementVM TocElement { get; private set; }

        public override string ToString()
        {
            // Each entry of Changes is rendered through its own ToString, one per line, under a
            // header naming the element.
            var changes = string.Join(Environment.NewLine, TocElement.Changes.Select(x => x.ToString()));
            return $"[{TocElement.DisplayName}] Change Datasource: {Environment.NewLine}{changes}";
        }
    }
}
