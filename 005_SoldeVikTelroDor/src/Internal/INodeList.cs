using System.Collections.Generic;

namespace SoldeVik.TelroDor.Internal
{
    /// <summary>
    /// The children of a tree parent (Trees.cs ITreeParent.Children).
    /// </summary>
    internal interface INodeList<out T> : IReadOnlyList<T>
    {
    }
}
