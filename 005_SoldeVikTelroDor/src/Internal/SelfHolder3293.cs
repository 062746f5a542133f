using System.Runtime.InteropServices;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Releases a COM object of the Excel program.
/// </summary>
internal static class SelfHolder3293
{
    public static int Release(object comObject) => Marshal.ReleaseComObject(comObject);
}
