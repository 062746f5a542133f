using System.Threading.Tasks;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Lets a task run on without waiting for it; a fault it ends with is written to the log.
/// </summary>
internal static class SingletonHolder2127
{
    public static void Forget(Task task) => task.ContinueWith(t => Log.Error(t.Exception, "Background edit failed"), TaskContinuationOptions.OnlyOnFaulted);
}
