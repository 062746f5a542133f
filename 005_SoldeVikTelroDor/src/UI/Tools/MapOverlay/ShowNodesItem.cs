using System;
using System.Threading.Tasks;
using SoldeVik.TelroDor.Internal;
using SoldeVik.TelroDor.Tools.MapOverlay;
using SoldeVik.TelroDor.UI.Common.Commands;
using SoldeVik.TelroDor.Utilities;

namespace SoldeVik.TelroDor.UI.Tools.MapOverlay;

public sealed class ShowNodesItem : BaseCommandItem, IToolStatus, ICommandDescriptor
{
    private readonly ShowNodesTool currentTool;

    public ShowNodesItem()
    {
        currentTool = XtSingleton<ShowNodesTool>.Instance;
        currentTool.StateChanged += OnToolIsActiveChanged;
        Caption = currentTool.Caption;
        TooltipHeading = currentTool.Caption;
        SmallImage = currentTool.SmallImage;
        LargeImage = currentTool.LargeImage;
        TooltipImage = currentTool.TooltipImage;
        Name = currentTool.Caption;
        Tooltip = currentTool.Description;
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
        OnPropertyChanged(nameof(Visibility));
        OnPropertyChanged(nameof(IsEnabled));
    }
}
