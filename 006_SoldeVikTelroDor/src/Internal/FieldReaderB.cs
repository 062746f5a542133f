namespace SoldeVik.TelroDor.Internal
{
    internal static class FieldReaderB
    {

        public static double GetYMax(Envelope2 envelope) => envelope.MaxY;
    }
}
