namespace SoldeVik.TelroDor.Objects.Data;

public sealed class RangeDomain : Domain
{
    public object MinValue { get; set; }

    public object MaxValue { get; set; }
}
