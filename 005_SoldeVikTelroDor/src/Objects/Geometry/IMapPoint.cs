namespace SoldeVik.TelroDor.Objects.Geometry;

public interface IMapPoint
{
}
