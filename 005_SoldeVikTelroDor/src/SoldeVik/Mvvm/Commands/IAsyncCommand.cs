/*
 * Contract for a command that runs asynchronously, with executing, can-execute-checking and
 * complete flags, started, complete and failed events, and an awaitable ExecuteAsync.
 */
using System;
using System.ComponentModel;
using System.Threading.Tasks;
using System.Windows.Input;
using SoldeVik.TelroDor;
using SoldeVik.TelroDor.Internal;

namespace SoldeVik.Mvvm.Commands
{
  public interface IAsyncCommand : INotifyPropertyChanged, ICommand, ICommandBase, IExecutionState
  {
    bool IsExecuting { get; }

    bool IsCanExecuteChecking { get; }

    bool IsComplete { get; }

    event EventHandler Started;

    event EventHandler Complete;

    event EventHandler<ChangeEventArgs> Failed;

    Task ExecuteAsync(object parameter = null, bool silent = false);
  }
}
