/*
 * Snapping point that keeps the base class value and always displays the fixed label "Scale
 * Steps".
 */
namespace SoldeVik.TelroDor.UI.ViewModels.MapScaleManager;


public sealed class MapScaleSnappingPoint : SnappingPoint
{
    public MapScaleSnappingPoint(double value)
        : base(value)
    {
    }

    public override string ToString()
    {
        return "Scale Steps";
    }
}
