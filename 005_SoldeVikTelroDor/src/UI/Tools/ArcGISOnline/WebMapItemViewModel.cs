/*
 * View model for a web map entry in the ArcGIS Online list: OnClick checks that the workspace is
 * available, records a usage statistic and adds the web map as a layer through PortalAsyncHelper,
 * logging any failure. The thumbnail is loaded lazily from ThumbnailPath.
 */
using System;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using SoldeVik.TelroDor.Internal;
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

        /// <summary>
        /// WebMapId serves as the item's unique identity.
        /// </summary>
        public override string GetUnuqueID() => WebMapId;

        public override bool IsEnabled => _canOpenMap;

        public string WebMapId
        {
            get => _webMapId;
            set => _webMapId = value;
        }

        /// <summary>
        /// The bitmap is built on first access and cached; when ThumbnailPath is empty the result
        /// is null and is recomputed on each read.
        /// </summary>
        public ImageSource Image => _image ??= string.IsNullOrEmpty(ThumbnailPath) ? null : new BitmapImage(new Uri(ThumbnailPath));

        public override async void OnClick()
        {
            // Returns before any statistic is recorded, so no RecordEnd call follows when the
            // workspace is unavailable.
            if (!_workspace.IsAvailable) return;

            try
            {
                if (_canOpenMap)
                {
                    SingletonHolder2255.RecordStart("ArcGISOnline", StatisticsPropertyType.AddItem);

                    await PortalAsyncHelper.AddLayerAsync(WebMapId);
                }
                else
                {
                    var FeServicesURL = await PortalAsyncHelper.FetchRemoteTextAsync(WebMapId, Type);
                    if (!string.IsNullOrEmpty(FeServicesURL))
                    {
                        SingletonHolder2255.RecordStart("ArcGISOnline", StatisticsPropertyType.OpenItem);
                        ProcessLauncher.Start(FeServicesURL);
                    }
                }
            }
            catch (Exception ex)
            {
                SingletonHolder0275.LogException(ex);
            }
            finally
            {
                // Runs after success or failure alike, since exceptions are caught above.
                SingletonHolder2265.RecordEnd("ArcGISOnline", false);
                _ = _workspace.IsAvailable;
            }
        }
    }
}
