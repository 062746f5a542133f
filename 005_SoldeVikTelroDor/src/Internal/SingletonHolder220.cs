using ArcGIS.Core.CIM;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// A data connection as text (its XML), to tell whether two connections name the same data.
/// </summary>
internal static class SingletonHolder220
{
    public static string eils(CIMDataConnection connection) => connection?.ToXml();
}
