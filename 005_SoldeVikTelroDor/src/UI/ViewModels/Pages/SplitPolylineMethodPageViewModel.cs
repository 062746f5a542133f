/*
 * Builds the page for choosing how polylines are split: by segment length, by segment count, or by
 * another layer with a tolerance. Each of the four inputs gets a child view model with a tooltip.
 * The page also listens for Enabled changes on the parameters and passes them on to the children
 * and to its own ...ParamEnabled properties. Method, read from the split method parameter, decides
 * which inputs Error and Complete check, so the inputs of the other methods are ignored.
 */
using System;
using System.ComponentModel;
using System.Linq;
using SoldeVik.TelroDor.Objects;
using SoldeVik.TelroDor.Parameters;
using SoldeVik.TelroDor.Tools.Parameters;
using SoldeVik.TelroDor.Tools.Statistics;
using SoldeVik.TelroDor.MahApps.Metro;
using SoldeVik.TelroDor.Internal;

namespace SoldeVik.TelroDor.UI.ViewModels.Pages
{
	public sealed class SplitPolylineMethodPageViewModel : ParameterPageViewModel
	{
		#region Private fields

		private readonly INumericParameter _lengthParameter;
		private readonly INumericParameter _countParameter;
		private readonly IToolParameter _splitLayerParameter;
		private readonly INumericParameter _splitLayerToleranceParameter;
		private readonly EnumValueParameter<SplitPolylineMethod> _splitMethodParameter;
		private readonly DistanceControlViewModel _segmentLengthVM;
		private readonly DistanceControlViewModel _segmentCountVM;
		private readonly DataSourceSelectorViewModel _splitLayerViewModel;
		private readonly DistanceControlViewModel _splitLayerToleranceVM;

		#endregion

		#region Constructors

		public SplitPolylineMethodPageViewModel(IMapSource mapSource,
		                                        INumericParameter lengthParameter,
		                                        INumericParameter countParameter,
		                                        IToolParameter splitLayerParameter,
		                                        INumericParameter splitLayerToleranceParameter,
		                                        EnumValueParameter<SplitPolylineMethod> splitMethodParameter)
			: base(splitMethodParameter)
		{
			_lengthParameter = lengthParameter;
			_countParameter = countParameter;
			_splitLayerParameter = splitLayerParameter;
			_splitLayerToleranceParameter = splitLayerToleranceParameter;
			_splitMethodParameter = splitMethodParameter;

			_segmentLengthVM = new DistanceControlViewModel(LengthParameter);
			_segmentCountVM = new DistanceControlViewModel(CountParameter);
			_splitLayerToleranceVM = new DistanceControlViewModel(SplitLayerToleranceParameter);
			// The as cast passes null to the selector when the split layer parameter does not
			// implement IDataSourceParameter.
			_splitLayerViewModel = new DataSourceSelectorViewModel(SplitLayerParameter as IDataSourceParameter, mapSource, false, null)
			{
				StatisticsType = StatisticsPropertyType.SplitDataPathChangedBy
			};

			SetToolTip(SegmentLengthVM);
			SetToolTip(SegmentCountVM);
			SetToolTip(SplitLayerToleranceVM);
			SetToolTip(SplitLayerViewModel);

			// Each handler reacts only to Enabled. It raises IsEnabled on the child control and
			// the matching ...ParamEnabled property on this page, so the view reads both again.
			// The split layer subscription below uses an explicit cast, which throws
			// InvalidCastException if that parameter does not implement INotifyPropertyChanged.
			LengthParameter.PropertyChanged += LengthParameter_PropertyChanged; ;
			CountParameter.PropertyChanged += CountParameter_PropertyChanged;

			((INotifyPropertyChanged)SplitLayerParameter).PropertyChanged += SplitPolylineMethodPageViewModel_PropertyChanged;

			SplitLayerToleranceParameter.PropertyChanged += SplitLayerToleranceParameter_PropertyChanged;
		}

		private void SplitLayerToleranceParameter_PropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			if (e.PropertyName == "Enabled")
			{
				SplitLayerToleranceVM.RaisePropertyChanged("IsEnabled");
				RaisePropertyChanged(nameof(SplitLayerToleranceParamEnabled));
			}
		}

		private void SplitPolylineMethodPageViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			// Unlike the other three inputs, the split layer's selector gets no IsEnabled notice;
			// only SplitLayerParamEnabled is raised.
			if (e.PropertyName == "Enabled") RaisePropertyChanged(nameof(SplitLayerParamEnabled));
		}

		private void CountParameter_PropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			if (e.PropertyName == "Enabled")
			{
				SegmentCountVM.RaisePropertyChanged("IsEnabled");
				RaisePropertyChanged(nameof(CountParamEnabled));
			}
		}

		private void LengthParameter_PropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			if (e.PropertyName == "Enabled")
			{
				SegmentLengthVM.RaisePropertyChanged("IsEnabled");
				RaisePropertyChanged(nameof(LengthParamEnabled));
			}
		}

		#endregion

		#region Properties

		private INumericParameter LengthParameter
		{
			get { return _lengthParameter; }
		}

		private INumericParameter CountParameter
		{
			get { return _countParameter; }
		}

		private IToolParameter SplitLayerParameter
		{
			get { return _splitLayerParameter; }
		}

		private INumericParameter SplitLayerToleranceParameter
		{
			get { return _splitLayerToleranceParameter; }
		}

		public EnumValueParameter<SplitPolylineMethod> SplitMethodParameter
		{
			get { return _splitMethodParameter; }
		}

		public SplitPolylineMethod Method
		{
			get
			{
				var method = SplitMethodParameter;
				// Without a split method parameter, this falls back to INTO_SPECIFIED_SEGMENTS, so
				// Error and Complete then check the segment length.
				return method == null ? SplitPolylineMethod.INTO_SPECIFIED_SEGMENTS : method.GetValue();
			}
			set
			{
				RaisePropertyChanging(nameof(Method));

				var method = SplitMethodParameter;
				method.SetValue(value);

				RaisePropertyChanged(nameof(Method));
			}
		}

		/// <summary>
		/// Each ...ParamEnabled property reads false when its parameter is null, and otherwise
		/// mirrors the parameter's Enabled flag.
		/// </summary>
		public bool SplitLayerParamEnabled
		{
			get
			{
				var param = SplitLayerParameter;
				return param != null && param.Enabled;
			}
		}

		public bool LengthParamEnabled
		{
			get
			{
				var param = LengthParameter;
				return param != null && param.Enabled;
			}
		}

		public bool CountParamEnabled
		{
			get
			{
				var param = CountParameter;
				return param != null && param.Enabled;
			}
		}

		public bool SplitLayerToleranceParamEnabled
		{
			get
			{
				var param = SplitLayerToleranceParameter;
				return param != null && param.Enabled;
			}
		}

		public DistanceControlViewModel SegmentLengthVM
		{
			get { return _segmentLengthVM; }
		}

		public DistanceControlViewModel SegmentCountVM
		{
			get { return _segmentCountVM; }
		}

		public DataSourceSelectorViewModel SplitLayerViewModel
		{
			get { return _splitLayerViewModel; }
		}

		public DistanceControlViewModel SplitLayerToleranceVM
		{
			get { return _splitLayerToleranceVM; }
		}

		#endregion

		#region Message

		public override string Error
		{
			get
			{
				// Only the current method's inputs are checked. For example, with
				// INTO_EQUAL_SEGMENTS, an invalid length is ignored and only the count's error is
				// returned.
				switch (Method)
				{
					case SplitPolylineMethod.INTO_SPECIFIED_SEGMENTS:
						return SegmentLengthVM.GetError();

					case SplitPolylineMethod.INTO_EQUAL_SEGMENTS:
						return SegmentCountVM.GetError();

					case SplitPolylineMethod.BY_ANOTHER_LAYER:
						// Empty messages are dropped before the join. One error gives just that
						// text, two errors appear on separate lines, and none gives an empty
						// string.
						string separator = Environment.NewLine;
						return string.Join(
							separator,
							new[] { SplitLayerViewModel.GetError(), SplitLayerToleranceVM.GetError() }.Where(e => !string.IsNullOrEmpty(e)));

					default:
						// Any other method reports no error.
						return string.Empty;
				}
			}
		}
		#endregion

		public override bool Complete
		{
			get
			{
				// See if the current state is valid, if not then disable the OnOk button
				switch (Method)
				{
					// Length and count need a non-empty parameter and a non-null value. The layer
					// method checks only that a layer is set and ignores the tolerance. Other
					// methods defer to the base page.
					case SplitPolylineMethod.INTO_SPECIFIED_SEGMENTS:
						return !LengthParameter.IsEmpty && (LengthParameter.GetValue() != null);
					case SplitPolylineMethod.INTO_EQUAL_SEGMENTS:
						return !CountParameter.IsEmpty && (CountParameter.GetValue() != null);
					case SplitPolylineMethod.BY_ANOTHER_LAYER:
						return !SplitLayerParameter.IsEmpty;
					default:
						return base.Complete;
				}
			}
		}

		#region IDisposable

		protected override void Dispose(bool disposing)
		{
			// The four children are disposed only when disposing explicitly and not already marked
			// disposed, while the base dispose runs on every call.
			if (!IsDisposed && disposing)
			{
				if (SegmentLengthVM != null)
				{
					SegmentLengthVM.Dispose();
				}

				if (SegmentCountVM != null)
				{
					SegmentCountVM.Dispose();
				}

				if (SplitLayerToleranceVM != null)
				{
					SplitLayerToleranceVM.Dispose();
				}

				if (SplitLayerViewModel != null)
				{
					SplitLayerViewModel.Dispose();
				}
			}

			base.Dispose(disposing);
		}

		#endregion
	}
}
