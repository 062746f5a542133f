namespace SoldeVik.TelroDor.Internal
{
    internal static class DescriptorKeyReader
    {
        public static double yhc(Envelope2 envelope) => envelope.MinX;

        public static double GetXMin(Envelope2 envelope) => envelope.MinX;
    }
}
