namespace SoldeVik.TelroDor.Objects.Data;

public interface INotifyValueChanged
{
}
