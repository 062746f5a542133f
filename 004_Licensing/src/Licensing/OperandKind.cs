namespace Licensing
{
    /// <summary>
    /// Five operand kinds numbered 0 to 4. The default value, zero, is Named.
    /// </summary>
    internal enum OperandKind
    {
        Named = 0,

        Local = 1,

        Reference = 2,

        Pair = 3,

        Value = 4
    }
}
