using System.Collections.Generic;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Reads the current link of an enumeration.
/// </summary>
internal static class EnumeratorCurrent
{
    public static Link2 fiiu(IEnumerator<Link2> enumerator) => enumerator.Current;
}
