namespace SoldeVik.Mvvm.Commands
{
  // The commands' contract named by IAsyncCommand and RelayCommand; no caller reaches a member through it.
  public interface ICommandBase
  {
  }
}
