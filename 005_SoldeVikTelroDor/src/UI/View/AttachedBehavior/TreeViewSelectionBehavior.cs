namespace SoldeVik.TelroDor.UI.View.AttachedBehavior
{
    /// <summary>
    ///     The tree view selection behavior's hierarchy test: whether the first node lies under the second (the Identify Pro view model hands one).
    /// </summary>
    public static class TreeViewSelectionBehavior
    {
        public delegate bool IsChildOfPredicate(object nodeA, object nodeB);
    }
}
