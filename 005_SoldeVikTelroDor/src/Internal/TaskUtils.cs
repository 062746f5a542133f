using System.Threading.Tasks;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// The task that has already completed.
/// </summary>
internal static class TaskUtils
{
    public static Task Void() => Task.CompletedTask;
}
