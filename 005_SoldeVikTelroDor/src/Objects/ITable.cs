namespace SoldeVik.TelroDor.Objects;

public interface ITable
{
}
