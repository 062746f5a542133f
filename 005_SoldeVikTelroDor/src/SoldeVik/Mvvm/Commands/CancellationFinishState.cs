namespace SoldeVik.Mvvm.Commands
{
  // How a cancellable command's action finished after TryCancelAsync (RelayCommand.RelayCancellableCommand0Async).
  public enum CancellationFinishState
  {
    WasCanceled,
    WasCompleted,
    WasFailed,
    WasAlreadyCanceled
  }
}
