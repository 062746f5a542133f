/*
 * Backs the KML export options page, which holds one enum control for the raster image format.
 * That control's error text and pass state become the page's Error and Complete, and disposing
 * unregisters it from the shared IoC container.
 */
using SoldeVik.TelroDor.Parameters;
using SoldeVik.TelroDor.Tools.Parameters;
using SoldeVik.TelroDor.Internal;

namespace SoldeVik.TelroDor.UI.ViewModels.Pages
{
    public sealed class KmlExportOptionsPageViewModel : ParameterPageViewModel
    {
        private EnumValueControlViewModel<KmlImageType> _rasterFormatVM;

        public KmlExportOptionsPageViewModel(EnumValueParameter<KmlImageType> imageType) : base(imageType)
        {
            RasterFormatParameter = imageType;
            Title = ToolLocalizeStrings.Instance.ToolOptions;
            _rasterFormatVM = new EnumValueControlViewModel<KmlImageType>(RasterFormatParameter);
        }

        public EnumValueControlViewModel<KmlImageType> RasterFormatVM { get { return _rasterFormatVM; } }

        protected override void Dispose(bool disposing)
        {
            if (!IsDisposed && disposing && _rasterFormatVM != null)
                GalaSoft.MvvmLight.Ioc.SimpleIoc.Default.Unregister(_rasterFormatVM);

            base.Dispose(disposing);
        }

        public override string Error
        {
            get
            {
                return _rasterFormatVM.Error;
            }
        }

        public override bool Complete
        {
            // The page counts as complete exactly when the raster format control passes its own
            // check.
            get { return _rasterFormatVM.Pass; }
        }

        public EnumValueParameter<KmlImageType> RasterFormatParameter { get; }
    }
}
