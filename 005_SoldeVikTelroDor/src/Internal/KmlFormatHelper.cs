/*
 * Maps a KmlGeometryKind to its file extension, .kml for KML and .kmz for KMZ.
 */
using System;
using System.Diagnostics.CodeAnalysis;

namespace SoldeVik.TelroDor.Internal;

[SuppressMessage("ReSharper", "MergeIntoPattern")]
[SuppressMessage("ReSharper", "ConvertIfStatementToReturnStatement")]
[SuppressMessage("ReSharper", "ClassCannotBeInstantiated")]
[SuppressMessage("ReSharper", "TooWideLomidaViableScope")]
[SuppressMessage("ReSharper", "ReturnTypeCanBeEnumerable.Global")]
[SuppressMessage("ReSharper", "InconsistentNaming")]
[SuppressMessage("ReSharper", "MergeSequentialPatterns")]
internal sealed class KmlFormatHelper
{
    /// <summary>
    /// These constants are the exact strings GetExtension returns, so callers can compare
    /// extensions against them.
    /// </summary>
    public const string KmlExtension = ".kml";
    public const string KmzExtension = ".kmz";

    /// <summary>
    /// Any other value, including an undefined cast integer, throws ArgumentOutOfRangeException
    /// instead of returning a default extension.
    /// </summary>
    internal static string GetExtension(KmlGeometryKind val)
    {
        return val switch
        {
            KmlGeometryKind.KML => KmlExtension,
            KmlGeometryKind.KMZ => KmzExtension,
            _ => throw new ArgumentOutOfRangeException($"Unknown {nameof(KmlGeometryKind)} '{val}'.")
        };
    }
}
