/*
 * Generic contracts for trees and chains. Nodes expose children, parents narrow those children to
 * a node list, and children link back to an owner. Chains link items through previous, next, head
 * and tail.
 */
using System.Collections;
using System.Collections.Generic;

namespace SoldeVik.TelroDor.Internal
{
	internal interface ITreeNode<out T> : IBaseNode where T : class, IChildLink<ITreeParent<T>>
	{
		IEnumerable<T> Children { get; }
	}

	/// <summary>
	/// Children is hidden with new here, narrowing IEnumerable to a read-only list. A call through
	/// an ITreeNode reference still reaches the base property, which an implementation may
	/// implement separately.
	/// </summary>
	internal interface IReadOnlyTreeNode<out T> : ITreeNode<T>, IBaseNode where T : class, IChildLink<ITreeParent<T>>
	{
		new IReadOnlyList<T> Children { get; }
	}

	internal interface ITreeParent<out T> : ITreeNode<T>, IBaseNode where T : class, IChildLink<ITreeParent<T>>
	{
		new INodeList<T> Children { get; }
	}

	internal interface IParentLink
	{
		object Parent { get; }
	}

	internal interface IRootLink
	{
		object Root { get; }
	}

	internal interface IChildLink<out T> : IParentLink where T : class, ITreeParent<IChildLink<T>>
	{
		T Owner { get; }
	}

	internal interface IRootedNode<out T> : IRootLink where T : class, IBaseNode
	{
		new T Root { get; }
	}

	internal interface ILinkedNode : IParentLink
	{
		LinkedListNode<IParentLink> ListNode { get; set; }
	}

	internal enum ListChangeKind
	{
		Added = 0,
		Remove = 1,
		Replaced = 2,
	}

	internal interface IMutableChain<T> : IChain<T>, IEnumerable<IChain<T>>, IEnumerable, IEnumerable<IMutableChain<T>>
	{
		IMutableChain<T> Previous { get; set; }
		IMutableChain<T> Next { get; set; }
	}

	internal interface IChain<out T> : IEnumerable<IChain<T>>, IEnumerable
	{
		IChain<T> Head { get; }
		IChain<T> Tail { get; }
	}
}
