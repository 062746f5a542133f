/*
 * Backs the fishnet options page. The constructor creates a geometry type selector, an angle
 * selector and an overlay data source selector as sub pages, and Dispose releases them again.
 * Refresh narrows the geometry type choices to the current cell shape. Error and Warning gather
 * messages from the angle and overlay selectors, and statistics events from the overlay selector
 * are recorded together with the current geometry type.
 */
using System.Linq;
using System.Text;
using SoldeVik.TelroDor.Tools.Parameters;
using SoldeVik.TelroDor.Tools.Statistics;
using SoldeVik.TelroDor.UI.ViewModels;
using SoldeVik.TelroDor.Internal;

namespace SoldeVik.TelroDor.UI.Tools.CreateFishnet
{
    public sealed class OptionsViewModel : ParameterPageViewModel
    {
        private EnumSelectorViewModel<FishnetGeometryType> _geometryTypeVM;
        private DistanceSelectorViewModel _angleVM;
        private DataSourceSelectorViewModelEx _overlayFeaturesVM;
        private EnumValueParameter<FishnetCellShape> _cellShapeParameter;

        /// <summary>
        /// Only the geometry type parameter is given to the base page; cell shape is kept for
        /// Refresh, and angle and overlay are reached through their own sub pages.
        /// </summary>
        public OptionsViewModel(IMapHolder mapSource, EnumValueParameter<FishnetCellShape> cellShape, EnumValueParameter<FishnetGeometryType> geomType, DoubleValueParameter angle, SourceItemList inputDataSourceParameter) : base(new IParameter[] { geomType })
        {
            _title = InstanceHolder1649.GetTitle();
            GeometryTypeParam = geomType;
            AngleParam = angle;
            OverlayFeaturesParam = inputDataSourceParameter;
            _cellShapeParameter = cellShape;
            _geometryTypeVM = GeometryTypeSelectorFactory.Create(GeometryTypeParamAccessor.Get(this));
            AddSubPage(_geometryTypeVM);
            _angleVM = InstanceHolder1049.Create(AngleParamAccessor.Get(this));
            AddSubPage(_angleVM);
            DataSourceSelectorViewModelEx overlayFeaturesVM = InstanceHolder0979.Create(OverlayFeaturesParamAccessor.Get(this), mapSource, null);
            InstanceHolder0989.SetStatisticsProperty(overlayFeaturesVM, StatisticsPropertyType.OverlayDataPathChangedBy);
            _overlayFeaturesVM = overlayFeaturesVM;
            // The statistics handler is subscribed before the overlay selector is added as a sub
            // page.
            InstanceHolder3518.Subscribe(_overlayFeaturesVM, PageStatisticsPropertyChanged);
            AddSubPage(_overlayFeaturesVM);
        }

        private void PageStatisticsPropertyChanged(object sender, StatEventArgs e)
        {
            // The `is { }` pattern matches only a non-null value. In that case the event's
            // property and that value go to SingletonHolder2475.Record; otherwise only the
            // property goes to SingletonHolder2255.RecordStart. Both read the geometry type at the
            // moment of the event.
            if (InstanceHolder3538.GetValue(e) is { } kvp)
                SingletonHolder2475.Record(ParameterValueReader.Read(GeometryTypeParamAccessor.Get(this)), InstanceHolder3528.GetProperty(e), kvp);
            else
                SingletonHolder2255.RecordStart(ParameterValueReader.Read(GeometryTypeParamAccessor.Get(this)), InstanceHolder3528.GetProperty(e));
        }

        public void Refresh()
        {
            // Hexagonal cells allow only POLYGON and force it as the selection. Rectangular cells
            // offer POLYGON and POLYLINE and keep the current choice, so a POLYLINE pick survives.
            // Any other shape leaves the options untouched, and nothing here watches the cell
            // shape, so options change only when Refresh is called.
            FishnetCellShape cellShape = _cellShapeParameter.Value;
            FishnetGeometryType[] polyGon = new[] { FishnetGeometryType.POLYGON };
            FishnetGeometryType[] polyLine = new[] { FishnetGeometryType.POLYLINE };
            if (cellShape == FishnetCellShape.HEXAGONAL)
                GeometryTypeOptionsUpdater.Update(GeometryTypeParamAccessor.Get(this), polyGon, FishnetGeometryType.POLYGON);
            else if (cellShape == FishnetCellShape.RECTANGULAR)
                GeometryTypeOptionsUpdater.Update(GeometryTypeParamAccessor.Get(this), Enumerable.ToArray(Enumerable.Concat(polyGon, polyLine)), GeometryTypeParamAccessor.Get(this).Value);
        }

        protected override void Dispose(bool disposing)
        {
            // Selectors are released only on the first explicit dispose; base.Dispose still runs
            // in every case.
            if (!IsDisposed && disposing)
            {
                if (_geometryTypeVM != null)
                    InstanceHolder3608.Release(_geometryTypeVM);
                if (_angleVM != null)
                    InstanceHolder3608.Release(_angleVM);
                if (_overlayFeaturesVM != null)
                    InstanceHolder3608.Release(_overlayFeaturesVM);
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Gets an error message indicating what is wrong with this object.
        /// </summary>
        public override string Error
        {
            get
            {
                // The angle error is appended whenever it is non-blank. The overlay error is
                // fetched only when the overlay parameter is not empty, so leaving no overlay adds
                // nothing. The geometry type selector's error is not collected.
                StringBuilder stringBuilder = InstanceHolder0698.Rent();
                string paramError;
                if (!Slot260.IsBlank(paramError = InstanceHolder3718.GetError(_angleVM)))
                    InstanceHolder4428.AppendLine(stringBuilder, paramError);
                if (!DataSourceEmptyChecker.IsEmpty(OverlayFeaturesParamAccessor.Get(this)) &&
                    !Slot260.IsBlank(paramError = InstanceHolder3718.GetError(_overlayFeaturesVM)))
                    InstanceHolder4428.AppendLine(stringBuilder, paramError);
                return SingletonHolder1745.ToText(stringBuilder);
            }
        }

        public override string Warning
        {
            // Only the overlay selector's warning is reported.
            get { return InstanceHolder3728.GetWarning(_overlayFeaturesVM); }
        }

        public EnumSelectorViewModel<FishnetGeometryType> GeometryTypeVM
        {
            get { return _geometryTypeVM; }
        }

        public DistanceSelectorViewModel AngleVM
        {
            get { return _angleVM; }
        }

        public DataSourceSelectorViewModelEx OverlayFeaturesVM
        {
            get { return _overlayFeaturesVM; }
        }

        public string OverlayFeaturesTitle
        {
            get { return CustomLabelProvider.GetLabel(OverlayFeaturesParamAccessor.Get(this)); }
        }

        private EnumValueParameter<FishnetGeometryType> GeometryTypeParam { get; }
        internal DoubleValueParameter AngleParam { get; }
        internal SourceItemList OverlayFeaturesParam { get; }
    }
}
