using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Threading.Tasks;

using ArcGIS.Core.Events;
using ArcGIS.Desktop.Core;
using ArcGIS.Desktop.Mapping;
using ArcGIS.Desktop.Mapping.Events;

using SoldeVik.TelroDor.Core;
using SoldeVik.TelroDor.Core.Customization_old;
using SoldeVik.TelroDor.Internal;
using ILabelClass = SoldeVik.TelroDor.Objects.ILabelClass;

namespace SoldeVik.TelroDor.Tools.ScaleManager
{
	/// <summary>
	/// Main object of the Map Scale Manager add-in.
	/// Enables setting, querying, snapping and displaying layer and label class scales.
	/// </summary>
	[Customizable(CustomizableAttribute.CustomizationGroup.Components, IsHidden = true)]
	internal sealed class MapScaleManagerTool : CategorizedComponent
	{
		private EventHandler _stateChangedHandler;

		/// <summary>
		/// Occurs when overall state of the tool is changed.
		/// </summary>
		public event EventHandler StateChanged
		{
			add
			{
				if (_stateChangedHandler == null)
					ActiveMapViewChangedEvent.Subscribe(ActiveMapViewChangedHandler, false);
				_stateChangedHandler = (EventHandler)Delegate.Combine(_stateChangedHandler, value);
			}
			remove
			{
				_stateChangedHandler = (EventHandler)Delegate.Remove(_stateChangedHandler, value);
				if (_stateChangedHandler == null)
					ActiveMapViewChangedEvent.Unsubscribe(ActiveMapViewChangedHandler);
			}
		}

		private void ActiveMapViewChangedHandler(ActiveMapViewChangedEventArgs args)
		{
			RaiseStateChangedEvent();
		}

		private void RaiseStateChangedEvent()
		{
			var handler = _stateChangedHandler;
			if (handler == null)
				return;
			handler(this, EventArgs.Empty);
		}

		/// <summary>
		/// Tolerance used in scale comparison.
		/// </summary>
		public const double ScaleEpsilon = 1e-5;

		/// <summary>
		/// Default value of the map's maximum scale.
		/// </summary>
		private const double DefaultMapMaximumScale = 100.0;

		/// <summary>
		/// Percent value used to adjust scales for moveing to scale snapping values.
		/// </summary>
		private const double ScaleBoundExtraPercent = 5.0;

		/// <summary>
		/// Gets a value that determines if the settings used for snapping scale values to
		/// some specific values: layer's and label classe's scale bounds, scale defaults, etc.
		/// </summary>
		[CustomizableProperty(null)]
		public SnappingProperties Snapping { get; set; }

		/// <summary>
		/// Gets a value that indicates how to default layer and label class scales, when adding,
		/// removing, setting both bounds to a specific scale value, etc.
		/// </summary>
		[CustomizableProperty(typeof(ScaleRangeBoundDefaultKind), (int)ScaleRangeBoundDefaultKind.ClosedMaximumClosedMinimum)]
		public ScaleRangeBoundDefaultKind ScaleRangeBoundDefaultKind { get; set; }

		/// <summary>
		/// Gets a value that indicates how to get layer and label class minimum and maximum scales.
		/// </summary>

		[CustomizableProperty(typeof(ScaleType), (int)ScaleType.Logarithmic)]
		public ScaleType ScaleType { get; set; }
		/// <summary>
		/// Gets or sets a value that indicates how to set minimum and maximum scales of a layer / label class.
		/// </summary>
		[CustomizableProperty(typeof(ScaleDirectionType), (int)ScaleDirectionType.MinimumToMaximum)]
		public ScaleDirectionType ScaleDirection { get; set; }
		/// <summary>
		/// Gets a value that determines if a separator that shows the map's current scale should be displayed.
		/// </summary>
		[CustomizableProperty(true)]
		public bool ShowCurrentScale { get; set; }
		/// <summary>
		/// Gets a value that determines if overridden child ranges are keeping the same scale interval when the parent range scale changes.
		/// </summary>
		[CustomizableProperty(true)]
		public bool MoveChildRangesWithParent { get; set; }
		/// <summary>
		/// Gets a value that determines if the group of the selected layer/label class is highlighted.
		/// </summary>
		[CustomizableProperty(true)]
		public bool HighlightCurrentGroup { get; set; }
		/// <summary>
		/// Gets a value that determines if a separator between groups is displayed.
		/// </summary>
		[CustomizableProperty(true)]
		public bool ShowGroupBorder { get; set; }
		/// <summary>
		/// Gets a value that determines if a custom scale's visualization is displayed.
		/// </summary>
		[CustomizableProperty(true)]
		public bool ShowMapScales { get; set; }
		/// <summary>
		/// Gets a value that determines if labels on custom scales are displayed in user interface.
		/// </summary>
		[CustomizableProperty(true)]
		public bool ShowMapScalesLabels { get; set; }

		public sealed class SnappingProperties
		{
			/// <summary>
			/// Gets or sets a value that determines if values snap to the view's current scale.
			/// </summary>
			[CustomizableProperty(true)]
			public bool SnapToCurrentScale { get; set; }
			/// <summary>
			/// Gets or sets a value that determines if values snap to the view's scales.
			/// </summary>
			[CustomizableProperty(true)]
			public bool SnapToMapScales { get; set; }
			/// <summary>
			/// Gets or sets a value that determines if values snap to overridden layer and label classe's scales.
			/// </summary>
			[CustomizableProperty(true)]
			public bool SnapToLayerOrLabelClassScales { get; set; }
			/// <summary>
			/// The tolerance used for snaping (in percent).
			/// </summary>
			[CustomizableProperty(5.0)]
			public double SnappingTolerance { get; set; }
		}

		/// <summary>
		/// Determines if MapScaleManagerTool's functionalities can be used, in other words if there is an active map view.
		/// </summary>
		/// <returns>True if MSM can be used.</returns>
		public static bool IsAvailable()
		{
			var activeMapView = MapView.Active;
			return activeMapView == null ? false : true;
		}

		/// <summary>
		/// Determines if the scale is specified
		/// </summary>
		/// <param name="scale">The scale value.</param>
		/// <returns>True if the scale is specified, otherwise false.</returns>
		public static bool IsScaleSpecified(double scale)
		{
			return !double.IsNaN(scale) && scale > 0;
		}

		/// <summary>
		/// Determines if two scales are equal using a scale epsilon.
		/// </summary>
		/// <param name="scale">The value to compare against the reference.</param>
		/// <param name="reference">The reference value to compare.</param>
		/// <returns>True if scales are equal, otherwise false.</returns>
		public static bool IsScaleEqual(double scale, double reference)
		{
			return Math.Abs(scale - reference) < ScaleEpsilon;
		}

		/// <summary>
		/// Determines if two scales are equal or scale value is greater using a scale epsilon.
		/// </summary>
		/// <param name="scale">The first scale to compare.</param>
		/// <param name="reference">The reference value to compare.</param>
		/// <returns>True if scales are equal or first scale value is greater, otherwise false.</returns>
		public static bool IsScaleEqualOrGreater(double scale, double reference)
		{
			return IsScaleEqual(scale, reference) || scale > reference;
		}

		/// <summary>
		/// Determines if two scales are equal or scale value is less, using a scale epsilon.
		/// </summary>
		/// <param name="scale">The first scale to compare.</param>
		/// <param name="reference">The reference value to compare.</param>
		/// <returns>True if scales are equal or first scale is less, otherwise false.</returns>
		public static bool IsScaleEqualOrLess(double scale, double reference)
		{
			return IsScaleEqual(scale, reference) || scale < reference;
		}

		/// <summary>
		/// Determines if the given scale is between the specified minimum and maximum scale.
		/// </summary>
		/// <param name="scale">Scale value.</param>
		/// <param name="minimumScale">Minimum scale.</param>
		/// <param name="maximumScale">Maximum scale.</param>
		/// <returns>True if given scale is in scale range (between or equal to minimum and maximum scales), otherwise false.</returns>
		public static bool IsScaleInRange(double scale, double minimumScale, double maximumScale)
		{
			return IsScaleEqualOrLess(scale, maximumScale) && IsScaleEqualOrGreater(scale, minimumScale);
		}

		/// <summary>
		/// Gets custom map scales available on map view.
		/// </summary>
		/// <param name="map">Map.</param>
		/// <returns>Collection of custom scales.</returns>
		public static IEnumerable<double> GetMapScales(IMap map)
		{
			if (map is null)
				throw new ArgumentNullException(nameof(map));
			var scales = EnvelopeExtractor.Unwrap<Map>(map)?.GetDefinition()?.Scales ?? Array.Empty<ArcGIS.Core.CIM.CIMScale>();
			return from s in scales select s.Value;

		}

		/// <summary>
		/// Converts a scale value to the equivalent value formatted as a string. Formatting is based on the input value; The
		/// particular format depends on the user's locale.
		/// </summary>
		/// <param name="value">Scale value to be converted.</param>
		/// <returns>Formatted as a string scale value.</returns>
		public static string ScaleToString(double value)
		{
			try
			{
				return FormatUtils.ScaleToString(value, true, CultureInfo.CurrentUICulture);
			}
			catch (Exception)
			{
				return CultureInfo.CurrentUICulture.ToString();
			}
		}
		/// <summary>
		/// Converts a valid string scale representation to its double value equivalent.
		/// </summary>
		/// <param name="value">A string containing a scale value to convert.</param>
		/// <returns>A double value equivalent to the scale contained in string.</returns>
		public static double StringToScale(string value)
		{
			try
			{
				return FormatUtils.StringToScale(value);
			}
			catch (Exception)
			{
				return 0.0;
			}
		}
		/// <summary>
		/// Gets collection of label classes of the given layer.
		/// </summary>
		/// <param name="tocItem">Layer to get label classes from.</param>
		/// <returns>Collection of label classes.</returns>
		public static IReadOnlyCollection<ILabelClass> GetLabelClasses(IMapNode tocItem)
		{
			if (tocItem is null)
				throw new ArgumentNullException(nameof(tocItem));
			if (!(tocItem as IFeatureDataLayer is IFeatureDataLayer featureLayer && featureLayer.GetFieldList() != null))
				return Array.Empty<ILabelClass>();
			return featureLayer.GetFieldList();
		}

		/// <summary>
		/// Gets minimum scale of the scale range of the given map.
		/// </summary>
		/// <param name="map">The map view.</param>
		/// <param name="minimumScales">Custom minimum scales.</param>
		/// <param name="currentScale">Current map scale.</param>
		/// <returns>Minimum scale.</returns>
		public static async Task<double> GetMinimumScale(IMap map, IEnumerable<double> minimumScales = null, double? currentScale = null)
		{
			if (map is null)
				throw new ArgumentNullException(nameof(map));

			if (!currentScale.HasValue)
				currentScale = MapView.Active.Camera.Scale;

			var viewExtent = MapView.Active.Extent;
			var fullExtent = await map.FullExtent.GetValueAsync();
			var widthRatio = (fullExtent.XMax - fullExtent.XMin) / viewExtent.Width;
			var heightRatio = (fullExtent.YMax - fullExtent.YMin) / viewExtent.Height;
			var fullExtentScale = currentScale.Value * Math.Max(widthRatio, heightRatio);

			if (minimumScales is null || !minimumScales.Any())
			{
				var layers = await map.Layers.ToList();
				var layerScales = from l in layers select l.MinScale;
				var labelClasses = new List<ILabelClass>();
				foreach (var layer in layers)
					labelClasses.AddRange(GetLabelClasses(layer));
				var labelScales = from l in labelClasses select ((IOffsetPosition)l).MinScale;

				minimumScales = layerScales.Concat(labelScales);
			}
			var minimumScale = (from x in minimumScales where IsScaleSpecified(x) select x).DefaultIfEmpty().Max();

			// Add distance to minimum scale to show at least current scale.
			return CorrectMinimumScale(Max(fullExtentScale, minimumScale, currentScale.Value));
		}

		public static double CorrectMinimumScale(double minimumScale)
		{
			return minimumScale + GetScaleBoundExtraValue(minimumScale);
		}

		/// <summary>
		/// Gets maximum scale of the scale range of the given map view.
		/// </summary>
		/// <param name="map">The map view.</param>
		/// <param name="maximumScales">Custom maximum scales.</param>
		/// <param name="currentScale">Current map scale.</param>
		/// <returns>Maximum scale.</returns>
		public static async Task<double> GetMaximumScale(IMap map, IEnumerable<double> maximumScales = null, double? currentScale = null)
		{
			if(map is null)
				throw new ArgumentNullException(nameof(map));

			var maximumScale = DefaultMapMaximumScale;

			if (maximumScales is null || !maximumScales.Any())
			{
				var layers = from l in await map.Layers.ToList() where l != null select l;
				var layerScales = from l in layers select l.MaxScale;
				var labelClasses = new List<ILabelClass>();
				foreach (var layer in layers)
					labelClasses.AddRange(GetLabelClasses(layer));
				var labelScales = from l in labelClasses select ((IOffsetPosition)l).MaxScale;

				maximumScales = layerScales.Concat(labelScales);
			}
			var specifiedMaximumScale = (from x in maximumScales where IsScaleSpecified(x) select x).DefaultIfEmpty(double.MaxValue).Min();
			if (!currentScale.HasValue)
				currentScale = MapView.Active.Camera.Scale;

			// Subtract distance from maximum scale to show at least current scale.
			return CorrectMaximumScale(Min(maximumScale, specifiedMaximumScale, currentScale.Value));
		}

		public static double CorrectMaximumScale(double maximumScale)
		{
			return Math.Max(1, maximumScale - GetScaleBoundExtraValue(maximumScale));
		}

		/// <summary>
		/// Gets the current scale of the given map view.
		/// </summary>
		/// <param name="mapView">The map view.</param>
		/// <returns>Current scale value.</returns>
		public static double GetCurrentScale(IMapContext mapView)
		{
			if (mapView is null)
				throw new ArgumentNullException(nameof(mapView));
			try
			{
				var scale = mapView.MapScale;
				return double.IsNaN(scale) ? scale : FormatUtils.ScaleToCurrent(scale);
			}
			catch
			{
				return double.NaN;
			}
		}

		private static double GetScaleBoundExtraValue(double scale) => scale * ScaleBoundExtraPercent / DefaultMapMaximumScale;

		/// <summary>
		/// Sets minimum scale to the given layer (or label class).
		/// </summary>
		/// <param name="tocItem">Layer.</param>
		/// <param name="scale">Minimum scale value.</param>
		public static void SetMinimumScale(IMapNode tocItem, double scale)
		{
			SetMinimumScale(tocItem as IOffsetPosition, scale);
		}
		/// <summary>
		/// Sets maximum scale to the given layer (or label class).
		/// </summary>
		/// <param name="tocItem">Layer.</param>
		/// <param name="scale">Maximum scale value.</param>
		public static void SetMaximumScale(IMapNode tocItem, double scale)
		{
			SetMaximumScale(tocItem as IOffsetPosition, scale);
		}
		/// <summary>
		/// Sets minimum scale to the given label class.
		/// </summary>
		/// <param name="labelClass">Label class.</param>
		/// <param name="scale">Minimum scale value.</param>
		public static void SetMinimumScale(ILabelClass labelClass, double scale)
		{
			SetMinimumScale((IOffsetPosition)labelClass, scale);
		}
		/// <summary>
		/// Sets maximum scale to the given label class.
		/// </summary>
		/// <param name="labelClass">Label class.</param>
		/// <param name="scale">Maximum scale value.</param>
		public static void SetMaximumScale(ILabelClass labelClass, double scale)
		{
			SetMaximumScale((IOffsetPosition)labelClass, scale);
		}
		/// <summary>
		/// Sets minimum scale to the given layer (or label class) scale bounds.
		/// </summary>
		/// <param name="scaleBounds">Layer ir label class scale bounds.</param>
		/// <param name="scale">Minimum scale value.</param>
		private static void SetMinimumScale(IOffsetPosition scaleBounds, double scale)
		{
			if(scaleBounds is null)
				throw new ArgumentNullException(nameof(scaleBounds));
			scaleBounds.MoveX(scale);
		}

		/// <summary>
		/// Sets maximum scale to the given layer (or label class) scale bounds.
		/// </summary>
		/// <param name="scaleBounds">Layer ir label class scale bounds.</param>
		/// <param name="scale">Maximum scale value.</param>
		private static void SetMaximumScale(IOffsetPosition scaleBounds, double scale)
		{
			if(scaleBounds is null)
				throw new ArgumentNullException(nameof(scaleBounds));
			scaleBounds.SetMaxScale(scale);
		}

		public static void SetDocumentDirty()
		{
		}

		public static void RefreshDocument()
		{
		}

		public static void RefreshTocItem(IMapNode tocItem)
		{
		}

		/// <summary>
		/// Determines if the given toc item is valid for MapScaleManager.
		/// </summary>
		/// <param name="tocItem"></param>
		/// <returns></returns>
		public static bool IsTocItemAppropriate(IMapNode tocItem)
		{
			return tocItem is ISpatialLayer;
		}

		private static double Max(params double[] value)
		{
			return value.Max();
		}

		private static double Min(params double[] value)
		{
			return value.Min();
		}
	}
}
