namespace SoldeVik.TelroDor.Internal;

internal interface IConfigDescriptor
{
}
