using System.Collections.Generic;

namespace SoldeVik.TelroDor.Internal;

internal static class StaticHolder4542
{
    public static IEnumerable<string> daga(IMessageLog log) => log.Warnings;
}
