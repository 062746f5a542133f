/*
 * Adds cancellation to the async command contract: a try, an awaitable and a blocking cancel, each
 * with an optional timeout, plus a bindable cancel command, state flags and a Canceled event.
 */
using System;
using System.ComponentModel;
using System.Threading.Tasks;
using System.Windows.Input;
using SoldeVik.TelroDor;

namespace SoldeVik.Mvvm.Commands
{
  public interface IAsyncCancellableCommand : INotifyPropertyChanged, ICommand, IAsyncCommand, ICommandBase, IExecutionState
  {
    Task<CancellationFinishState> TryCancelAsync(TimeSpan timeout = default);

    Task CancelAsync(TimeSpan timeout = default);

    void Cancel(TimeSpan timeout = default);

    IAsyncCommand CancelCommand { get; }

    bool IsBeingCanceled { get; }

    bool WasCanceled { get; }

    event EventHandler Canceled;
  }
}
