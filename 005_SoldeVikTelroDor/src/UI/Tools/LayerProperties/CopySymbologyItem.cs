/*
 * Implements a command that copies the first selected layer of the active map to the
 * PropertyClipboard with no dialog. Like CopyPropertiesItem, it takes its enabled state from the
 * clipboard's CanCopyProperties flag and refreshes it on StateChanged.
 */
using System;
using System.Linq;
using SoldeVik.TelroDor.Internal;
using SoldeVik.TelroDor.Tools.Statistics;
using SoldeVik.TelroDor.UI.Common.Commands;

namespace SoldeVik.TelroDor.UI.Tools.LayerProperties
{
    public sealed class CopySymbologyItem : BaseCommandItem
    {
        public CopySymbologyItem()
        {
            PropertyClipboard.Instance.StateChanged += OnClipboardChanged;

            Name = "CopyLayerSymbology";
            Caption = "CopyLayerSymbology";
            ID = nameof(CopySymbologyItem);
            Description = "Copy the symbology of a layer";
        }

        public override bool IsEnabled => PropertyClipboard.Instance.CanCopyProperties;

        private void OnClipboardChanged(object sender, EventArgs e)
        {
            OnPropertyChanged(nameof(IsEnabled));
        }

        protected override async System.Threading.Tasks.Task Invoke()
        {
            StatisticsManager.IncreaseValue(Name, StatisticsPropertyType.Click);

            try
            {
                // Nothing happens when the active context is not an IMapContext.
                if (MapContextProvider.Instance.ActiveContext is IMapContext mapContext)
                {
                    // Unlike CopyPropertiesItem, raster layers are not used as a fallback, so with
                    // no selection nothing is copied.
                    ISpatialLayer layer = mapContext.SelectedLayers.FirstOrDefault();

                    if (layer != null)
                    {
                        // Exceptions are not caught here; they pass through after the finally
                        // commits, and no RunResult is recorded.
                        await PropertyClipboard.Instance.CopyLayerProperties(layer);
                    }
                }
            }
            finally
            {
                StatisticsManager.CommitProperties(Name, false);
            }
        }

        protected override void Dispose()
        {
            // Detaching from the singleton stops it from calling into a disposed command.
            PropertyClipboard.Instance.StateChanged -= OnClipboardChanged;
        }
    }
}
