/*
 * Exports the coordinates of features from one input feature class to a CSV file, with optional
 * attribute fields, a chosen output coordinate system and an optional angular format for X and Y.
 * ConstructParameters builds seven parameters and links them as hosts, so changing the input, the
 * output coordinate system or the convert mode runs update handlers that narrow which coordinates,
 * point locations and formats are offered. Execute records usage statistics, resolves the output
 * spatial reference and hands everything to an ExportOptionsBuilder, which ExportOptions3 exports
 * on the QueuedTask thread. LoadParametersState and SaveParametersState copy values between the
 * parameters and the hidden customizable properties, so choices carry over between runs.
 */
using ArcGIS.Desktop.Framework.Threading.Tasks;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using SoldeVik.TelroDor.Core;
using SoldeVik.TelroDor.Core.Customization_old;
using SoldeVik.TelroDor.Enums;
using SoldeVik.TelroDor.Internal;
using SoldeVik.TelroDor.Objects.Data;
using SoldeVik.TelroDor.Objects.Geometry;
using SoldeVik.TelroDor.Parameters;
using SoldeVik.TelroDor.Properties;
using SoldeVik.TelroDor.Tools.AddXYZ;
using SoldeVik.TelroDor.Tools.Statistics;
using SpatialReference = ArcGIS.Core.Geometry.SpatialReference;
using IFileParameter = SoldeVik.TelroDor.Internal.IFileParameter;

namespace SoldeVik.TelroDor.Tools.ExportCoordinates
{
	[Customizable(CustomizableAttribute.CustomizationGroup.Components, IsHidden = true)]
	public sealed class ExportCoordinatesTool : ToolBase
	{
		private const string X_DEFAULT_FIELD_NAME = "X";
		private const string Y_DEFAULT_FIELD_NAME = "Y";
		private const string Z_DEFAULT_FIELD_NAME = "Z";

		/// <summary>
		/// Seeds the Coordinates parameter descriptions with a default field name and type per
		/// coordinate. UpdateFieldsParameter later overwrites FieldType to match the convert mode,
		/// and LoadParametersState overwrites DefaultFieldName with saved names.
		/// </summary>
		private static readonly Dictionary<CoordinateParameter, Tuple<string, FieldType>> FieldsDescriptions = new Dictionary<CoordinateParameter, Tuple<string, FieldType>>
		{
			{ CoordinateParameter.X, Tuple.Create(X_DEFAULT_FIELD_NAME, FieldType.Double) },
			{ CoordinateParameter.Y, Tuple.Create(Y_DEFAULT_FIELD_NAME, FieldType.Double) },
			{ CoordinateParameter.Z, Tuple.Create(Z_DEFAULT_FIELD_NAME, FieldType.Double) }
		};

		/// <summary>
		/// Point locations offered for each geometry type. A polyline offers CENTER and ALL but not
		/// LABEL, and a geometry type missing here, such as Unknown, falls back to CENTER alone in
		/// UpdatePointTypeParameter.
		/// </summary>
		private static readonly Dictionary<GeometryType, ExportPointCategory[]> PointLocations = new Dictionary<GeometryType, ExportPointCategory[]>
		{
			{ GeometryType.Point, new[] { ExportPointCategory.CENTER }},
			{ GeometryType.Polygon, new[] { ExportPointCategory.CENTER, ExportPointCategory.LABEL, ExportPointCategory.ALL }},
			{ GeometryType.Polyline, new[] { ExportPointCategory.CENTER, ExportPointCategory.ALL }}
		};

		/// <summary>
		/// Pairs of statistics property types for each coordinate, handed to
		/// ParameterStatistics.SetSelectedParameters in Execute.
		/// </summary>
		private static readonly Dictionary<CoordinateParameter, StatisticsFieldSettings> ParametersStatisticsProperties = new Dictionary<CoordinateParameter, StatisticsFieldSettings>
		{
			{
				CoordinateParameter.X,
				new StatisticsFieldSettings { FirstStatisticsType = StatisticsPropertyType.XSelected, SecondStatisticsType = StatisticsPropertyType.XFieldNameChanged }
			},
			{
				CoordinateParameter.Y,
				new StatisticsFieldSettings { FirstStatisticsType = StatisticsPropertyType.YSelected, SecondStatisticsType = StatisticsPropertyType.YFieldNameChanged }
			},
			{
				CoordinateParameter.Z,
				new StatisticsFieldSettings { FirstStatisticsType = StatisticsPropertyType.ZSelected, SecondStatisticsType = StatisticsPropertyType.ZFieldNameChanged }
			}
		};

		[CustomizableProperty(IsHidden = true)]
		public bool OpenFile { get; set; }

		[CustomizableProperty(IsHidden = true)]
		public IEnumerable<IFieldDefinition> SelectedFields { get; set; }

		/// <summary>
		/// Mirrors the PointType parameter; SaveParametersState writes it and LoadParametersState
		/// restores it.
		/// </summary>
		[CustomizableProperty(typeof(ExportPointCategory), 5, IsHidden = true)]
		public ExportPointCategory SourcePointLocation { get; set; }

		[CustomizableProperty(typeof(TextEncoding), 1)]
		public TextEncoding TextEncoding { get; set; }

		/// <summary>
		/// The X, Y and Z configs store the field name and whether the coordinate was selected.
		/// They stay null until SaveParametersState first runs, and LoadParametersState skips
		/// restoring coordinates while any of them is null.
		/// </summary>
		[CustomizableProperty(IsHidden = true)]
		public AddXYZTool.XCoordConfig XCoordField { get; set; }

		/// <summary>
		/// Mirrors the xyConvertMode parameter; it is saved and restored alongside
		/// SourcePointLocation.
		/// </summary>
		[CustomizableProperty(typeof(XyConvertMode), 0, IsHidden = true)]
		public XyConvertMode XYCoordFormat { get; set; }

		[CustomizableProperty(IsHidden = true)]
		public AddXYZTool.YCoordConfig YCoordField { get; set; }

		[CustomizableProperty(IsHidden = true)]
		public AddXYZTool.ZCoordConfig ZCoordField { get; set; }

		public override IParameterCollection ConstructParameters()
		{
			var datasetOptions = new DatasetOptions { DatasetType = XtDatasetType.FeatureClass };
			var inFeaturesParam = new SourceItemList(Name, "inFeatures", datasetOptions, ParameterType.Required, false);

			var outputFileParam = new OutputFileParameter(Name, "OutputFile", ParameterType.Required, ParameterDirection.Output)
			{
				DesiredExtension = "csv",
			};
			outputFileParam.AddFileFilter(Properties.Resources.CSVFileType, ["csv"]);
			// Making the input features the host ties the output file to them, and UpdateOutput
			// runs when it updates.
			outputFileParam.AddHostParameter(inFeaturesParam);
			outputFileParam.AddUpdateHandler(UpdateOutput);

			var coordinateDescriptions = FieldsDescriptions.ToDictionary(
				item => item.Key,
				item => new ParameterDescription
				{
					DisplayName = ReflectionNameHelper.GetEnumDisplayName(item.Key),
					DefaultFieldName = item.Value.Item1,
					FieldType = item.Value.Item2,
					EditingTypes = XtParameterEditingType.New
				});
			var coordinatesParam = new EnumChoiceParameter<CoordinateParameter>(Name, "Coordinates", ParameterType.Required, coordinateDescriptions, null);
			coordinatesParam.AddHostParameter(inFeaturesParam);

			var pointTypeParam = new EnumValueParameter<ExportPointCategory>(Name, "PointType", ParameterType.Required, ParameterDirection.Input, null);
			pointTypeParam.AddHostParameter(inFeaturesParam);
			pointTypeParam.AddUpdateHandler(UpdatePointTypeParameter);

			var outFieldsParam = new FieldListParameter(Name, "OutFields", ParameterType.Optional);
			outFieldsParam.AddHostParameter(inFeaturesParam);

			var outputCoordinateSystemParam = new SpatialReferenceParameter(Name, "OutputCoordinateSystem", ParameterType.Optional, ParameterDirection.Input);
			outputCoordinateSystemParam.AddHostParameter(inFeaturesParam);

			var convertModeParam = new EnumValueParameter<XyConvertMode>(Name, "xyConvertMode", ParameterType.Optional, ParameterDirection.Input, null);
			// Hosting the convert mode on the output coordinate system means a new coordinate
			// system reruns UpdateAngularParameter, which enables or disables angular formats.
			convertModeParam.AddHostParameter(outputCoordinateSystemParam);
			convertModeParam.AddUpdateHandler(UpdateAngularParameter);

			// Coordinates is hosted by both the input features and the convert mode, because the
			// offered coordinates depend on geometry and Z, and the field types depend on the
			// mode.
			coordinatesParam.AddHostParameter(convertModeParam);
			coordinatesParam.AddUpdateHandler(UpdateFieldsParameter);

			return new NamedItemCollection
			{
				inFeaturesParam,
				outputFileParam,
				coordinatesParam,
				pointTypeParam,
				outFieldsParam,
				outputCoordinateSystemParam,
				convertModeParam,
			};
		}

		public override async Task Execute(
			IParameterCollection parameters,
			ICancelTracker trackCancel = null,
			OptionSet options = null,
			IToolMessages messages = null)
		{
			var inFeaturesParam = (SourceItemList)parameters["inFeatures"];
			// The selection is used only when the parameter asks for it and a selection actually
			// exists.
			bool useSelection = inFeaturesParam.UseSelection && await inFeaturesParam.HasSelection.GetValueAsync();

			// Reading row counts and datastore type touches ArcGIS data, so these calls run inside
			// QueuedTask.Run.
			await QueuedTask.Run(() =>
			{
				ParameterStatistics.SetInputRowsCount(inFeaturesParam, Name, useSelection);
				ParameterStatistics.SetInputDatastoreType(inFeaturesParam, Name);
			});

			var coordinatesParam = (EnumChoiceParameter<CoordinateParameter>)parameters["Coordinates"];
			ParameterStatistics.SetSelectedParameters(coordinatesParam, Name, ParametersStatisticsProperties);

			var pointTypeParam = (EnumValueParameter<ExportPointCategory>)parameters["PointType"];
			ParameterStatistics.SetEnumValue(pointTypeParam, Name, StatisticsPropertyType.PointType);

			var outputFileParam = (OutputFileParameter)parameters["OutputFile"];
			IEnumerable<IFieldDefinition> fields = ((ISelectedFieldsParameter)parameters["OutFields"]).SelectedFields;
			var angularUnitsMode = (EnumValueParameter<XyConvertMode>)parameters["xyConvertMode"];
			var outputCoordinateSystemParam = (SpatialReferenceParameter)parameters["OutputCoordinateSystem"];

			IDataSource dataSource = inFeaturesParam.FirstEntry;
			FeatureSource featureSource = dataSource.ToFeatureSource();
			// DisplayNames holds only the coordinates the user chose, each mapped to its output
			// field name. The exporter receives this as SelectedXYZ.
			IReadOnlyDictionary<CoordinateParameter, string> selectedParameters = coordinatesParam.DisplayNames;

			// Save settings for statistics
			var fieldNames = fields.Select(f => f.Name).ToArray();
			var fieldsCount = fieldNames.Length;
			// A field count is recorded only when at least one extra field was chosen.
			if (fieldsCount > 0)
				StatisticsManager.SetValue(Name, StatisticsPropertyType.FieldsCount, fieldsCount);

			// An empty coordinate system parameter means the feature source's own spatial
			// reference, read on the QueuedTask thread. Otherwise the origin of the chosen
			// reference is used, which may be null.
			SpatialReference outputSpatialReference = outputCoordinateSystemParam.IsEmpty2
				? await QueuedTask.Run(featureSource.GetSpatialReference)
				: outputCoordinateSystemParam.SpatialReference?.GetOrigin();

			await QueuedTask.Run(async () =>
			{
				var builder = new ExportOptionsBuilder
				{
					OutputLayer = featureSource,
					UseSelection = useSelection,
					SpatialReference = outputSpatialReference,
					PointType = pointTypeParam.Value,
					ExportDestinationProperty = outputFileParam,
					FieldNames = fieldNames,
					SelectedXYZ = selectedParameters,
					ConvertMode = angularUnitsMode.Value
				};
				// The export is awaited inside the queued lambda, so Execute finishes only after
				// the file is written or the export throws.
				await new ExportOptions3(builder).ExportAsync(trackCancel);
			});

			// This is recorded after the export, so it is skipped when the export throws.
			StatisticsManager.SetValue(Name, StatisticsPropertyType.ExportAdditionalFields, fields.Any());
		}

		public override void LoadParametersState()
		{
			// Base state is loaded first, then the point type and convert mode are restored from
			// the mirrored properties.
			base.LoadParametersState();

			((EnumValueParameter<ExportPointCategory>)Parameters["PointType"]).Value = this.SourcePointLocation;
			((EnumValueParameter<XyConvertMode>)Parameters["xyConvertMode"]).Value = this.XYCoordFormat;

			var param = (EnumChoiceParameter<CoordinateParameter>)Parameters["Coordinates"];
			IDictionary<CoordinateParameter, ParameterDescription> descriptions = param.Descriptions;

			// Before any save, the configs are null, and the defaults from FieldsDescriptions stay
			// in place.
			if (XCoordField == null || YCoordField == null || ZCoordField == null)
				return;

			var values = new Dictionary<CoordinateParameter, string>
			{
				{ CoordinateParameter.X, XCoordField.FieldName },
				{ CoordinateParameter.Y, YCoordField.FieldName },
				{ CoordinateParameter.Z, ZCoordField.FieldName }
			};
			foreach (var kvp in values)
			{
				// Updating DefaultFieldName makes newly created fields use the saved names as well
				// as the display names.
				descriptions[kvp.Key].DefaultFieldName = kvp.Value;
			}
			param.DisplayNames = values;

			// All three coordinates are marked as keys regardless of the saved Add flags.
			param.Keys = (new Dictionary<CoordinateParameter, bool>
			{
				{ CoordinateParameter.X, true },
				{ CoordinateParameter.Y, true },
				{ CoordinateParameter.Z, true }
			}.Where(p => p.Value).Select(p => p.Key));
		}

		public override void SaveParametersState()
		{
			base.SaveParametersState();

			var param = (EnumValueParameter<ExportPointCategory>)Parameters["PointType"];
			SourcePointLocation = param.Value;

			var param2 = (EnumValueParameter<XyConvertMode>)Parameters["xyConvertMode"];
			XYCoordFormat = param2.Value;

			IReadOnlyDictionary<CoordinateParameter, string> selectedDict = ((EnumChoiceParameter<CoordinateParameter>)Parameters["Coordinates"]).DisplayNames;
			string s;
			bool found;

			if (XCoordField == null)
				XCoordField = new AddXYZTool.XCoordConfig();

			// Add becomes true only when the coordinate appears in DisplayNames. When it is
			// absent, FieldName keeps its previous value; an unselected Z, for example, leaves the
			// old Z name stored with Add false.
			XCoordField.Add = found = selectedDict.TryGetValue(CoordinateParameter.X, out s);
			if (found)
				XCoordField.FieldName = s;

			if (YCoordField == null)
				YCoordField = new AddXYZTool.YCoordConfig();

			YCoordField.Add = found = selectedDict.TryGetValue(CoordinateParameter.Y, out s);
			if (found)
				YCoordField.FieldName = s;

			if (ZCoordField == null)
				ZCoordField = new AddXYZTool.ZCoordConfig();

			ZCoordField.Add = found = selectedDict.TryGetValue(CoordinateParameter.Z, out s);
			if (found)
				ZCoordField.FieldName = s;
		}

		protected override async Task OnInitialize()
		{
			// Coordinates are refreshed before point types, so both reflect the current input when
			// the tool opens.
			await UpdateFieldsParameter();
			await UpdatePointTypeParameter();
		}

		protected override Task<IMessageLog> ValidateParameterInternal(IMessageLog result, IParameter param)
		{
			switch (param.Name)
			{
				case "inFeatures":
				{
					// No input, or an input that failed to load, adds no message here.
					IDataSource dataSource = ((IDataSourceCollection2)param).Selected;
					if (dataSource == null || dataSource is FailedDataSource)
						break;

					// A source whose table cannot be opened is reported as not found. The
					// empty-fields check runs only when the table exists.
					if (dataSource.ToSource()?.GetTable() == null)
					{
						result.AddError(Properties.Resources.InputDatasetNotFound, ErrorSeverity.High);
						break;
					}

					if (dataSource is IFieldSource fieldSource && fieldSource.Fields.Length == 0)
						result.AddError(Properties.Resources.InputHasNoFields, ErrorSeverity.High);
					break;
				}
				case "OutputFile":
				{
					var fileParam = (IFileParameter)param;
					string path = fileParam.FullName;
					if (string.IsNullOrEmpty(path))
						break;

					// With no path or no file filters, no extension check is made.
					IEnumerable<string> extensions = fileParam.FileFilters.SelectMany(filter => filter.Extensions2);
					if (!extensions.Any())
						break;

					string extension = Path.GetExtension(path);
					// An extension that no filter extension ends with gives only a warning, so the
					// tool can still run.
					if (!extensions.Any(ext => ext.EndsWith(extension)))
						result.AddWarning(Properties.Resources.UnsupportedOutputFileExtension);
					break;
				}
				case "xyConvertMode":
				{
					var convertModeParam = (EnumValueParameter<XyConvertMode>)param;
					if (convertModeParam.IsEmpty2)
						break;

					// Without a geometry input, the convert mode cannot be checked against a
					// coordinate system.
					if (!(((SourceItemList)Parameters["inFeatures"]).FirstEntry is IGeometryDataSource geometrySource))
						break;

					var spatialRefParam = (SpatialReferenceParameter)Parameters["OutputCoordinateSystem"];
					// The same choice as in GetOutputSpatialReference: the chosen output reference
					// if set, otherwise the input's.
					SpatialReference spatialReference = !spatialRefParam.IsEmpty2
						? spatialRefParam.SpatialReference?.GetOrigin()
						: geometrySource.SpatialReference.GetOrigin();

					// Geographic, unknown or null references accept any mode. An error follows
					// only for a projected reference combined with a non-default mode.
					if (spatialReference?.IsProjected != true)
						break;

					if (convertModeParam.Value == default(XyConvertMode))
						break;

					result.AddError(Properties.Resources.AngularFormatRequiresGeographicCoordinates, ErrorSeverity.High);
					break;
				}
				case "OutputCoordinateSystem":
				{
					var spatialRefParam = (SpatialReferenceParameter)param;
					if (spatialRefParam.IsEmpty2)
						break;

					// An output reference flagged as unknown is rejected with a high-severity
					// error.
					SpatialReference spatialReference = spatialRefParam.SpatialReference?.GetOrigin();
					if (spatialReference?.IsUnknown == true)
						result.AddError(Properties.Resources.UnknownOutputSpatialReference, ErrorSeverity.High);
					break;
				}
			}

			return Task.FromResult(result);
		}

		/// <summary>
		/// Resolves the output reference synchronously and wraps it in a completed task, taking the
		/// input's reference when the parameter is empty.
		/// </summary>
		private Task<SpatialReference> GetOutputSpatialReference()
		{
			var inFeaturesParam = (SourceItemList)Parameters["inFeatures"];
			var spatialRefParam = (SpatialReferenceParameter)Parameters["OutputCoordinateSystem"];

			SpatialReference spatialReference = spatialRefParam.IsEmpty2
				? inFeaturesParam.GetSpatialReference()
				: spatialRefParam.SpatialReference?.GetOrigin();
			return Task.FromResult(spatialReference);
		}

		private Task UpdateOutput()
		{
			IParameter outputParam = Parameters["OutputFile"];
			IParameter inFeaturesParam = Parameters["inFeatures"];
			// Delegates the output update to LayerSourceHelpers.DispatchAsync, passing the tool
			// type name along with the output and input parameters.
			return LayerSourceHelpers.DispatchAsync(GetType().Name, outputParam, inFeaturesParam, true, false);
		}

		private async Task UpdateFieldsParameter()
		{
			SpatialReference spatialReference = await GetOutputSpatialReference();

			var convertModeParam = (EnumValueParameter<XyConvertMode>)Parameters["xyConvertMode"];
			XyConvertMode convertMode = convertModeParam.IsEmpty2 ? XyConvertMode.NONE : convertModeParam.Value;
			// A non-default mode on a projected reference is treated as NONE, matching the
			// validation that rejects angular formats there.
			if (convertMode != default(XyConvertMode) && spatialReference?.IsProjected == true)
				convertMode = XyConvertMode.NONE;

			var coordinatesParam = (EnumChoiceParameter<CoordinateParameter>)Parameters["Coordinates"];
			// Field types come from CoordinateFieldTypes for the mode. Each description's key must
			// be in that dictionary, or the indexer throws KeyNotFoundException.
			Dictionary<CoordinateParameter, ArcGIS.Core.Data.FieldType> fieldTypes = CoordinateFieldTypes.ForConvertMode(convertMode);
			foreach (var item in coordinatesParam.Descriptions)
			{
				item.Value.FieldType = FieldTypeConverter.drsi(fieldTypes[item.Key]);
			}

			IDataSource dataSource = ((IDataSourceCollection2)Parameters["inFeatures"]).Selected;
			var geometryType = GeometryType.Unknown;
			// When the input is not a geometry source, hasZ stays true and the type stays Unknown,
			// so all coordinates remain offered.
			bool hasZ = true;
			if (dataSource is IGeometryDataSource geometrySource)
			{
				geometryType = geometrySource.ShapeType;
				hasZ = geometrySource.HasZ;
			}

			CoordinateParameter[] coordinates = Enum.GetValues<CoordinateParameter>();
			// Z is dropped for data without Z and for polygons even with Z. A polyline with Z
			// offers X, Y and Z; a polygon with Z offers only X and Y.
			if (!hasZ || geometryType == GeometryType.Polygon)
				coordinates = new[] { CoordinateParameter.X, CoordinateParameter.Y };

			coordinatesParam.Values = coordinates;
		}

		private Task UpdatePointTypeParameter()
		{
			GeometryType geometryType = (((IDataSourceCollection2)Parameters["inFeatures"]).Selected as IGeometryDataSource)?.ShapeType ?? GeometryType.Unknown;

			ExportPointCategory[] pointCategories = PointLocations.TryGetValue(geometryType, out var points)
				? points
				: new[] { ExportPointCategory.CENTER };

			var param = (EnumValueParameter<ExportPointCategory>)Parameters["PointType"];
			// The allowed categories are set together with the current value, so a later geometry
			// change re-evaluates the list against the existing choice.
			param.SetValues(pointCategories, param.Value);
			return Task.CompletedTask;
		}

		private async Task UpdateAngularParameter()
		{
			SpatialReference spatialRef = await GetOutputSpatialReference();
			// A null reference counts as geographic, so all formats stay available until a
			// projected reference is known.
			bool isGeographic = spatialRef == null || spatialRef.IsGeographic;
			XyConvertMode[] allowedItems = isGeographic ? Enum.GetValues<XyConvertMode>() : new[] { default(XyConvertMode) };

			var param = (EnumValueParameter<XyConvertMode>)Parameters["xyConvertMode"];
			// For a projected reference, the parameter is disabled and offers only the default
			// mode, which the validation and UpdateFieldsParameter also accept.
			param.Enabled = isGeographic;
			param.SetValues(allowedItems, param.Value);
		}
	}
}
