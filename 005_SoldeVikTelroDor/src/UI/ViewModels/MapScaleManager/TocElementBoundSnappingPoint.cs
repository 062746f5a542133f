/*
 * Snapping point tied to a TocElement and a ScaleRangeBound. Its text joins a bound label with the
 * element's display name in parentheses. Group layers get "Group" labels; other elements get plain
 * ones.
 */
namespace SoldeVik.TelroDor.UI.ViewModels.MapScaleManager;


public sealed class TocElementBoundSnappingPoint : ScaleRangeBoundSnappingPoint
{
    public TocElementBoundSnappingPoint(double value, TocElement tocElement, ScaleRangeBound bound)
        : base(value, bound)
    {
        TocElement = tocElement;
    }

    public TocElement TocElement { get; }

    public override string ToString()
    {
        // Neither base class overrides ToString, so this is the type name. It stays only when
        // Bound is neither Minimum nor Maximum.
        string name = base.ToString();

        switch (TocElement)
        {
            // Matches only a non-null element that is not a group layer. A group layer or a null
            // TocElement falls to the default branch.
            case { Type: not TocElementType.GroupLayer }:
                switch (Bound)
                {
                    case ScaleRangeBound.Minimum:
                        name = "Minimum Scale";
                        break;
                    case ScaleRangeBound.Maximum:
                        name = "Maximum Scale";
                        break;
                }

                break;

            default:
                switch (Bound)
                {
                    case ScaleRangeBound.Minimum:
                        name = "Group Minimum Scale";
                        break;
                    case ScaleRangeBound.Maximum:
                        name = "Group Maximum Scale";
                        break;
                }

                break;
        }


        // E.g. a group layer named Roads with Bound Maximum displays "Group Maximum Scale
        // (Roads)".
        return $"{name} ({TocElement.DisplayName})";
    }
}
