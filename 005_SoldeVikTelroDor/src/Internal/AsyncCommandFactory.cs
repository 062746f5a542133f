using System;
using System.Threading.Tasks;

namespace SoldeVik.TelroDor.Internal
{
    internal static class AsyncCommandFactory
    {
        public static IAsyncCommand CreateAsyncCommand(Func<Task> execute, Func<Task<bool>> canExecute = null, bool isSucceeded = false) =>
            CommandBase.CreateAsyncCommand(execute, canExecute, isSucceeded);
    }
}
