using System;
using System.Collections.Generic;
using System.Linq;
using ArcGIS.Desktop.Framework;
using SoldeVik.TelroDor.Internal;
using SoldeVik.TelroDor.Tools.Statistics;
using SoldeVik.TelroDor.UI.Common.Commands;
using SoldeVik.TelroDor.UI.View;
using SoldeVik.TelroDor.UI.ViewModels;

namespace SoldeVik.TelroDor.UI.Tools.LayerProperties
{
    public sealed class CopyPropertiesItem : BaseCommandItem
    {
        public CopyPropertiesItem()
        {
            PropertyClipboard.Instance.StateChanged += OnClipboardChanged;

            Name = "CopyLayerProperties";
            Caption = "CopyLayerProperties";
            SmallImage = Images.CopyProperties16;
            LargeImage = Images.CopyProperties32;
            Category = CommandCategories.LayerProperties;
            Title = "CopyLayerProperties";
            Tooltip = "Copy selected properties of a layer";
        }

        public override bool IsEnabled => PropertyClipboard.Instance.CanCopyProperties;

        private void OnClipboardChanged(object sender, EventArgs e)
        {
            StatisticsProvider.EnsureToolFeaturesLoaded(this, "CopyLayerPropertiesFeature");
        }

        protected override async System.Threading.Tasks.Task Invoke()
        {
            Statistics.RecordStart(StatisticsPropertyType.Click);

            try
            {
                IList<MapPropertyBase> selectedProperties;

                var mapContext = MapContextProvider.Instance.ActiveContext as IMapContext;
                if (mapContext == null)
                {
                    return;
                }

                var layer = mapContext.SelectedLayers.OfType<ILayer>().Concat(mapContext.SelectedTables).FirstOrDefault();
                if (layer == null)
                {
                    return;
                }

                selectedProperties = PropertyClipboard.Instance.GetProperties(CopyLayerPropertiesViewModel.AllKnownProperties.Select(p => p.Property), layer);

                var viewModel = new CopyLayerPropertiesViewModel
                {
                    Properties = CopyLayerPropertiesViewModel.AllKnownProperties.Where(x => selectedProperties.Contains(x.Property)).ToArray()
                };

                var window = new CopyLayerPropertiesWindow
                {
                    DataContext = viewModel,
                    Owner = FrameworkApplication.Current.MainWindow
                };

                Statistics.StartTimer(StatisticsPropertyType.OpenTime);

                if (Statistics.ShowDialog(window) == false)
                {
                    return;
                }

                try
                {
                    var properties = viewModel.Properties.Where(x => x.IsSelected).Select(x => x.Property).ToList();

                    await PropertyClipboard.Instance.CopyProperties(properties, layer);

                    Statistics.IncrementProperty(StatisticsPropertyType.RunResult, RunResultType.Success);
                }
                catch (Exception ex)
                {
                    Statistics.IncrementProperty(StatisticsPropertyType.RunResult, RunResultType.Failure);
                    ErrorHandler.Show(ex, "Layer properties could not be copied.");
                }
            }
            finally
            {
                Statistics.RecordEnd(false);
            }
        }

        protected override void Dispose()
        {
            PropertyClipboard.Instance.StateChanged -= OnClipboardChanged;
            StatisticsProvider.SaveProperty(this);
        }
    }
}
