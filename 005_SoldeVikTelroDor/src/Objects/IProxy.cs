namespace SoldeVik.TelroDor.Objects;

public interface IProxy
{
}
