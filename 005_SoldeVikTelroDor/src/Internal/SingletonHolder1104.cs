namespace SoldeVik.TelroDor.Internal;

internal static class SingletonHolder1104
{
    public static Envelope3 fete(double xMin, double xMax, double yMin, double yMax) => new Envelope3(xMin, xMax, yMin, yMax);
}
