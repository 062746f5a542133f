/*
 * Backs the contour definition page. Contour interval, base contour and Z factor each get a
 * DistanceSelectorViewModel that is registered as a sub page. The raster band parameter joins only
 * the base parameter list, and the input raster list is only stored. Complete and Error combine
 * the base page's result with those three selectors. The Z range and contour count properties are
 * not computed here; they hold whatever is assigned and notify through SetProperty.
 */
using SoldeVik.TelroDor.Tools.Parameters;
using SoldeVik.TelroDor.UI.ViewModels;
using System;
using System.Linq;
using SoldeVik.TelroDor.Internal;

namespace SoldeVik.TelroDor.UI.Tools.ConvertGridToContours
{
    public sealed class ContoursDefinitionViewModel : ParameterPageViewModel
    {
        private readonly SourceItemList _inputRasterParameter;
        private readonly IntValueParameter _rasterBandParameter;
        private readonly DoubleValueParameter _contourIntervalParameter;
        private readonly DoubleValueParameter _baseContourParameter;
        private readonly DoubleValueParameter _zFactorParameter;
        private double _zMinValue;
        private double _zMaxValue;
        private double _minContourValue;
        private double _maxContourValue;
        private double _totalContourValues;

        /// <summary>
        /// Only the raster band, interval, base contour and Z factor parameters go to the base
        /// page; the input raster list is kept in a field but is not in that array.
        /// </summary>
        public ContoursDefinitionViewModel(
            SourceItemList inputRasterParameter,
            IntValueParameter rasterBandParameter,
            DoubleValueParameter contourIntervalParameter,
            DoubleValueParameter baseContourParameter,
            DoubleValueParameter zFactorParameter)
            : base(new IParameter[] {
                rasterBandParameter,
                contourIntervalParameter,
                baseContourParameter,
                zFactorParameter })
        {
            _title = ContoursDefinitionTitle.Get();

            _rasterBandParameter = rasterBandParameter;
            _contourIntervalParameter = contourIntervalParameter;
            _inputRasterParameter = inputRasterParameter;
            // Each numeric parameter gets the same sequence: a selector from
            // InstanceHolder1049.Create, then the same three Apply calls with false, then storage
            // in a read-only property. Complete and Error each read all three selectors, so
            // another numeric field would need entries in both.
            DistanceSelectorViewModel contourIntervalViewModel = InstanceHolder1049.Create(contourIntervalParameter);
            InstanceHolder1059.Apply(contourIntervalViewModel, false);
            InstanceHolder1069.Apply(contourIntervalViewModel, false);
            StaticHolder2902.Apply(contourIntervalViewModel, false);
            ContourIntervalViewModel = contourIntervalViewModel;
            _baseContourParameter = baseContourParameter;
            DistanceSelectorViewModel baseContourViewModel = InstanceHolder1049.Create(baseContourParameter);
            InstanceHolder1059.Apply(baseContourViewModel, false);
            InstanceHolder1069.Apply(baseContourViewModel, false);
            StaticHolder2902.Apply(baseContourViewModel, false);
            BaseContourViewModel = baseContourViewModel;
            _zFactorParameter = zFactorParameter;
            DistanceSelectorViewModel zFactorViewModel = InstanceHolder1049.Create(zFactorParameter);
            InstanceHolder1059.Apply(zFactorViewModel, false);
            InstanceHolder1069.Apply(zFactorViewModel, false);
            StaticHolder2902.Apply(zFactorViewModel, false);
            ZFactorViewModel = zFactorViewModel;

            // Sub pages are added only after all three selectors exist, reading them back through
            // the accessors in interval, base contour, Z factor order.
            AddSubPage(ContourIntervalViewModelAccessor.Get(this));
            AddSubPage(BaseContourViewModelAccessor.Get(this));
            AddSubPage(ZFactorViewModelAccessor.Get(this));
        }

        public DistanceSelectorViewModel ContourIntervalViewModel { get; }
        public DistanceSelectorViewModel BaseContourViewModel { get; }
        public DistanceSelectorViewModel ZFactorViewModel { get; }

        /// <summary>Gets or sets the minimum elevation value.</summary>
        /// <value>The minimum number of units across Z.</value>
        public double ZMinValue
        {
            get { return _zMinValue; }
            set { SetProperty(ref _zMinValue, value); }
        }

        /// <summary>Gets or sets the maximum elevation value.</summary>
        /// <value>The maximum number of units across Z.</value>
        public double ZMaxValue
        {
            get { return _zMaxValue; }
            set { SetProperty(ref _zMaxValue, value); }
        }

        public string ContourIntervalTitle
        {
            get { return CustomLabelProvider.GetLabel(_contourIntervalParameter); }
        }

        public string BaseContourTitle
        {
            get { return CustomLabelProvider.GetLabel(_baseContourParameter); }
        }

        public string ZFactorTitle
        {
            get { return CustomLabelProvider.GetLabel(_zFactorParameter); }
        }

        /// <summary>
        /// MinContourValue, MaxContourValue and TotalContourValues, like ZMinValue and ZMaxValue,
        /// are never derived in this class; each only stores the assigned value and raises a change
        /// notification.
        /// </summary>
        public double MinContourValue
        {
            get { return _minContourValue; }
            set { SetProperty(ref _minContourValue, value); }
        }

        public double MaxContourValue
        {
            get { return _maxContourValue; }
            set { SetProperty(ref _maxContourValue, value); }
        }

        public double TotalContourValues
        {
            get { return _totalContourValues; }
            set { SetProperty(ref _totalContourValues, value); }
        }

        public override bool Complete
        {
            get
            {
                // The base check runs first, so a false base.Complete makes the page incomplete
                // without reading any selector.
                if (!base.Complete)
                    return false;

                // Each selector's Nullable<double> is tested in turn, and the first one that fails
                // NullableHasValueChecker.HasValue returns false, so all three need a value. For
                // example, an interval of 10 with an empty Z factor still leaves the page
                // incomplete.
                Nullable<double> value = StaticHolder2692.GetValue(ContourIntervalViewModelAccessor.Get(this));
                if (!NullableHasValueChecker.HasValue(ref value))
                    return false;
                value = StaticHolder2692.GetValue(BaseContourViewModelAccessor.Get(this));
                if (!NullableHasValueChecker.HasValue(ref value))
                    return false;
                value = StaticHolder2692.GetValue(ZFactorViewModelAccessor.Get(this));

                return NullableHasValueChecker.HasValue(ref value);
            }
        }

        // Error message.
        public override string Error
        {
            get
            {
                // The base error and the three selector errors are filtered with Slot260.IsBlank
                // before Slot087.Join, so blank entries never reach the join; if only the Z factor
                // reports an error, it is the single entry joined.
                string error = SingletonHolder1805.GetSeparator();
                return Slot087.Join(
                    error, 
                    new string[] { 
                        base.Error, 
                        InstanceHolder3718.GetError(ContourIntervalViewModelAccessor.Get(this)),
                        InstanceHolder3718.GetError(BaseContourViewModelAccessor.Get(this)),
                        InstanceHolder3718.GetError(ZFactorViewModelAccessor.Get(this)),
                    }.Where(e => !Slot260.IsBlank(e)));
            }
        }
    }
}
