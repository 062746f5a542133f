namespace SoldeVik.TelroDor.Internal;

internal static class SelfHolder3553
{
    public static FieldAccumulator Invoke(int fieldIndex, int outputIndex) => new FirstValueAccumulator(fieldIndex, outputIndex);
}
