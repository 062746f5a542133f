/*
 * Builds the grid options page from four tool parameters. Geometry type, angle and overlay layer
 * each get a child control view model that the view binds to. The cell shape parameter has no
 * control here and is used only to limit which geometry types can be chosen. Nothing here
 * subscribes to the cell shape, so the allowed geometry types change only when Refresh is called.
 * The page reports errors from the angle and the overlay controls and disposes the three child
 * view models it created.
 */
using System.Linq;
using SoldeVik.TelroDor.Objects;
using SoldeVik.TelroDor.Tools.Parameters;
using SoldeVik.TelroDor.MahApps.Metro;
using SoldeVik.TelroDor.Internal;

namespace SoldeVik.TelroDor.UI.ViewModels.Pages
{
	public sealed class FishnetOptionsPageViewModel : ParameterPageViewModel
	{
		public FishnetOptionsPageViewModel(IMapSource mapSource, EnumValueParameter<FishnetCellShape> cellShape,
		                                   EnumValueParameter<FishnetGeometryType> geomType,
		                                   DoubleValueParameter angle, FeatureLayerParameter layer)
			: base(geomType)
		{
			_title = "Grid";

			_geometryTypeParameter = geomType;
			_angleParameter = angle;
			_overlayFeaturesParameter = layer;
			_cellShapeParameter = cellShape;

			_geometryTypeVM = new EnumValueControlViewModel<FishnetGeometryType>(GeometryTypeParam);
			_angleVM = new DistanceControlViewModel(AngleParam);
			_overlayFeaturesVM = new DataSourceSelectorViewModel(OverlayFeaturesParam, mapSource, false, null);
		}

		public void Refresh()
		{
			FishnetCellShape cellShape = _cellShapeParameter.GetValue();

			var polygon = new[] { FishnetGeometryType.POLYGON };
			var polyline = new[] { FishnetGeometryType.POLYLINE };

			// For hexagonal cells, polygon is the only allowed type and the value is forced to
			// polygon. For rectangular cells, polygon and polyline are both allowed and the
			// current value stays selected. Any other shape leaves the allowed values as they
			// were.
			switch (cellShape)
			{
				case FishnetCellShape.HEXAGONAL:
					GeometryTypeParam.SetAllowedValues(polygon, FishnetGeometryType.POLYGON);
					break;
				case FishnetCellShape.RECTANGULAR:
					GeometryTypeParam.SetAllowedValues(polygon.Concat(polyline).ToArray(), GeometryTypeParam.GetValue());
					break;
			}
		}

		protected override void Dispose(bool disposing)
		{
			// The children are disposed only on an explicit dispose of a page not yet marked
			// disposed, while the base dispose runs on every call.
			if (!IsDisposed && disposing)
			{
				if (_geometryTypeVM != null)
				{
					_geometryTypeVM.Dispose();
				}

				if (_angleVM != null)
				{
					_angleVM.Dispose();
				}

				if (_overlayFeaturesVM != null)
				{
					_overlayFeaturesVM.Dispose();
				}
			}

			base.Dispose(disposing);
		}

		#region Message

		public override string Error
		{
			get
			{
				var errorMessage = new System.Text.StringBuilder();
				string errorText;

				// The angle error is always checked, and an empty result adds nothing to the
				// message.
				errorText = _angleVM.GetError();
				if (!string.IsNullOrEmpty(errorText))
				{
					errorMessage.Append(errorText);
				}

				// The overlay selector's error counts only once a layer has been set. An empty
				// overlay parameter adds no error.
				if (!OverlayFeaturesParam.IsEmpty)
				{
					errorText = _overlayFeaturesVM.GetError();
					if (!string.IsNullOrEmpty(errorText))
					{
						errorMessage.Append(errorText);
					}
				}

				return errorMessage.ToString();
			}
		}

		public override string Warning
		{
			// The warning comes from the overlay selector alone, whether or not a layer is set.
			get { return _overlayFeaturesVM.GetWarning(); }
		}

		#endregion

		#region Properties

		public EnumValueControlViewModel<FishnetGeometryType> GeometryTypeVM
		{
			get { return _geometryTypeVM; }
		}

		public DistanceControlViewModel AngleVM
		{
			get { return _angleVM; }
		}

		public DataSourceSelectorViewModel OverlayFeaturesVM
		{
			get { return _overlayFeaturesVM; }
		}

		public string GeometryTypeTitle
		{
			get { return GeometryTypeParam.Title; }
		}

		public string OverlayFeaturesTitle
		{
			get { return OverlayFeaturesParam.Title; }
		}

		#endregion

		#region Private fields

		private EnumValueControlViewModel<FishnetGeometryType> _geometryTypeVM;
		private DistanceControlViewModel _angleVM;
		private DataSourceSelectorViewModel _overlayFeaturesVM;
		/// <summary>
		/// This is not readonly and has no view model; only Refresh reads it.
		/// </summary>
		private EnumValueParameter<FishnetCellShape> _cellShapeParameter;
		private readonly EnumValueParameter<FishnetGeometryType> _geometryTypeParameter;
		private readonly DoubleValueParameter _angleParameter;
		private readonly FeatureLayerParameter _overlayFeaturesParameter;

		private EnumValueParameter<FishnetGeometryType> GeometryTypeParam
		{
			get { return _geometryTypeParameter; }
		}

		private DoubleValueParameter AngleParam
		{
			get { return _angleParameter; }
		}

		private FeatureLayerParameter OverlayFeaturesParam
		{
			get { return _overlayFeaturesParameter; }
		}

		#endregion
	}
}
