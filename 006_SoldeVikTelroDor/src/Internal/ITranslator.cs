namespace SoldeVik.TelroDor.Internal
{
    internal interface ITranslator
    {
        string Translate(string name);
    }
}
