namespace SoldeVik.TelroDor.Internal;

public sealed class NameRecord
{
}
