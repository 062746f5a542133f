namespace SoldeVik.TelroDor.Internal
{
    internal interface IResolver
    {
        string Resolve(string name = null);
    }
}
