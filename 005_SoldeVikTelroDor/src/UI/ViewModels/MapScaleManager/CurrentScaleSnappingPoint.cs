/*
 * Snapping point that keeps the base class value and always displays the fixed label "Current
 * Scale".
 */
namespace SoldeVik.TelroDor.UI.ViewModels.MapScaleManager;


public sealed class CurrentScaleSnappingPoint : SnappingPoint
{
    public CurrentScaleSnappingPoint(double value)
        : base(value)
    {
    }

    public override string ToString()
    {
        return "Current Scale";
    }
}
