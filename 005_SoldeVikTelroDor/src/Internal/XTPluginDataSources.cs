using System;
using System.Collections.Generic;

namespace SoldeVik.TelroDor.Internal
{
    /// <summary>
    /// The files opened through the part's plug-in datasources in this session: the lower-case path and the name of each.
    /// </summary>
    internal static class XTPluginDataSources
    {
        public static IDictionary<string, string> Instance { get; } = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
    }
}
