using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using SoldeVik.Mvvm.Commands;
using SoldeVik.TelroDor.Internal;
using Xunit;

namespace TelroDor.Tests.AddIn
{
    // The cancellable commands that the views bind their long runs to: a run cancelled through the command stops,
    // and the command can be started again with a token of its own.
    public class CancellableCommandTests
    {
        [Fact]
        public async Task Command_started_again_after_a_cancelled_run_gets_a_token_not_cancelled()
        {
            var cancelledAtStart = new List<bool>();
            CommandBase.AsyncCancellableCommand command = null;
            command = (CommandBase.AsyncCancellableCommand)CommandBase.CreateCancellableAsyncCommand(token =>
            {
                cancelledAtStart.Add(token.IsCancellationRequested);
                if (cancelledAtStart.Count == 1)
                    command.Run();
                token.ThrowIfCancellationRequested();
                return Task.CompletedTask;
            }, null);

            await command.StartAsync();
            Assert.True(command.IsCanceled);

            await command.StartAsync();
            Assert.Equal(new[] { false, false }, cancelledAtStart);
            Assert.True(command.IsSucceeded);
        }

        [Fact]
        public async Task Relay_command_executed_again_after_a_cancelled_run_gets_a_token_not_cancelled()
        {
            var cancelledAtStart = new List<bool>();
            IAsyncCancellableCommand command = null;
            command = RelayCommand.Create(token =>
            {
                cancelledAtStart.Add(token.IsCancellationRequested);
                if (cancelledAtStart.Count == 1)
                    command.Cancel();
                token.ThrowIfCancellationRequested();
                return Task.CompletedTask;
            }, (System.Func<Task<bool>>)null);

            await command.ExecuteAsync();
            Assert.True(command.WasCanceled);

            await command.ExecuteAsync();
            Assert.Equal(new[] { false, false }, cancelledAtStart);
            Assert.True(command.IsComplete);
        }
    }
}
