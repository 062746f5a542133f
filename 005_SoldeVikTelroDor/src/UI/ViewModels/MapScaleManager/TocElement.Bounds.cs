using SoldeVik.TelroDor.Tools.ScaleManager;

namespace SoldeVik.TelroDor.UI.ViewModels.MapScaleManager
{
    // The element's bounds as the map holds them (0 where a bound is unspecified), the display bounds in effect
    // and the bound edits of the scale manager window.
    public sealed partial class TocElement
    {
        public double UnspecifiedMinimumScale => MapScaleManagerTool.IsScaleSpecified(MinimumScale) ? GetRealMinimumScale() : 0;

        public double UnspecifiedMaximumScale => MapScaleManagerTool.IsScaleSpecified(MaximumScale) ? GetRealMaximumScale() : 0;

        public bool IsMaximumGreaterThanMinimum => MapScaleManagerTool.IsScaleSpecified(MinimumScale) && MapScaleManagerTool.IsScaleSpecified(MaximumScale) && MaximumScale > MinimumScale;

        // While a bound is dragged the window may hold its display value here; otherwise the display bound is in effect.
        public double? DynamicDisplayMaximumScale { get; set; }

        public double? DynamicDisplayMinimumScale { get; set; }

        public double EffectiveDisplayMaximumScale => DynamicDisplayMaximumScale ?? DisplayMaximumScale;

        public double EffectiveDisplayMinimumScale => DynamicDisplayMinimumScale ?? DisplayMinimumScale;

        public bool ComputesDynamicRange() => DynamicDisplayMaximumScale.HasValue || DynamicDisplayMinimumScale.HasValue;

        public void CancelDynamicDisplayMaximumScale() => DynamicDisplayMaximumScale = null;

        public void CancelDynamicDisplayMinimumScale() => DynamicDisplayMinimumScale = null;

        // An unspecified bound becomes specified at the scale it is displayed at (with the default kind).
        public void FixMinimum()
        {
            if (MinimumScaleKind == ScaleRangeBoundKind.Unspecified)
                MinimumScaleKind = MinimumScaleDefaultKind;
        }

        public void FixMaximum()
        {
            if (MaximumScaleKind == ScaleRangeBoundKind.Unspecified)
                MaximumScaleKind = MaximumScaleDefaultKind;
        }

        // A bound snapped to a scale takes that scale; the unspecified bounds of the children follow.
        public void AdjustInnerMaximumRange(double scale)
        {
            if (MapScaleManagerTool.IsScaleSpecified(scale))
                MaximumScale = scale;
            FitUnspecifiedChildScales();
        }

        public void AdjustInnerMinimumRange(double scale)
        {
            if (MapScaleManagerTool.IsScaleSpecified(scale))
                MinimumScale = scale;
            FitUnspecifiedChildScales();
        }

        private void OnScaleKindChanged() => OnPropertyChanged(nameof(IsRangeUnspecified), nameof(MinimumRangeWidth), nameof(HasMinimumScaleWarning), nameof(HasMaximumScaleWarning));

        private void OnAncestorScaleKindChanged() => NotifyOutOfParentScalesChanged();
    }
}
