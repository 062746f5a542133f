using System.Windows;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Reads the data of a format from a data object.
/// </summary>
internal static class SingletonHolder2572
{
    public static object elmp(IDataObject dataObject, string format) => dataObject.GetData(format);
}
