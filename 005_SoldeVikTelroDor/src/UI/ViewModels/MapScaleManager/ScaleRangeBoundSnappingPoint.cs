/*
 * Abstract snapping point that pairs its value with the ScaleRangeBound it marks. Both are set
 * once at construction.
 */
namespace SoldeVik.TelroDor.UI.ViewModels.MapScaleManager;


public abstract class ScaleRangeBoundSnappingPoint : SnappingPoint
{
    public ScaleRangeBoundSnappingPoint(double value, ScaleRangeBound bound)
        : base(value)
    {
        Bound = bound;
    }

    public ScaleRangeBound Bound { get; }
}
