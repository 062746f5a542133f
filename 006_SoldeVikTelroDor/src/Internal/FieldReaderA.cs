namespace SoldeVik.TelroDor.Internal
{
    internal static class FieldReaderA
    {

        public static double GetXMax(Envelope2 envelope) => envelope.MaxX;
    }
}
