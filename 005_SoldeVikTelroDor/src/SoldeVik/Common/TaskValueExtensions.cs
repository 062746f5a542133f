using System.Threading.Tasks;

namespace SoldeVik.Common
{
    /// <summary>
    /// A value as a task already completed with it.
    /// </summary>
    public static class TaskValueExtensions
    {
        public static Task<T> AsTask<T>(this T value) => Task.FromResult(value);
    }
}
