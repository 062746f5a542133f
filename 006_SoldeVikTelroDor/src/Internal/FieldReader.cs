namespace SoldeVik.TelroDor.Internal
{
    internal static class FieldReader
    {
        public static double yhe(Envelope2 envelope) => envelope.MinY;

        public static double GetYMin(Envelope2 envelope) => envelope.MinY;
    }
}
