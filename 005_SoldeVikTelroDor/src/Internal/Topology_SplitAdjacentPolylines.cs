/*
 * Splits polylines from a feature source into a target feature class within one edit operation.
 * Settings pick the split method and, for CREATE_ONE, the names of the left and right id fields.
 * Validation runs the base checks and then, for CREATE_ONE only, adds both id fields through
 * geoprocessing. Processing configures a cursor from the settings and runs it inside the edit
 * callback.
 */
using System;
using System.Threading.Tasks;
using ArcGIS.Core.Data;
using ArcGIS.Core.Geometry;
using ArcGIS.Desktop.Core.Geoprocessing;
using ArcGIS.Desktop.Editing;
using SoldeVik.TelroDor.Core;

namespace SoldeVik.TelroDor.Internal
{
	internal sealed class SplitToolSettings: SourceProperties
	{
		/// <summary>
		/// How this operation splits polylines.
		/// </summary>
		public SplitAdjacentPolylinesMethod SplitMethod { get; set; }

		public string LeftFidFieldName { get; set; }

		public string RightFidFieldName { get; set; }
	}

	internal sealed class SplitAdjacentPolylinesTool: FeatureImporter<SplitToolSettings>
	{
		public SplitAdjacentPolylinesTool(SplitToolSettings args)
			: base(GeometryType.Polyline, args) { }

		/// <summary>
		/// True when the method is the enum's default value or CREATE_TWO; any other method returns
		/// false.
		/// </summary>
		public override bool RequiresSpatialReference
		{
			get
			{
				return Source.SplitMethod == default(SplitAdjacentPolylinesMethod)
					|| Source.SplitMethod == SplitAdjacentPolylinesMethod.CREATE_TWO;
			}
		}

		protected override async Task ProcessAsync(ICancelTracker cancel)
		{
			var cursor = new SplitAdjacentPolylinesCursor(Source.FeatureSource, Source.UseSelection, null)
			{
				FeatureClass = FeatureClass,
				ObjectIds = ObjectIds,
				Method = Source.SplitMethod,
				LeftFidFieldName = Source.LeftFidFieldName,
				RightFidFieldName = Source.RightFidFieldName
			};
			// The callback captures this local copy of the target class.
			FeatureClass targetClass = FeatureClass;

			EditOperation editOperation = CreateEditOperation(StringResourceDecoder.Decode("", 59708));
			// The cursor runs inside the callback so its writes belong to this edit operation, and
			// the target class is invalidated both before and after it.
			editOperation.Callback(context =>
			{
				context.Invalidate(targetClass);
				cursor.Execute(cancel, null);
				context.Invalidate(targetClass);
			}, targetClass);
			await editOperation.ExecuteAsync().EnsureSucceeded(true);
		}

		protected override async Task ValidateAsync(ICancelTracker cancel)
		{
			await base.ValidateAsync(cancel);

			// The id fields are added only for CREATE_ONE; every other method stops after base
			// validation.
			if (Source.SplitMethod != SplitAdjacentPolylinesMethod.CREATE_ONE)
				return;

			// The field type comes from the feature source, so both id fields get the same type.
			FieldType fieldType = FieldTypeSets.ToFieldType(Source.FeatureSource);

			IGPResult result = await GeoprocessingHelpers.AddField(FeatureClass, Source.LeftFidFieldName, fieldType, 9, 0, 255, "", true, false, "", null);
			GeoprocessingHelpers.CheckResult(result, GeoprocessingHelpers.ToolNames.AddField);

			// Same parameters as the left field; only the name differs.
			result = await GeoprocessingHelpers.AddField(FeatureClass, Source.RightFidFieldName, fieldType, 9, 0, 255, "", true, false, "", null);
			GeoprocessingHelpers.CheckResult(result, GeoprocessingHelpers.ToolNames.AddField);
		}
	}
}
