namespace SoldeVik.TelroDor.Internal;

public sealed class RasterDescriptor2
{
}
