using System.Collections.Generic;
using System.Threading.Tasks;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Reads the properties of a record properties object.
/// </summary>
internal static class InstanceHolder0879
{
    public static Task<Dictionary<string, string>> ctec(IRecordProperties properties) => properties.GetProperties();
}
