using System;

namespace SoldeVik.TelroDor.Internal;

internal static class ValueComparer
{
    public static bool eqg(DateTime left, DateTime right) => left > right;
}
