namespace SoldeVik.TelroDor.Internal
{
    internal interface IFlagged
    {
    }
}
