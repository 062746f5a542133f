namespace SoldeVik.TelroDor.Internal
{
    internal interface IFlagged
    {
        bool Tessellate { get; }
    }
}
