namespace SoldeVik.TelroDor.Internal
{
    // The colour mode of a fill (FillOptions.ColorMode); written from its one caller, which names only High.
    internal enum Priority
    {
        High
    }
}
