using System;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// The base date of OLE automation dates (a time alone is stored on it).
/// </summary>
internal static class fzr
{
    public static readonly DateOnly OLEBase = new DateOnly(1899, 12, 30);
}
