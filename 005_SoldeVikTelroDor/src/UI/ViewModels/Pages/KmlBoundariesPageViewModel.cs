/*
 * Backs the KML boundaries page, where the chosen boundary type decides which child view model is
 * checked. An extent control and a data-source selector for a mask layer are built over the shared
 * map source and their parameters. Error and Complete delegate to whichever of them matches the
 * current type. Disposing unregisters both from the shared IoC container.
 */
using ArcGIS.Core.Data;
using ArcGIS.Desktop.Framework.Contracts;
using ArcGIS.Desktop.Internal.Framework.Controls;
using SoldeVik.TelroDor.Objects;
using SoldeVik.TelroDor.Parameters;
using SoldeVik.TelroDor.Tools.Parameters;
using SoldeVik.TelroDor.Internal;

namespace SoldeVik.TelroDor.UI.ViewModels.Pages
{
    public sealed class KmlBoundariesPageViewModel : ParameterPageViewModel
    {
        private static class PropertyNames
        {
            public static readonly string BoundariesType = Infrastructure.PropertySupport.ExtractPropertyName((KmlBoundariesPageViewModel x) => x.BoundariesType);
        }

        private ExtentControlViewModel _extentControlVM;
        private DataSourceSelectorViewModel _dataSourceSelectorVM;

        /// <summary>
        /// All three parameters are also handed to the base page, and the same map source feeds
        /// both child view models.
        /// </summary>
        public KmlBoundariesPageViewModel(IMapSource mapSource, 
            EnumValueParameter<KmlExtractionBoundariesType> boundType,
            ExtentParameter extent, 
            FeatureLayerParameter layer
            ) : base(boundType, extent, layer)
        {
            ExtentParameter = extent;
            BoundariesTypeParameter = boundType;
            MaskLayerParameter = layer;
            _extentControlVM = new ExtentControlViewModel(mapSource, ExtentParameter);
            _dataSourceSelectorVM = new DataSourceSelectorViewModel(MaskLayerParameter, mapSource, false, null);
        }

        public ExtentControlViewModel ExtentControlVM { get { return _extentControlVM; } }

        public DataSourceSelectorViewModel DataSourceSelectorVM { get { return _dataSourceSelectorVM; } }

        protected override void Dispose(bool disposing)
        {
            if (!IsDisposed && disposing)
            {
                if (null != ExtentControlVM)
                    GalaSoft.MvvmLight.Ioc.SimpleIoc.Default.Unregister(ExtentControlVM);
                if (null != DataSourceSelectorVM)
                    GalaSoft.MvvmLight.Ioc.SimpleIoc.Default.Unregister(DataSourceSelectorVM);
            }

            base.Dispose(disposing);
        }

        public override string Error
        {
            get
            {
                // Only the child for the current type reports errors. NO_BOUNDARIES and any value
                // not listed give an empty string.
                switch (BoundariesType)
                {
                    case KmlExtractionBoundariesType.NO_BOUNDARIES:
                        return string.Empty;
                    case KmlExtractionBoundariesType.EXTENT:
                        return ExtentControlVM.Error;
                    case KmlExtractionBoundariesType.SELECTED_FEATURES:
                        return DataSourceSelectorVM.Error;
                }

                return string.Empty;
            }
        }

        public override bool Complete
        {
            get
            {
                // For example, with EXTENT chosen the page is complete exactly when the extent
                // control passes, whatever the layer selector holds. Values not listed fall back
                // to the base rule.
                switch (BoundariesType)
                {
                    case KmlExtractionBoundariesType.NO_BOUNDARIES:
                        return true;
                    case KmlExtractionBoundariesType.EXTENT:
                        return ExtentControlVM.Pass;
                    case KmlExtractionBoundariesType.SELECTED_FEATURES:
                        return DataSourceSelectorVM.Complete;
                }

                return base.Complete;
            }
        }

        public EnumValueParameter<KmlExtractionBoundariesType> BoundariesTypeParameter { get; }

        public ExtentParameter ExtentParameter { get; }

        public FeatureLayerParameter MaskLayerParameter { get; }

        /// <summary>
        /// Reads and writes the enum parameter directly and raises changing and changed events
        /// around every write, even one that repeats the current value.
        /// </summary>
        public KmlExtractionBoundariesType BoundariesType
        {
            get { return BoundariesTypeParameter.Value; }
            set
            {
                OnPropertyChanging(() => BoundariesType);
                BoundariesTypeParameter.Value = value;
                OnPropertyChanged(() => BoundariesType);
            }
        }
    }
}
