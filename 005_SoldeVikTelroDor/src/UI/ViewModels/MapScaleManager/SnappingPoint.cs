/*
 * Abstract base for every snapping point, holding one read-only numeric value.
 */
namespace SoldeVik.TelroDor.UI.ViewModels.MapScaleManager;


public abstract class SnappingPoint
{
    public SnappingPoint(double value)
    {
        Value = value;
    }

    public double Value { get; }
}
