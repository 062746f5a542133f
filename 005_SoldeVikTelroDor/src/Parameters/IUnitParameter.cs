namespace SoldeVik.TelroDor.Parameters;

public interface IUnitParameter
{
}
