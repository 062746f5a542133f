using System;

namespace SoldeVik.Mvvm.Commands
{
  // The host (e.g. a control's view model) that disposes the observing commands handed to it (RelayCommand.CreateObserving).
  public interface IDisposableHost
  {
    void AddDisposable(IDisposable disposable);
  }
}
