/*
 * Extends ToolTip with five dependency properties and no behaviour of its own; whoever creates or
 * templates the tooltip sets or binds them to describe one range bound and its value. None is
 * registered with metadata, so each starts at its type's default and changing one does not request
 * a new measure or arrange.
 */
using System.Windows;
using System.Windows.Controls;
using SoldeVik.TelroDor.UI.ViewModels.MapScaleManager;

namespace SoldeVik.TelroDor.UI.View.MapScaleManager;

public sealed class ScaleRangeBoundToolTip : ToolTip
{
    #region ShowWayOfEditingMessage

    /// <summary>
    /// Defaults to false, so the editing message stays off until it is set.
    /// </summary>
    public static readonly DependencyProperty ShowWayOfEditingMessageProperty = DependencyProperty.Register(
        nameof(ShowWayOfEditingMessage), typeof(bool), typeof(ScaleRangeBoundToolTip));

    public bool ShowWayOfEditingMessage
    {
        get { return (bool)GetValue(ShowWayOfEditingMessageProperty); }
        set { SetValue(ShowWayOfEditingMessageProperty, value); }
    }

    #endregion

    #region BoundValue

    /// <summary>
    /// Defaults to 0.0 until a value is set or bound.
    /// </summary>
    public static readonly DependencyProperty BoundValueProperty = DependencyProperty.Register(
        nameof(BoundValue), typeof(double), typeof(ScaleRangeBoundToolTip));

    public double BoundValue
    {
        get { return (double)GetValue(BoundValueProperty); }
        set { SetValue(BoundValueProperty, value); }
    }

    #endregion

    #region Bound

    public static readonly DependencyProperty BoundProperty = DependencyProperty.Register(
        nameof(Bound), typeof(ScaleRangeBound), typeof(ScaleRangeBoundToolTip));

    public ScaleRangeBound Bound
    {
        get { return (ScaleRangeBound)GetValue(BoundProperty); }
        set { SetValue(BoundProperty, value); }
    }

    #endregion

    #region BoundKind

    public static readonly DependencyProperty BoundKindProperty = DependencyProperty.Register(
        nameof(BoundKind), typeof(ScaleRangeBoundKind), typeof(ScaleRangeBoundToolTip));

    public ScaleRangeBoundKind BoundKind
    {
        get { return (ScaleRangeBoundKind)GetValue(BoundKindProperty); }
        set { SetValue(BoundKindProperty, value); }
    }

    #endregion

    #region SnappingPoint

    public static readonly DependencyProperty SnappingPointProperty = DependencyProperty.Register(
        nameof(SnappingPoint), typeof(SnappingPoint), typeof(ScaleRangeBoundToolTip));

    public SnappingPoint SnappingPoint
    {
        get { return (SnappingPoint)GetValue(SnappingPointProperty); }
        set { SetValue(SnappingPointProperty, value); }
    }

    #endregion
}
