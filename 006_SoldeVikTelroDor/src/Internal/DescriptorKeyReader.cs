namespace SoldeVik.TelroDor.Internal
{
    internal static class DescriptorKeyReader
    {

        public static double GetXMin(Envelope2 envelope) => envelope.MinX;
    }
}
