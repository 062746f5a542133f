/*
 * Toolbar command that copies the label properties of the first selected layer in the active map
 * context into the shared property clipboard, and counts each click in the statistics. Its enabled
 * state follows the clipboard's CanCopyProperties and is re-announced whenever the clipboard
 * raises StateChanged.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using ArcGIS.Core.Data;
using ArcGIS.Desktop.Mapping;
using SoldeVik.TelroDor.Internal;
using SoldeVik.TelroDor.Tools.Statistics;
using SoldeVik.TelroDor.UI.Common.Commands;

namespace SoldeVik.TelroDor.UI.Tools.LayerProperties;

public sealed class CopyLabelsItem : BaseCommandItem
{
    private const string ItemCaption = "Copy Labels";
    private const string ItemTooltip = "Copy labels into the selected layout elements.";

    public CopyLabelsItem()
    {
        // The clipboard is a shared instance, so this subscription keeps the item reachable until
        // Dispose removes it.
        PropertyClipboard.Instance.StateChanged += OnSelectedLayersChanged;
        Caption = ItemCaption;
        Name = ItemCaption;
        ID = nameof(CopyLabelsItem);
        Description = ItemTooltip;
    }

    public override bool IsEnabled => PropertyClipboard.Instance.CanCopyProperties;

    protected override async Task Invoke()
    {
        StatisticsManager.IncreaseValue(Name, StatisticsPropertyType.Click);

        try
        {
            var mapContext = MapContextProvider.Instance.ActiveContext as IMapContext;

            if (mapContext is null)
                return;

            // Only the first selected layer is the copy source. With no map context or no
            // selection, the command returns without copying.
            var sourceLayer = mapContext.SelectedLayers.FirstOrDefault();

            if (sourceLayer is null)
                return;

            await PropertyClipboard.Instance.CopyLabelProperties(sourceLayer);
        }
        finally
        {
            // This runs on early return and on failure too, so every recorded click is committed.
            StatisticsManager.CommitProperties(Name, false);
        }
    }

    protected override void Dispose()
    {
        PropertyClipboard.Instance.StateChanged -= OnSelectedLayersChanged;
        base.Dispose();
    }

    private void OnSelectedLayersChanged(object? sender, EventArgs e)
    {
        OnPropertyChanged(nameof(IsEnabled));
    }
}
