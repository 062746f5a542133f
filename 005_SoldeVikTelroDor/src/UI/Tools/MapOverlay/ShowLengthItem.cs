/*
 * Toolbar toggle that forwards to the shared ShowLengthTool instance. Invoking it runs the tool's
 * Invoke. Its enabled state is read from the tool's IsActive and its checked state from the tool's
 * IsEnabled.
 */
using System;
using System.Threading.Tasks;
using SoldeVik.TelroDor.Internal;
using SoldeVik.TelroDor.Tools.MapOverlay;
using SoldeVik.TelroDor.UI.Common.Commands;
using SoldeVik.TelroDor.Utilities;

namespace SoldeVik.TelroDor.UI.Tools.MapOverlay;

public sealed class ShowLengthItem : BaseCommandItem, IToolStatus, ICommandDescriptor
{
    private readonly ShowLengthTool currentTool;

    public ShowLengthItem()
    {
        currentTool = XtSingleton<ShowLengthTool>.Instance;
        // A single StateChanged handler refreshes both bound states, because either tool flag may
        // have changed. Dispose must unsubscribe, or the singleton keeps this item alive.
        currentTool.StateChanged += OnToolIsActiveChanged;
        Caption = currentTool.Title;
        Name = currentTool.Title;
        ID = nameof(ShowLengthItem);
        Description = currentTool.Description;
    }

    public override bool IsEnabled => currentTool.IsActive;

    public override bool IsChecked => currentTool.IsEnabled;

    protected override Task Invoke()
        => currentTool.Invoke();

    protected override void Dispose()
    {
        currentTool.StateChanged -= OnToolIsActiveChanged;
        base.Dispose();
    }

    private void OnToolIsActiveChanged(object? sender, EventArgs e)
    {
        OnPropertyChanged(nameof(IsChecked));
        OnPropertyChanged(nameof(IsEnabled));
    }
}
