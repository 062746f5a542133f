/*
 * A header contract for user-fillable items, and a view model that exposes its covariant model.
 */
using SoldeVik.TelroDor;

namespace SoldeVik.Mvvm.ViewModels
{
  public interface IUserFillable
  {
    string Header { get; }
  }

  public interface IViewModel<out TModel> : IViewModelBase
    where TModel : IModel
  {
    TModel Model { get; }
  }
}
