/*
 * Base ribbon button: each instance creates its own T0 command, copies its caption and description
 * into the button, sets Enabled from IsEnabled on every update, and executes the command on click.
 */
using ArcGIS.Desktop.Framework.Contracts;

namespace SoldeVik.TelroDor.Internal;

internal abstract class ItemButton<T0> : Button where T0 : ICommandDescriptor, new()
{
    protected readonly T0 item;

    protected ItemButton()
    {
        item = new();
        TooltipHeading = item.Caption;
        Caption = item.Caption;
        Tooltip = item.Description;
    }

    protected override void OnUpdate()
    {
        UpdateEnabled();
    }

    protected override void OnClick()
    {
        item.Execute();
    }

    private void UpdateEnabled()
    {
        Enabled = item.IsEnabled;
    }
}
