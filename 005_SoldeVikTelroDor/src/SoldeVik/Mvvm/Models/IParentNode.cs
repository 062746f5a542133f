/*
 * Parent-node contracts for a tree: a base that exposes children as a sequence, and two variants
 * that replace it with a node collection or a read-only list.
 */
using System.Collections.Generic;
using SoldeVik.TelroDor;

namespace SoldeVik.Mvvm.Models
{
  public interface IParentNodeBase<out TChild> : INode
    where TChild : class, IChildNode<IParentNode<TChild>>
  {
    IEnumerable<TChild> Children { get; }
  }

  public interface IParentNode<out TChild> : IParentNodeBase<TChild>, INode
    where TChild : class, IChildNode<IParentNode<TChild>>
  {
    /// <summary>
    /// The new member hides the base Children, so an implementer supplies both, the base one
    /// possibly by explicit implementation.
    /// </summary>
    new INodeCollection<TChild> Children { get; }
  }

  public interface IReadonlyParentNode<out TChild> : IParentNodeBase<TChild>, INode
    where TChild : class, IChildNode<IParentNode<TChild>>
  {
    new IReadOnlyList<TChild> Children { get; }
  }
}
