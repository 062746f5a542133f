/*
 * Sets up and runs a tool that generates random sample points either inside a user-drawn envelope
 * or within reference features, while avoiding optional excluding features. ConstructParameters
 * builds the parameter set, and each dependent parameter registers as hosts the parameters its
 * update handler reads, so the handlers can keep enabled states, allowed choices and numeric
 * bounds consistent. ValidateParameterInternal checks individual values. SaveParametersState and
 * LoadParametersState copy selected choices to and from the customizable properties, calling the
 * base method first. Execute reads every parameter, records usage statistics, fills a
 * RandomSamplingSettings object and hands it to RandomSamplingJob.
 */
using ArcGIS.Core.Geometry;
using ArcGIS.Desktop.Framework.Threading.Tasks;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using SoldeVik.TelroDor.Core;
using SoldeVik.TelroDor.Core.Customization_old;
using SoldeVik.TelroDor.Internal;
using SoldeVik.TelroDor.Objects.Geometry;
using SoldeVik.TelroDor.Parameters;
using SoldeVik.TelroDor.Properties;
using SoldeVik.TelroDor.Tools.Parameters;
using SoldeVik.TelroDor.Tools.Statistics;
using GeometryType = SoldeVik.TelroDor.Objects.Geometry.GeometryType;

namespace SoldeVik.TelroDor.Tools.RandomSamplingPoints
{
	
	/// <summary>
	/// Placed in the Components customization group but hidden; the CustomizableProperty members
	/// below hold the values that SaveParametersState and LoadParametersState move between the
	/// parameters and the customization store.
	/// </summary>
	[Customizable(CustomizableAttribute.CustomizationGroup.Components, IsHidden = true)]
	public sealed class RandomSamplingPointsTool : ToolBase
	{

		/// <summary>
		/// Keys that ConstructParameters passes to each parameter constructor together with the
		/// tool Name.
		/// </summary>
		public static class ParameterNames
		{
			public const string OutputFeatureClass = "out_feature_class";
			public const string InputType = "random_input_type";
			public const string Extent = "extent";
			public const string ReferenceFeatures = "reference_features";
			public const string RandomizationType = "randomization_type";
			public const string RandomizationLevel = "randomization_level";
			public const string PointsNumberType = "in_points_number_type";
			public const string PointsNumberSource = "in_points_number_source";
			public const string PointsNumber = "in_point_number";
			public const string PointsNumberField = "in_point_field";
			public const string MinimumDistanceSource = "min_distance_source";
			public const string MinimumDistance = "min_distance";
			public const string MinimumDistanceField = "min_distance_field";
			public const string MinimumDistanceFieldUnits = "min_distance_units";
			public const string ExcludingFeatures = "excluding_features";
		}

		// Minimum Distance Source -> Distance
		// Point Number Source -> Point Number
		// Point Number Type -> Point Number


		private static readonly Dictionary<GeometryType, RandomPointsNumberType[]> PointsNumberTypes;
		/// <summary>
		/// Translates the chosen number type into the units enum that Execute writes to
		/// RandomSamplingSettings.NumberUnits; the indexer throws KeyNotFoundException for any
		/// number type that has no entry here.
		/// </summary>
		private static readonly Dictionary<RandomPointsNumberType, PointNumberUnits> PointUnits;
		/// <summary>
		/// Cached once because UpdateMinDistanceSourceParameter offers all of these sources only
		/// when the input type is FEATURES, and only CONSTANT otherwise.
		/// </summary>
		private static readonly ToleranceSource[] AllToleranceSources;
		/// <summary>
		/// Inclusive (min, max) per number type, used both as the DoubleValueParameter bounds and
		/// in validation; for example PERCENTAGE accepts 0.01 through 100, so 0 or 150 is rejected,
		/// while TOTAL and MAX_PER_FEATURE need at least 1.
		/// </summary>
		private static readonly Dictionary<RandomPointsNumberType, Tuple<double, double>> PointNumberLimits;

		private const int DefaultPointNumber = 100;
		private const int DefaultRandomizationLevel = 50;
		/// <summary>
		/// Inclusive bounds for the integer randomization level checked in
		/// ValidateParameterInternal, matching the Min and Max on the RandomizationLevel
		/// customizable property.
		/// </summary>
		private const int MinRandomizationLevel = 0;
		private const int MaxRandomizationLevel = 100;

		static RandomSamplingPointsTool()
		{
			// Point reference features allow TOTAL or PERCENTAGE, while lines and polygons allow
			// TOTAL or MAX_PER_FEATURE; GetAllowedPointsNumberTypes falls back to TOTAL alone for
			// any geometry type missing from this map.
			PointsNumberTypes = new Dictionary<GeometryType, RandomPointsNumberType[]>
			{
				{ GeometryType.Point, new[] { RandomPointsNumberType.TOTAL, RandomPointsNumberType.PERCENTAGE } },
				{ GeometryType.Polyline, new[] { RandomPointsNumberType.TOTAL, RandomPointsNumberType.MAX_PER_FEATURE } },
				{ GeometryType.Polygon, new[] { RandomPointsNumberType.TOTAL, RandomPointsNumberType.MAX_PER_FEATURE } }
			};

			PointUnits = new Dictionary<RandomPointsNumberType, PointNumberUnits>
			{
				{ RandomPointsNumberType.TOTAL, PointNumberUnits.Total },
				{ RandomPointsNumberType.PERCENTAGE, PointNumberUnits.Percentage },
				{ RandomPointsNumberType.MAX_PER_FEATURE, PointNumberUnits.MaxPerFeature }
			};

			AllToleranceSources = EnumHelper.GetValues<ToleranceSource>().ToArray();

			// Tuple values are deconstructed into (min, max) wherever they are read.
			PointNumberLimits = new Dictionary<RandomPointsNumberType, Tuple<double, double>>
			{
				{ RandomPointsNumberType.TOTAL, Tuple.Create(1d, double.MaxValue) },
				{ RandomPointsNumberType.PERCENTAGE, Tuple.Create(0.01, 100d) },
				{ RandomPointsNumberType.MAX_PER_FEATURE, Tuple.Create(1d, double.MaxValue) }
			};
		}

		/// <summary>
		/// Builds fifteen parameters and returns them in display order; host and handler wiring is
		/// done here, so a new dependency between parameters must be added both as a host and in
		/// the handler that reads it.
		/// </summary>
		public override IParameterCollection ConstructParameters()
		{
			// Shared by the reference and excluding lists so both accept only feature classes.
			var featureClassOptions = new DatasetOptions { DatasetType = XtDatasetType.FeatureClass };

			var outputParameter = new OutputFeatureClassParameter(Name, ParameterNames.OutputFeatureClass, ParameterType.Required);
			// The output is always created as a point feature class, whatever the geometry of the
			// reference features.
			outputParameter.SetGeometryType(GeometryType.Point);

			var inputTypeParameter = new EnumValueParameter<RandomInputType>(Name, ParameterNames.InputType, ParameterType.Required, ParameterDirection.Input, null);

			var extentParameter = new EnvelopeParameter(Name, ParameterNames.Extent, ParameterType.Optional, ParameterDirection.Input);
			extentParameter.AddHostParameter(inputTypeParameter);
			extentParameter.AddUpdateHandler(UpdateExtentParameter);

			// Execute reads only the first entry of this list, whereas the excluding list below is
			// read entry by entry.
			var referenceParameter = new SourceItemList(Name, ParameterNames.ReferenceFeatures, featureClassOptions, ParameterType.Optional, false);
			referenceParameter.AddHostParameter(inputTypeParameter);
			referenceParameter.AddUpdateHandler(UpdateReferenceFeaturesParameter);

			var randomizationTypeParameter = new EnumValueParameter<RandomizationType>(Name, ParameterNames.RandomizationType, ParameterType.Required, ParameterDirection.Input, null);

			var randomizationLevelParameter = new IntValueParameter(Name, ParameterNames.RandomizationLevel, ParameterType.Optional);
			// Three hosts because the handler reads the randomization type, the input type and the
			// geometry of the first reference entry.
			randomizationLevelParameter.AddHostParameter(randomizationTypeParameter);
			randomizationLevelParameter.AddHostParameter(inputTypeParameter);
			randomizationLevelParameter.AddHostParameter(referenceParameter);
			randomizationLevelParameter.AddUpdateHandler(UpdateRandomizationLevelParameter);

			var pointsNumberTypeParameter = new EnumValueParameter<RandomPointsNumberType>(Name, ParameterNames.PointsNumberType, ParameterType.Required, ParameterDirection.Input, null);
			// Hosts on input type and reference features let the allowed number types follow the
			// reference geometry.
			pointsNumberTypeParameter.AddHostParameter(inputTypeParameter);
			pointsNumberTypeParameter.AddHostParameter(referenceParameter);
			pointsNumberTypeParameter.AddUpdateHandler(UpdatePointsNumberTypeParameter);

			var pointsNumberSourceParameter = new EnumValueParameter<RandomPointsNumberSource>(Name, ParameterNames.PointsNumberSource, ParameterType.Required, ParameterDirection.Input, null);

			var pointsNumberParameter = new DoubleValueParameter(Name, ParameterNames.PointsNumber, ParameterType.Optional);
			// Both hosts feed UpdatePointsNumberParameter, which needs the type for the bounds and
			// both values for the enabled state.
			pointsNumberParameter.AddHostParameter(pointsNumberTypeParameter);
			pointsNumberParameter.AddHostParameter(pointsNumberSourceParameter);
			pointsNumberParameter.AddUpdateHandler(UpdatePointsNumberParameter);

			var pointsNumberFieldParameter = new FieldSelector(Name, ParameterNames.PointsNumberField, ParameterType.Optional, ParameterDirection.Input);
			pointsNumberFieldParameter.AddHostParameter(referenceParameter);
			pointsNumberFieldParameter.AddHostParameter(pointsNumberSourceParameter);
			pointsNumberFieldParameter.AddUpdateHandler(UpdatePointsNumberFieldParameter);

			var minDistanceSourceParameter = new EnumValueParameter<ToleranceSource>(Name, ParameterNames.MinimumDistanceSource, ParameterType.Required, ParameterDirection.Input, null);
			// The extent and reference hosts are needed because the handler takes the spatial
			// reference from one of them to choose the distance units.
			minDistanceSourceParameter.AddHostParameter(inputTypeParameter);
			minDistanceSourceParameter.AddHostParameter(extentParameter);
			minDistanceSourceParameter.AddHostParameter(referenceParameter);
			minDistanceSourceParameter.AddUpdateHandler(UpdateMinDistanceSourceParameter);

			var minDistanceParameter = new LinearUnitParameter(Name, ParameterNames.MinimumDistance, ParameterType.Optional);
			minDistanceParameter.AddHostParameter(minDistanceSourceParameter);
			minDistanceParameter.AddUpdateHandler(UpdateMinDistanceParameter);

			// Has no update handler of its own; UpdateMinDistanceSourceParameter and
			// UpdateMinDistanceFieldUnitsParameter set its Enabled state.
			var minDistanceFieldParameter = new FieldSelector(Name, ParameterNames.MinimumDistanceField, ParameterType.Optional, ParameterDirection.Input);
			minDistanceFieldParameter.AddHostParameter(referenceParameter);
			minDistanceFieldParameter.AddHostParameter(minDistanceSourceParameter);

			var minDistanceUnitsParameter = new EnumValueParameter<Units>(Name, ParameterNames.MinimumDistanceFieldUnits, ParameterType.Optional, ParameterDirection.Input, null);
			minDistanceUnitsParameter.AddHostParameter(minDistanceFieldParameter);
			minDistanceUnitsParameter.AddHostParameter(minDistanceSourceParameter);
			minDistanceUnitsParameter.AddUpdateHandler(UpdateMinDistanceFieldUnitsParameter);

			// No hosts or handler: the excluding list stays enabled regardless of other choices.
			var excludingParameter = new SourceItemList(Name, ParameterNames.ExcludingFeatures, featureClassOptions, ParameterType.Optional, true);

			return new NamedItemCollection
			{
				outputParameter, inputTypeParameter, extentParameter, referenceParameter, randomizationTypeParameter, randomizationLevelParameter,
				pointsNumberTypeParameter, pointsNumberSourceParameter, pointsNumberParameter, pointsNumberFieldParameter,
				minDistanceSourceParameter, minDistanceParameter, minDistanceFieldParameter, minDistanceUnitsParameter, excludingParameter,
			};
		}

		/// <summary>
		/// Clears IsRequired on a SourceItemList parameter, looked up by a decoded name, before the
		/// base initialization runs.
		/// </summary>
		protected override Task OnInitialize()
		{
			((SourceItemList)Parameters[StringResourceDecoder.Decrypt("", 57943)]).IsRequired = false;
			return base.OnInitialize();
		}

		/// <summary>
		/// Stored choices: SaveParametersState writes them from the current parameters and
		/// LoadParametersState writes them back in.
		/// </summary>
		[CustomizableProperty(typeof(RandomInputType), 1)]
		public RandomInputType ExtentType { get; set; }

		[CustomizableProperty(typeof(RandomPointsNumberType), 0)]
		public RandomPointsNumberType PointsNumberType { get; set; }
		
		[CustomizableProperty(typeof(RandomizationType), 0)]
		public RandomizationType RandomizationTypeChoice { get; set; }

		/// <summary>
		/// Range 0 to 100 matches MinRandomizationLevel and MaxRandomizationLevel.
		/// </summary>
		[CustomizableProperty(50, Min = 0, Max = 100)]
		public int RandomizationLevel { get; set; }

		[CustomizableProperty(typeof(RandomPointsNumberSource), 0)]
		public RandomPointsNumberSource PointsNumberSource { get; set; }
		
		[CustomizableProperty(100)]
		public double PointsNumber { get; set; }

		[CustomizableProperty(typeof(ToleranceSource), 0)]
		public ToleranceSource MinDistanceSource { get; set; }

		/// <summary>
		/// May be null until the first save; SaveParametersState creates it on demand and
		/// LoadParametersState skips restoring the distance when it is null.
		/// </summary>
		[CustomizableProperty(null)]
		public BufferConfig MinDistance { get; set; }

		/// <summary>
		/// Selects one branch by comparing param.Name with decoded names and adds at most one error
		/// to result in that branch; parameters matching no branch return result unchanged.
		/// Task.Yield makes the rest of the method run as a continuation instead of synchronously
		/// inside the caller.
		/// </summary>
		protected override async Task<IMessageLog> ValidateParameterInternal(IMessageLog result, IParameter param)
		{
			await Task.Yield();

			string name = param.Name;

			if (name == StringResourceDecoder.Decrypt("", 62240))
			{
				// The second compatibility check runs only when the first passes, so either
				// failure produces the same single OutputMatchesInputMessage error.
				bool invalid = !await LayerSourceHelpers.AreSourcesCompatibleAsync(Parameters[StringResourceDecoder.Decrypt("", 58532)], param);
				if (!invalid)
					invalid = !await LayerSourceHelpers.AreSourcesCompatibleAsync(Parameters[StringResourceDecoder.Decrypt("", 60630)], param);

				if (invalid)
					result.AddError(Properties.Resources.OutputMatchesInputMessage, ErrorSeverity.High);
			}
			else if (name == StringResourceDecoder.Decrypt("", 58789))
			{
				var extentParameter = (EnvelopeParameter)param;
				var extent = extentParameter.Extent;
				// A missing extent becomes a null envelope, which ValidateExtent reports as
				// invalid.
				Envelope envelope = extent == null ? null : EnvelopeExtractor.Unwrap<Envelope>(extent);

				string message = await ValidateExtent(envelope);
				result.AddError(message, ErrorSeverity.High);
			}
			else if (name == StringResourceDecoder.Decrypt("", 59425))
			{
				var inputType = (EnumValueParameter<RandomInputType>)param;
				var referenceFeatures = (SourceItemList)Parameters[StringResourceDecoder.Decrypt("", 58532)];
				// Only checked when the input type is FEATURES and the reference list has entries;
				// the extent of the reference features is then validated just like a drawn
				// envelope.
				if (inputType.Value == RandomInputType.FEATURES && !referenceFeatures.IsEmpty2)
				{
					var extent = await referenceFeatures.GetExtentAsync();
					Envelope envelope = extent == null ? null : EnvelopeExtractor.Unwrap<Envelope>(extent);

					string message = await ValidateExtent(envelope);
					result.AddError(message, ErrorSeverity.High);
				}
			}
			else if (name == StringResourceDecoder.Decrypt("", 60673))
			{
				var pointsNumberSource = (EnumValueParameter<RandomPointsNumberSource>)Parameters[StringResourceDecoder.Decrypt("", 58468)];
				// A number is only range-checked when it comes from a constant; with a field
				// source the typed value is ignored here.
				if (pointsNumberSource.Value == RandomPointsNumberSource.CONSTANT)
				{
					var pointsNumberParameter = (DoubleValueParameter)param;
					double? pointsNumber = pointsNumberParameter.Value;
					if (!pointsNumberParameter.IsEmpty2 && pointsNumber.HasValue)
					{
						var pointsNumberType = (EnumValueParameter<RandomPointsNumberType>)Parameters[StringResourceDecoder.Decrypt("", 60250)];
						(double min, double max) = PointNumberLimits[pointsNumberType.Value];

						// Range is checked before type support, so only one error is added; for
						// example PERCENTAGE with 150 fails the range, while MAX_PER_FEATURE with
						// 5 on point reference features passes the range but is not among the
						// allowed TOTAL and PERCENTAGE.
						if (pointsNumber < min || pointsNumber > max)
						{
							result.AddError(Properties.Resources.PointsNumberOutOfRangeMessage, ErrorSeverity.High);
						}
						else if (!GetAllowedPointsNumberTypes((SourceItemList)Parameters[StringResourceDecoder.Decrypt("", 58532)]).Contains(pointsNumberType.Value))
						{
							result.AddError(Properties.Resources.PointsNumberTypeNotSupportedMessage, ErrorSeverity.High);
						}
					}
				}
			}
			else if (name == StringResourceDecoder.Decrypt("", 62019))
			{
				var minDistanceSource = (EnumValueParameter<ToleranceSource>)Parameters[StringResourceDecoder.Decrypt("", 62036)];
				if (minDistanceSource.Value == ToleranceSource.CONSTANT)
				{
					double? minDistance = ((LinearUnitParameter)param).Value;
					// GetValueOrDefault treats an empty distance as 0, so empty and zero both pass
					// and only a negative value such as -1 adds an error.
					if (minDistance.GetValueOrDefault() < 0d)
						result.AddError(Properties.Resources.NegativeMinDistanceMessage, ErrorSeverity.High);
				}
			}
			else if (name == StringResourceDecoder.Decrypt("", 59759))
			{
				// The int? converts implicitly to double?; an empty level passes, and bounds are
				// inclusive, so 0 and 100 pass while 101 fails.
				double? level = ((IntValueParameter)param).Value;
				if (level.HasValue && (level < MinRandomizationLevel || level > MaxRandomizationLevel))
					result.AddError(Properties.Resources.RandomizationLevelOutOfRangeMessage, ErrorSeverity.High);
			}

			return result;
		}

		/// <summary>
		/// Reads every parameter again by decoded name, works out the sampling envelope, records
		/// statistics, packs all values into RandomSamplingSettings and awaits the job; nothing is
		/// generated until RunAsync.
		/// </summary>
		public override async Task Execute(IParameterCollection parameters, ICancelTracker trackCancel = null, OptionSet options = null, IToolMessages messages = null)
		{
			var outputFeatureClassParameter = (OutputFeatureClassParameter)parameters[StringResourceDecoder.Decrypt("", 58298)];
			string outputPath = outputFeatureClassParameter.Location;

			RandomInputType inputType = ((EnumValueParameter<RandomInputType>)parameters[StringResourceDecoder.Decrypt("", 60970)]).Value;

			var referenceFeaturesParameter = (SourceItemList)parameters[StringResourceDecoder.Decrypt("", 60107)];
			// Only the first entry is used, and it is converted even when the input type is
			// EXTENT, in which case it is left out of the settings below.
			FeatureSource referenceFeatures = referenceFeaturesParameter.FirstEntry.ToFeatureSource();
			// The selection is honored only when the list is set to use it and a selection exists;
			// the && skips awaiting HasSelection when UseSelection is false.
			bool referenceFeaturesUseSelection = referenceFeaturesParameter.UseSelection && await referenceFeaturesParameter.HasSelection.GetValueAsync();

			var extentParameter = (EnvelopeParameter)parameters[StringResourceDecoder.Decrypt("", 59805)];
			Envelope envelope;
			// For FEATURES the envelope is the extent of the reference features, restricted to the
			// selection when that applies; otherwise it is the drawn extent.
			if (inputType == RandomInputType.FEATURES)
				envelope = await referenceFeatures.GetExtentAsync(referenceFeaturesUseSelection, null);
			else
				envelope = EnvelopeExtractor.Unwrap<Envelope>(extentParameter.Extent);

			var excludingFeaturesParameter = (SourceItemList)parameters[StringResourceDecoder.Decrypt("", 61150)];
			// Entries that cannot be turned into a FeatureSource are dropped, so an empty array
			// means no exclusion.
			FeatureSource[] excludingFeatures = excludingFeaturesParameter.Entries
				.Select(x => x.ToFeatureSource())
				.Where(x => x != null)
				.ToArray();
			bool excludingFeaturesUseSelection = excludingFeaturesParameter.UseSelection && await excludingFeaturesParameter.HasSelection.GetValueAsync();

			// Datastore types and row counts are recorded inside a QueuedTask, and the selection
			// flags computed above decide which rows are counted.
			await QueuedTask.Run(() =>
			{
				ParameterStatistics.SetInputDatastoreType(referenceFeaturesParameter, Name);
				ParameterStatistics.SetInputRowsCount(referenceFeaturesParameter, Name, referenceFeaturesUseSelection);
				ParameterStatistics.SetInputDatastoreType(excludingFeaturesParameter, Name);
				ParameterStatistics.SetInputRowsCount(excludingFeaturesParameter, Name, excludingFeaturesUseSelection);
				ParameterStatistics.SetOutputDatastoreType(outputFeatureClassParameter, Name);
			});

			var randomizationTypeParameter = (EnumValueParameter<RandomizationType>)parameters[StringResourceDecoder.Decrypt("", 61962)];
			var randomizationLevelParameter = (IntValueParameter)parameters[StringResourceDecoder.Decrypt("", 61281)];
			var pointsNumberSourceParameter = (EnumValueParameter<RandomPointsNumberSource>)parameters[StringResourceDecoder.Decrypt("", 61286)];
			RandomPointsNumberSource pointsNumberSource = pointsNumberSourceParameter.Value;
			var pointsNumberTypeParameter = (EnumValueParameter<RandomPointsNumberType>)parameters[StringResourceDecoder.Decrypt("", 59414)];
			RandomPointsNumberType pointsNumberType = pointsNumberTypeParameter.Value;
			double? pointsNumber = ((DoubleValueParameter)parameters[StringResourceDecoder.Decrypt("", 63686)]).Value;
			string pointsNumberField = ((FieldSelector)parameters[StringResourceDecoder.Decrypt("", 57827)]).SelectedFieldName;
			var minDistanceSourceParameter = (EnumValueParameter<ToleranceSource>)parameters[StringResourceDecoder.Decrypt("", 59008)];
			ToleranceSource minDistanceSource = minDistanceSourceParameter.Value;
			var minDistanceParameter = (LinearUnitParameter)parameters[StringResourceDecoder.Decrypt("", 57930)];
			var minDistanceUnitsParameter = (EnumValueParameter<Units>)parameters[StringResourceDecoder.Decrypt("", 61370)];
			Units minDistanceFieldUnits = minDistanceUnitsParameter.Value;
			string minDistanceField = ((FieldSelector)parameters[StringResourceDecoder.Decrypt("", 59397)]).SelectedFieldName;

			ParameterStatistics.SetEnumValue(randomizationTypeParameter, Name, StatisticsPropertyType.SamplingType);
			ParameterStatistics.SetEnumValue(pointsNumberSourceParameter, Name, StatisticsPropertyType.PointsNumberSource);
			ParameterStatistics.SetEnumValue(pointsNumberTypeParameter, Name, StatisticsPropertyType.PointsNumberType);
			ParameterStatistics.SetEnumValue(minDistanceSourceParameter, Name, StatisticsPropertyType.MinDistanceSource);

			// Empty numeric parameters become 0 through GetValueOrDefault. FeatureClass is set
			// only for FEATURES input. PointsNumberField is passed only for MAX_PER_FEATURE
			// combined with a FIELD source, so TOTAL with a FIELD source sends a null field name.
			var settings = new RandomSamplingSettings
			{
				OutputPath = outputPath,
				OutputGeometryType = outputFeatureClassParameter.Geometry,
				OutputSpatialReference = outputFeatureClassParameter.SpatialReference,
				OutputHasZ = outputFeatureClassParameter.HasZ,
				Extent = envelope,
				FeatureClass = inputType == RandomInputType.FEATURES ? referenceFeatures : null,
				UseSelectedReferenceFeatures = referenceFeaturesUseSelection,
				Layers = excludingFeatures,
				UseSelectedExcludedFeatures = excludingFeaturesUseSelection,
				Randomization = randomizationTypeParameter.Value,
				RandomizationLevel = randomizationLevelParameter.Value.GetValueOrDefault(),
				NumberUnits = PointUnits[pointsNumberType],
				PointCount = pointsNumber.GetValueOrDefault(),
				PointsNumberField = pointsNumberType == RandomPointsNumberType.MAX_PER_FEATURE && pointsNumberSource == RandomPointsNumberSource.FIELD ? pointsNumberField : null
			};

			// CONSTANT takes the value and units from the linear unit parameter, FIELD takes the
			// field name and the separately chosen units; any other source value leaves the
			// distance settings as the initializer left them.
			switch (minDistanceSource)
			{
				case ToleranceSource.CONSTANT:
					settings.MinDistance = minDistanceParameter.Value.GetValueOrDefault();
					settings.DistanceUnits = minDistanceParameter.SelectedUnits;
					ParameterStatistics.SetUnits(minDistanceParameter, Name, StatisticsPropertyType.MinDistanceConstantUnits);
					break;
				case ToleranceSource.FIELD:
					settings.MinDistanceField = minDistanceField;
					settings.DistanceUnits = minDistanceFieldUnits;
					ParameterStatistics.SetEnumValue(minDistanceUnitsParameter, Name, StatisticsPropertyType.MinDistanceFromFieldUnits);
					break;
			}

			// trackCancel may be null, since it is an optional argument passed straight to the
			// job.
			var executor = new RandomSamplingJob(settings);
			await executor.RunAsync(trackCancel);
		}

		/// <summary>
		/// Runs the base save first, then copies only the choices that have customizable
		/// properties; the extent, feature lists, field selections and field units are not copied
		/// here.
		/// </summary>
		public override void SaveParametersState()
		{
			base.SaveParametersState();

			var inputType = (EnumValueParameter<RandomInputType>)Parameters[StringResourceDecoder.Decrypt("", 61294)];
			ExtentType = inputType.Value;

			var pointsNumberType = (EnumValueParameter<RandomPointsNumberType>)Parameters[StringResourceDecoder.Decrypt("", 60768)];
			PointsNumberType = pointsNumberType.Value;

			var randomizationType = (EnumValueParameter<RandomizationType>)Parameters[StringResourceDecoder.Decrypt("", 59744)];
			RandomizationTypeChoice = randomizationType.Value;

			var randomizationLevel = (IntValueParameter)Parameters[StringResourceDecoder.Decrypt("", 57617)];
			// An empty level is saved as 0, and an empty points number below is saved as 0 as
			// well.
			RandomizationLevel = (int)randomizationLevel.Value.GetValueOrDefault();

			var pointsNumberSource = (EnumValueParameter<RandomPointsNumberSource>)Parameters[StringResourceDecoder.Decrypt("", 62255)];
			PointsNumberSource = pointsNumberSource.Value;

			var pointsNumber = (DoubleValueParameter)Parameters[StringResourceDecoder.Decrypt("", 60491)];
			PointsNumber = pointsNumber.Value.GetValueOrDefault();

			var minDistanceSource = (EnumValueParameter<ToleranceSource>)Parameters[StringResourceDecoder.Decrypt("", 57411)];
			MinDistanceSource = minDistanceSource.Value;

			var minDistance = (LinearUnitParameter)Parameters[StringResourceDecoder.Decrypt("", 58010)];
			// Created on the first save so the value and units below always have a target.
			if (MinDistance == null)
				MinDistance = new BufferConfig();

			MinDistance.Value = minDistance.Value.GetValueOrDefault();
			MinDistance.Units = minDistance.SelectedUnits;
		}

		/// <summary>
		/// Runs the base load first, then overwrites the matching parameters with the stored
		/// choices.
		/// </summary>
		public override void LoadParametersState()
		{
			base.LoadParametersState();

			((EnumValueParameter<RandomInputType>)Parameters[StringResourceDecoder.Decrypt("", 62524)]).Value = ExtentType;
			((EnumValueParameter<RandomPointsNumberType>)Parameters[StringResourceDecoder.Decrypt("", 59298)]).Value = PointsNumberType;
			((EnumValueParameter<RandomizationType>)Parameters[StringResourceDecoder.Decrypt("", 58003)]).Value = RandomizationTypeChoice;
			((IntValueParameter)Parameters[StringResourceDecoder.Decrypt("", 57989)]).Value = RandomizationLevel;
			((EnumValueParameter<RandomPointsNumberSource>)Parameters[StringResourceDecoder.Decrypt("", 60483)]).Value = PointsNumberSource;
			((DoubleValueParameter)Parameters[StringResourceDecoder.Decrypt("", 63709)]).Value = PointsNumber;
			((EnumValueParameter<ToleranceSource>)Parameters[StringResourceDecoder.Decrypt("", 61196)]).Value = MinDistanceSource;

			// When no distance was ever saved, the distance parameter keeps its current value and
			// units.
			if (MinDistance != null)
			{
				var minDistance = (LinearUnitParameter)Parameters[StringResourceDecoder.Decrypt("", 60356)];
				// Units are applied before the value.
				minDistance.SelectedUnits = MinDistance.Units;
				minDistance.Value = MinDistance.Value;
			}
		}

		/// <summary>
		/// Runs the check inside a QueuedTask and returns either InvalidExtentMessage or
		/// string.Empty when the envelope passes.
		/// </summary>
		public static Task<string> ValidateExtent(Envelope envelope)
		{
			return QueuedTask.Run(() =>
			{
				if (envelope == null || envelope.IsEmpty)
					return Properties.Resources.InvalidExtentMessage;

				SpatialReference spatialReference = envelope.SpatialReference;
				// Without a spatial reference the tolerance is 0, which sends the check to the
				// plain coordinate comparison below.
				double tolerance = spatialReference != null ? spatialReference.XYTolerance : 0d;

				if (tolerance > 0d)
				{
					// With tolerance 0.001, a width of 0.0005 is rejected, while a width exactly
					// equal to 0.001 passes because the comparison is strict.
					if (envelope.Width < tolerance || envelope.Height < tolerance)
						return Properties.Resources.InvalidExtentMessage;

					return string.Empty;
				}

				// Used only when there is no positive tolerance: the maximum must be strictly
				// greater than the minimum on both axes, so a zero-width envelope fails.
				if (envelope.XMax <= envelope.XMin || envelope.YMax <= envelope.YMin)
					return Properties.Resources.InvalidExtentMessage;

				return string.Empty;
			});
		}

		/// <summary>
		/// An empty list, or a selected source that is null or a FailedDataSource, allows every
		/// number type because no geometry can be known; otherwise the geometry map decides, with
		/// TOTAL alone for unmapped geometries. It reads Selected, whereas the handlers below read
		/// FirstEntry.
		/// </summary>
		private static RandomPointsNumberType[] GetAllowedPointsNumberTypes(IDataSourceCollection2 dataSourceParameter)
		{
			if (dataSourceParameter.IsEmpty)
				return EnumHelper.GetValues<RandomPointsNumberType>().ToArray();

			IDataSource dataSource = dataSourceParameter.Selected;
			if (dataSource == null || dataSource is FailedDataSource)
				return EnumHelper.GetValues<RandomPointsNumberType>().ToArray();

			GeometryType geometryType = dataSource.GetGeometryType();
			if (!PointsNumberTypes.TryGetValue(geometryType, out RandomPointsNumberType[] types))
				return new[] { RandomPointsNumberType.TOTAL };

			return types;
		}

		/// <summary>
		/// Only sets Enabled; the stored extent is kept when the input type switches to FEATURES.
		/// </summary>
		private async Task UpdateExtentParameter()
		{
			await Task.Yield();

			IParameter extent = Parameters[StringResourceDecoder.Decrypt("", 57812)];
			var inputType = (EnumValueParameter<RandomInputType>)Parameters[StringResourceDecoder.Decrypt("", 61739)];
			extent.Enabled = inputType.Value == RandomInputType.EXTENT;
		}

		private async Task UpdateReferenceFeaturesParameter()
		{
			await Task.Yield();

			IParameter referenceFeatures = Parameters[StringResourceDecoder.Decrypt("", 60044)];
			var inputType = (EnumValueParameter<RandomInputType>)Parameters[StringResourceDecoder.Decrypt("", 60453)];
			// The mirror rule of UpdateExtentParameter, so at any time only one of the extent and
			// the reference list is enabled.
			referenceFeatures.Enabled = inputType.Value == RandomInputType.FEATURES;
		}

		private async Task UpdateRandomizationLevelParameter()
		{
			await Task.Yield();

			var randomizationLevel = (IntValueParameter)Parameters[StringResourceDecoder.Decrypt("", 62263)];
			var randomizationType = (EnumValueParameter<RandomizationType>)Parameters[StringResourceDecoder.Decrypt("", 63205)];
			// Enabled only for QUASI_RANDOM; the check below can only turn it off again, so
			// QUASI_RANDOM with point reference features ends up disabled.
			randomizationLevel.Enabled = randomizationType.Value == RandomizationType.QUASI_RANDOM;

			var inputType = (EnumValueParameter<RandomInputType>)Parameters[StringResourceDecoder.Decrypt("", 59501)];
			var referenceFeatures = (SourceItemList)Parameters[StringResourceDecoder.Decrypt("", 61784)];
			if (inputType.Value != RandomInputType.FEATURES)
				return;

			if (!referenceFeatures.IsEmpty2 && referenceFeatures.FirstEntry.GetGeometryType() == GeometryType.Point)
				randomizationLevel.Enabled = false;
		}

		/// <summary>
		/// Replaces the allowed number types, passing the current value along with the new list,
		/// and sets whether the choice is editable.
		/// </summary>
		private async Task UpdatePointsNumberTypeParameter()
		{
			await Task.Yield();

			var pointsNumberType = (EnumValueParameter<RandomPointsNumberType>)Parameters[StringResourceDecoder.Decrypt("", 61561)];
			var inputType = (EnumValueParameter<RandomInputType>)Parameters[StringResourceDecoder.Decrypt("", 59930)];
			var referenceFeatures = (SourceItemList)Parameters[StringResourceDecoder.Decrypt("", 60668)];

			// EXTENT input offers TOTAL only, because the other types refer to reference features.
			RandomPointsNumberType[] types = inputType.Value == RandomInputType.FEATURES
				? GetAllowedPointsNumberTypes(referenceFeatures)
				: new[] { RandomPointsNumberType.TOTAL };
			pointsNumberType.SetValues(types, pointsNumberType.Value);

			// With FEATURES input and a valid first reference entry the list is disabled, so the
			// user cannot edit the choice; it stays enabled while the entry is missing or failed,
			// and always for EXTENT input.
			bool enabled = inputType.Value != RandomInputType.FEATURES;
			if (!enabled)
			{
				IDataSource dataSource = referenceFeatures.FirstEntry;
				enabled = dataSource == null || dataSource is FailedDataSource;
			}

			pointsNumberType.Enabled = enabled;
		}

		private async Task UpdatePointsNumberParameter()
		{
			await Task.Yield();

			var pointsNumber = (DoubleValueParameter)Parameters[StringResourceDecoder.Decrypt("", 57419)];
			var pointsNumberType = (EnumValueParameter<RandomPointsNumberType>)Parameters[StringResourceDecoder.Decrypt("", 57860)];
			var pointsNumberSource = (EnumValueParameter<RandomPointsNumberSource>)Parameters[StringResourceDecoder.Decrypt("", 59914)];
			RandomPointsNumberType type = pointsNumberType.Value;
			RandomPointsNumberSource source = pointsNumberSource.Value;

			// Disabled only for MAX_PER_FEATURE with a FIELD source; for example TOTAL with FIELD
			// keeps the number editable, matching Execute, which ignores the field in that case.
			pointsNumber.Enabled = type != RandomPointsNumberType.MAX_PER_FEATURE || source == RandomPointsNumberSource.CONSTANT;

			(double min, double max) = PointNumberLimits[type];
			pointsNumber.Minimum = min;
			pointsNumber.Maximum = max;
		}

		private async Task UpdatePointsNumberFieldParameter()
		{
			await Task.Yield();

			var pointsNumberField = (FieldSelector)Parameters[StringResourceDecoder.Decrypt("", 59132)];
			var pointsNumberSource = (EnumValueParameter<RandomPointsNumberSource>)Parameters[StringResourceDecoder.Decrypt("", 62742)];
			// Enabled only for a FIELD source, independent of the number type.
			pointsNumberField.Enabled = pointsNumberSource.Value == RandomPointsNumberSource.FIELD;
		}

		/// <summary>
		/// Rebuilds the allowed distance sources, takes the spatial reference from the envelope or
		/// from the reference list depending on the input type, and from it sets the units for both
		/// the constant distance and the field-based distance.
		/// </summary>
		private async Task UpdateMinDistanceSourceParameter()
		{
			await Task.Yield();

			var minDistanceSource = (EnumValueParameter<ToleranceSource>)Parameters[StringResourceDecoder.Decrypt("", 58014)];
			var minDistance = (LinearUnitParameter)Parameters[StringResourceDecoder.Decrypt("", 61472)];
			var minDistanceField = (FieldSelector)Parameters[StringResourceDecoder.Decrypt("", 59082)];
			var minDistanceFieldUnits = (EnumValueParameter<Units>)Parameters[StringResourceDecoder.Decrypt("", 61738)];
			var inputType = (EnumValueParameter<RandomInputType>)Parameters[StringResourceDecoder.Decrypt("", 62794)];
			var extent = (EnvelopeParameter)Parameters[StringResourceDecoder.Decrypt("", 63293)];
			var referenceFeatures = (SourceItemList)Parameters[StringResourceDecoder.Decrypt("", 60843)];

			ToleranceSource[] sources = inputType.Value == RandomInputType.FEATURES
				? AllToleranceSources
				: new[] { ToleranceSource.CONSTANT };
			// EXTENT input offers only CONSTANT, since there are no feature fields to read a
			// distance from.
			minDistanceSource.SetValues(sources, minDistanceSource.Value);

			SpatialReference spatialReference;
			if (inputType.Value != RandomInputType.FEATURES)
			{
				var extentValue = extent.Extent;
				Envelope envelope = extentValue == null ? null : EnvelopeExtractor.Unwrap<Envelope>(extentValue);
				spatialReference = envelope == null ? null : envelope.SpatialReference;
			}
			else
			{
				spatialReference = referenceFeatures.GetSpatialReference();
			}

			// The spatial reference can be null here when no extent or reference source is set.
			minDistance.ApplySpatialReference(spatialReference);
			// Read after SetValues so the enabled state follows the source value that results from
			// the new list.
			minDistance.Enabled = minDistanceSource.Value == ToleranceSource.CONSTANT;

			// The current unit is kept when allowed; otherwise Meters is preferred, then Degree,
			// then default(Units). For example, if the list lacks the current unit and Meters but
			// contains Degree, Degree is selected.
			Units[] units = GetUnits(spatialReference);
			Units unit = minDistanceFieldUnits.Value;
			if (!units.Contains(unit))
			{
				unit = units.Contains(Units.Meters)
					? Units.Meters
					: units.Contains(Units.Degree) ? Units.Degree : default(Units);
			}

			minDistanceFieldUnits.SetValues(units, unit);

			bool isField = minDistanceSource.Value == ToleranceSource.FIELD;
			minDistanceFieldUnits.Enabled = isField;
			minDistanceField.Enabled = isField;
		}

		/// <summary>
		/// Repeats the enabled rule from UpdateMinDistanceSourceParameter so it also applies when
		/// this handler runs on its own.
		/// </summary>
		private async Task UpdateMinDistanceParameter()
		{
			await Task.Yield();

			IParameter minDistance = Parameters[StringResourceDecoder.Decrypt("", 62815)];
			var minDistanceSource = (EnumValueParameter<ToleranceSource>)Parameters[StringResourceDecoder.Decrypt("", 62562)];
			minDistance.Enabled = minDistanceSource.Value == ToleranceSource.CONSTANT;
		}

		/// <summary>
		/// Repeats the field enabled rule from UpdateMinDistanceSourceParameter for both the field
		/// and its units.
		/// </summary>
		private async Task UpdateMinDistanceFieldUnitsParameter()
		{
			await Task.Yield();

			var minDistanceField = (FieldSelector)Parameters[StringResourceDecoder.Decrypt("", 63243)];
			var minDistanceFieldUnits = (EnumValueParameter<Units>)Parameters[StringResourceDecoder.Decrypt("", 57658)];
			var minDistanceSource = (EnumValueParameter<ToleranceSource>)Parameters[StringResourceDecoder.Decrypt("", 59345)];

			bool isField = minDistanceSource.Value == ToleranceSource.FIELD;
			minDistanceFieldUnits.Enabled = isField;
			minDistanceField.Enabled = isField;
		}

		/// <summary>
		/// A null spatial reference or one without a unit allows every unit, a geographic one only
		/// angular units, and a projected one only linear units; any other kind allows every unit.
		/// Each call returns a new array.
		/// </summary>
		private static Units[] GetUnits(SpatialReference spatialReference)
		{
			if (spatialReference == null)
				return UnitCatalog.AllUnits.ToArray();

			if (spatialReference.Unit == null)
				return UnitCatalog.AllUnits.ToArray();

			if (spatialReference.IsGeographic)
				return UnitCatalog.AngularUnits.ToArray();

			if (spatialReference.IsProjected)
				return UnitCatalog.LinearUnits.ToArray();

			return UnitCatalog.AllUnits.ToArray();
		}
	}
}
