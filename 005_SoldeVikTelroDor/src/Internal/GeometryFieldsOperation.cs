/*
 * Adds measurement fields to a line or polygon feature class and fills them with each feature's
 * computed length, perimeter, area, acres or hectares. PrepareAsync creates any missing double
 * fields named in the settings, so FinalizeAsync has columns to write into. FinalizeAsync picks a
 * line or polygon writer, hands it the field names, units and projection, and runs it inside one
 * edit operation.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using ArcGIS.Core.Data;
using ArcGIS.Core.Geometry;
using ArcGIS.Desktop.Core.Geoprocessing;
using ArcGIS.Desktop.Editing;
using SoldeVik.TelroDor.Core;
using GeometryType = SoldeVik.TelroDor.Objects.Geometry.GeometryType;

namespace SoldeVik.TelroDor.Internal;

internal sealed class GeometryFieldsOperation : FeatureClassTaskBase<GeometryMeasurementSettings>
{
	public GeometryFieldsOperation(GeometryMeasurementSettings settings) : base(settings)
	{
	}

	protected override async Task PrepareAsync(ICancelTracker cancelTracker)
	{
		FeatureClass featureClass = TargetFeatureClass;
		List<GeoprocessingHelpers.FieldDefinition> fields = new List<GeoprocessingHelpers.FieldDefinition>();
		FeatureClassDefinition definition = featureClass.GetDefinition();
		// The shape type decides which measurements apply: polylines get only length, polygons get
		// perimeter, area, acres and hectares, and any other type gets none.
		GeometryType geometryType = definition.GetShapeType().ToGeometryType();

		GeometryParameter[] parameters;
		if (geometryType == GeometryType.Polyline)
		{
			parameters = new[] { GeometryParameter.LENGTH };
		}
		else if (geometryType == GeometryType.Polygon)
		{
			parameters = new[]
			{
				GeometryParameter.PERIMETER,
				GeometryParameter.AREA,
				GeometryParameter.ACRES,
				GeometryParameter.HECTARES
			};
		}
		else
		{
			parameters = Array.Empty<GeometryParameter>();
		}

		foreach (GeometryParameter parameter in parameters)
		{
			// A parameter with no entry leaves fieldName null, so the check below skips it.
			source.FieldNames.TryGetValue(parameter, out string fieldName);
			// FindField returns a negative index when the field is absent, so existing fields are
			// kept. For example, a polygon with AREA and HECTARES named and HECTARES already
			// present adds only AREA.
			if (!string.IsNullOrEmpty(fieldName) && definition.FindField(fieldName) < 0)
			{
				fields.Add(new GeoprocessingHelpers.FieldDefinition(fieldName, FieldType.Double, null));
			}
		}

		// The geoprocessing tool is called only when at least one field is missing.
		if (fields.Count > 0)
		{
			IGPResult result = await GeoprocessingHelpers.AddFields(featureClass, null, fields.ToArray());
			GeoprocessingHelpers.CheckResult(result, GeoprocessingHelpers.ToolNames.AddFields);
		}
	}

	protected override async Task FinalizeAsync(ICancelTracker cancelTracker)
	{
		FeatureSource featureSource = source.FeatureSource;
		bool selectedOnly = source.UseSelection;
		IReadOnlyDictionary<GeometryParameter, string> fieldNames = source.FieldNames;
		SpatialReference sourceReference = featureSource.SpatialReference;
		SpatialReference outputReference = source.SpatialReference;
		GeometryTarget target = null;
		// The transformation maps from the source's spatial reference to the chosen output
		// reference, using the feature class extent.
		ProjectionTransformation transformation = ProjectionTransformation.Create(sourceReference, outputReference, featureSource.GetFeatureClass().GetExtent());
		GeometryType geometryType = featureSource.GetGeometryType().ToGeometryType();
		string fieldName;

		if (geometryType == GeometryType.Polyline)
		{
			LineDraft line = new LineDraft(featureSource, selectedOnly);
			line.Transformation = transformation;
			if (fieldNames.TryGetValue(GeometryParameter.LENGTH, out fieldName))
			{
				line.LengthField = fieldName;
			}
			target = line;
		}
		else if (geometryType == GeometryType.Polygon)
		{
			PolygonDraft polygon = new PolygonDraft(featureSource, selectedOnly);
			polygon.Transformation = transformation;
			if (fieldNames.TryGetValue(GeometryParameter.PERIMETER, out fieldName))
			{
				polygon.PerimeterField = fieldName;
			}
			if (fieldNames.TryGetValue(GeometryParameter.AREA, out fieldName))
			{
				polygon.AreaField = fieldName;
			}
			if (fieldNames.TryGetValue(GeometryParameter.ACRES, out fieldName))
			{
				polygon.AcresField = fieldName;
				// The survey-acre choice is passed on only when an acres field is requested.
				polygon.UseUSSurveyAcre = source.UseUSSurveyAcre;
			}
			if (fieldNames.TryGetValue(GeometryParameter.HECTARES, out fieldName))
			{
				polygon.HectaresField = fieldName;
			}
			target = polygon;
		}

		target.InputUnit = source.InputUnit;
		target.OutputUnit = source.OutputUnit;
		target.MeasurementType = source.LengthMeasurementType;
		// The output reference is applied only when both references exist; otherwise the writer
		// receives null.
		target.OutputSpatialReference = sourceReference != null && outputReference != null ? outputReference : null;

		FeatureClass featureClass = TargetFeatureClass;
		EditOperation editOperation = CreateEditOperation("");
		// The feature class is invalidated before and after the writer runs, so the edit context
		// refreshes around its changes.
		editOperation.Callback(context =>
		{
			context.Invalidate(featureClass);
			target.Execute(cancelTracker, null);
			context.Invalidate(featureClass);
		}, featureClass);
		// A failed edit operation is raised as a GPException that carries the operation's error
		// message.
		if (!await editOperation.ExecuteAsync())
			throw new GPException(editOperation.ErrorMessage);
	}
}
