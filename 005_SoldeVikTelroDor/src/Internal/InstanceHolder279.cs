using System.Threading;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Lets other threads run between the lines written.
/// </summary>
internal static class InstanceHolder279
{
    public static void ebde(int milliseconds) => Thread.Sleep(milliseconds);
}
