using System.Threading.Tasks;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// The task that has already completed.
/// </summary>
internal static class Slot047
{
    public static Task GetCompletedTask() => Task.CompletedTask;
}
