using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;

namespace SoldeVik.TelroDor.UI.View.AttachedBehavior;
internal sealed class MaxHeightInItemsBehavior : BaseElementBehavior<ItemsControl>
{
    #region Properties

    /// <summary>
    /// How many items will be visible. Scrolling will be used if there is more items in collection.
    /// </summary>
    public int MaxHeightInItems { get; set; }

    #endregion // Properties

    #region Data

    private double _heightWithoutItems;

    private double _itemHeight;

    private bool _isAssociateWithDataGrid;

    private bool _isCalculated;

    #endregion // Data

    #region Private Member

    /// <summary>
    /// Called after the behavior is attached to an AssociatedObject.
    /// </summary>
    /// <remarks>Override this to hook up functionality to the AssociatedObject.</remarks>
    protected override void OnCustomAttach()
    {
        AssociatedObject.LayoutUpdated += AssociatedObject_LayoutUpdated;
        if (AssociatedObject.ItemContainerGenerator is { } generator)
            generator.StatusChanged += ItemContainerGenerator_StatusChanged;
        _isAssociateWithDataGrid = AssociatedObject is DataGrid;
    }

    /// <summary>
    /// Called when the behavior is being detached from its AssociatedObject, but before it has actually occurred.
    /// </summary>
    /// <remarks>Override this to unhook functionality from the AssociatedObject.</remarks>
    protected override void OnCustomDetach()
    {
        AssociatedObject.LayoutUpdated -= AssociatedObject_LayoutUpdated;
        if (AssociatedObject.ItemContainerGenerator is { } generator)
            generator.StatusChanged -= ItemContainerGenerator_StatusChanged;
    }

    private void AssociatedObject_LayoutUpdated(object? sender, EventArgs e)
    {
        if (!_isAssociateWithDataGrid)
            return;
        if (VisualTreeHelpers.GetVisualChild<DataGridColumnHeadersPresenter>(AssociatedObject) is not { } presenter)
            return;
        AssociatedObject.LayoutUpdated -= AssociatedObject_LayoutUpdated;
        _heightWithoutItems = presenter.ActualHeight;
        UpdateMaxHeight();
    }

    private void ItemContainerGenerator_StatusChanged(object? sender, EventArgs e)
    {
        if (AssociatedObject.ItemContainerGenerator is not { } generator)
            return;
        switch (generator.Status)
        {
            case GeneratorStatus.ContainersGenerated:
                if (generator.ContainerFromIndex(0) is not FrameworkElement element || element.ActualHeight < double.Epsilon)
                    return;
                _itemHeight = element.ActualHeight + element.Margin.Left + element.Margin.Right;
                UpdateMaxHeight();
                _isCalculated = true;
                break;
            default:
                if (_isCalculated)
                    return;
                generator.StatusChanged -= ItemContainerGenerator_StatusChanged;
                break;
        }
    }

    private void UpdateMaxHeight() => AssociatedObject.MaxHeight = _heightWithoutItems + _itemHeight * MaxHeightInItems;

    #endregion // Private Member
}
