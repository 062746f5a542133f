namespace SoldeVik.TelroDor.Internal
{
    // The part a field plays in an imported layer: the symbol classifier, the label, or none.
    internal enum FieldRole
    {
        None,
        Classifier,
        Label
    }
}
