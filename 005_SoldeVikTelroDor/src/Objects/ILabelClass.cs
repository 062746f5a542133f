namespace SoldeVik.TelroDor.Objects;

public interface ILabelClass
{
}
