namespace SoldeVik.TelroDor.Internal;

public interface IStandaloneItem
{
}
