namespace SoldeVik.TelroDor.Internal;

public interface IFieldGroup
{
}
