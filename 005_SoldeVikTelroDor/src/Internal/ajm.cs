namespace SoldeVik.TelroDor.Internal;

internal class ajm
{
}
