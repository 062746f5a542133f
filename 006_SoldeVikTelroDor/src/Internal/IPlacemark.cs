namespace SoldeVik.TelroDor.Internal
{
    internal interface IPlacemark
    {
    }
}
