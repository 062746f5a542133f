namespace SoldeVik.TelroDor.Objects.Data;

public enum BoolEx
{
    Unknown,
    False,
    True
}
