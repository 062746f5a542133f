namespace SoldeVik.TelroDor.Internal;

internal interface IValueIsDefined
{
}
