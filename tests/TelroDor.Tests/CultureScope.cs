using System;
using System.Globalization;

namespace TelroDor.Tests
{
    // The current culture set to the named one (e.g. one that writes decimal commas) until Dispose puts the previous one back.
    internal sealed class CultureScope : IDisposable
    {
        private readonly CultureInfo _previous = CultureInfo.CurrentCulture;

        public CultureScope(string name) => CultureInfo.CurrentCulture = new CultureInfo(name);

        public void Dispose() => CultureInfo.CurrentCulture = _previous;
    }
}
