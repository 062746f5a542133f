using System;
using SoldeVik.TelroDor.Core;
using SoldeVik.TelroDor.Extensions;

namespace SoldeVik.TelroDor.UI.ViewModels.MapScaleManager
{
    [Serializable]
    public enum TocElementType
    {
        GroupLayer,
        FeatureLayer,
        LabelClass
    }

    [Serializable]
    public enum OutOfParentBoundPolicy
    {
        Prevent,
        ResizeParent,
        Warn
    }

    [Serializable]
    public enum ScaleRangeBoundKind
    {
        Unspecified,
        SpecifiedOpened,
        SpecifiedClosed
    }
}
