namespace SoldeVik.TelroDor.Internal;

public interface IValueListParameter
{
}
