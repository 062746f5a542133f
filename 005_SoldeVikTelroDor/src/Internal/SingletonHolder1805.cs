using System;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// The separator between an exception's message and the name of the parameter it tells of: a new line.
/// </summary>
internal static class SingletonHolder1805
{
    public static string GetSeparator() => Environment.NewLine;
}
