using System;
using System.Windows.Media;
using SoldeVik.TelroDor.ArcGISPro.Galleries.Items;
using SoldeVik.TelroDor.Tools.Statistics;
using SoldeVik.TelroDor.UI.ViewModels;

namespace SoldeVik.TelroDor.UI.Tools.ArcGISOnline
{
    public sealed class WebMapItemViewModel : BaseArcGISOnlineItemViewModel
    {
        private string _webMapId;
        private IAvailabilityChecker _workspace;
        private ImageSource _image;

        private readonly bool _canOpenMap = true;

        public WebMapItemViewModel(IAvailabilityChecker checker)
           => _workspace = checker;

        public WebMapItemViewModel(string token, IAvailabilityChecker checker) : this(checker)
            => Token = token;

        public override string GetUnuqueID() => UniqueID;

        public override bool IsEnabled => _canOpenMap;

        public string WebMapId
        {
            get => _webMapId;
            set => _webMapId = value;
        }

        public ImageSource Image => _image ??= ImageFromUrlGalleryItem.GetImage(LinkToThumbnail);

        public override async void OnClick()
        {
            if (!_workspace.IsAvailable) return;

            try
            {
                if (((int)Statistics.Rights & 2) == 2)
                {
                    Statistics.TrackUsage("ArcGISOnline", StatisticsPropertyType.AddItem);

                    await ThisAddIn.IDE.AddItemFromTokenAsync(UniqueID);
                }
                else
                {
                    var FeServicesURL = await SignInToArcGISOnlineViewModel.GetFeatureServicesAsync(UniqueID, LinkToItemData);
                    if (!string.IsNullOrEmpty(FeServicesURL))
                    {
                        Statistics.TrackUsage("ArcGISOnline", StatisticsPropertyType.OpenItem);
                        System.Diagnostics.Process.Start(FeServicesURL);
                    }
                }
            }
            catch (Exception ex)
            {
                GalleryNotify.Instance.Notify(ex);
            }
            finally
            {
                Statistics.TrackUsageFlush("ArcGISOnline", false);
                _ = _workspace.IsAvailable;
            }
        }
    }
}
