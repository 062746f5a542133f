// Stand-in for the Office interop assemblies (Microsoft.Office.Core): the language settings that 005 reads from the Excel program.
using System.Collections.Generic;

namespace Microsoft.Office.Core
{
    public enum MsoAppLanguageID
    {
        msoLanguageIDUI = 2,
    }

    /// <summary>The program's language ids by kind, as it reports them (an indexed property in the interop assembly).</summary>
    public sealed class LanguageIds
    {
        private readonly Dictionary<MsoAppLanguageID, int> _ids = new();

        public int this[MsoAppLanguageID id]
        {
            get => _ids.TryGetValue(id, out int value) ? value : 0;
            set => _ids[id] = value;
        }
    }

    public class LanguageSettings
    {
        public LanguageIds LanguageID { get; } = new LanguageIds();
    }
}
