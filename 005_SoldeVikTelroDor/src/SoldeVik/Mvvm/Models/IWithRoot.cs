/*
 * Exposes a root object, either untyped or, in the generic form, typed as a node class.
 */
using SoldeVik.TelroDor;

namespace SoldeVik.Mvvm.Models
{
  public interface IWithRoot
  {
    object Root { get; }
  }

  public interface IWithRoot<out TRoot> : IWithRoot
    where TRoot : class, INode
  {
    new TRoot Root { get; }
  }
}
