using System.Threading.Tasks;

namespace SoldeVik.TelroDor.Internal;

internal static class SelfHolder467
{
    public static Task dvsy(Task<bool> execution, bool throwOnFailure) => execution.EnsureSucceeded(throwOnFailure);
    public static Task HandleResult(Task<bool> execution, bool throwOnFailure) => execution.EnsureSucceeded(throwOnFailure);
    public static Task WithContext(Task<bool> execution, bool throwOnFailure) => execution.EnsureSucceeded(throwOnFailure);
    public static Task Invoke(Task<bool> execution, bool throwOnFailure) => execution.EnsureSucceeded(throwOnFailure);
}
