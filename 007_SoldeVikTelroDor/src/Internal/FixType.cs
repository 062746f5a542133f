namespace SoldeVik.TelroDor.Internal;

public enum FixType
{
    None,
    TwoDimensional,
    ThreeDimensional,
    DGPS,
    PPS
}
