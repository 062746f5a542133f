namespace SoldeVik.TelroDor.Internal
{
    // Values an import works out for a feature besides its KML data: the names of its symbol and of its label symbol.
    internal enum SpecialField
    {
        Symbol,
        LabelSymbol
    }
}
