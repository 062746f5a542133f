using System.Collections.Generic;

namespace SoldeVik.TelroDor.Internal;

internal static class StaticHolder4522
{
    public static IEnumerable<string> dafw(IMessageLog log) => log.Errors;
}
