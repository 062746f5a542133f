namespace SoldeVik.TelroDor.Internal;

internal sealed class RecordsetDescriptor
{
}
