namespace SoldeVik.TelroDor.Internal
{
    /// <summary>
    /// A node of a tree (Trees.cs): what its parent and child links have in common.
    /// </summary>
    internal interface IBaseNode
    {
    }
}
