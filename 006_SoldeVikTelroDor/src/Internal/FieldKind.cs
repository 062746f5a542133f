namespace SoldeVik.TelroDor.Internal
{
    /// <summary>
    /// The kind of a licence record, as the native licensing engine numbers it.
    /// </summary>
    public enum FieldKind
    {
        None,
        KindOne,
        KindTwo,
        KindThree,
        KindFour,
        Single,
        Multiple
    }
}
