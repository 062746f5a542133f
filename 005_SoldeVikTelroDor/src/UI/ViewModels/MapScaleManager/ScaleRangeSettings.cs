/*
 * Serializable enums for scale range settings: the kind of table-of-contents element, the
 * out-of-parent-bound policy, and whether a range bound is unspecified, open or closed.
 */
using System;
using SoldeVik.TelroDor.Core;
using SoldeVik.TelroDor.Internal;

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
