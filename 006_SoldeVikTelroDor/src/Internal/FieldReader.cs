namespace SoldeVik.TelroDor.Internal
{
    internal static class FieldReader
    {

        public static double GetYMin(Envelope2 envelope) => envelope.MinY;
    }
}
