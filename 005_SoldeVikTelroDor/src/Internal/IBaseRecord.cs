namespace SoldeVik.TelroDor.Internal;

public interface IBaseRecord
{
}
