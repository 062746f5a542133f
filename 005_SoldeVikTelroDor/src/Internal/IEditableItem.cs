namespace SoldeVik.TelroDor.Internal;

public interface IEditableItem
{
}
