/*
 * Imports polygon features from a configured source into a target feature class inside a single
 * edit operation. ProcessAsync builds a polygon builder in the source's spatial reference, an
 * optional extent filter and a FeatureProcessor, and stores them in an EditCallbackState. The edit
 * operation's callback then runs the processor. Progress reports from the builder check a static
 * cancel tracker, so cancelling stops the import.
 */
using System.Linq;
using System.Threading.Tasks;
using ArcGIS.Core.Data;
using ArcGIS.Core.Geometry;
using ArcGIS.Desktop.Editing;
using SoldeVik.TelroDor.Core;

namespace SoldeVik.TelroDor.Internal {
	internal sealed class SpatialEditJob : FeatureImporter<SourceOptions> {

		/// <summary>
		/// Set in ProcessAsync before the builder exists, because the static OnProgress has no
		/// other way to reach the tracker.
		/// </summary>
		private static ICancelTracker _cancelTracker;

		public SpatialEditJob(SourceOptions options) : base(GeometryType.Polygon, options) {
		}

		protected override async Task ProcessAsync(ICancelTracker cancelTracker) {
			EditCallbackState state = new EditCallbackState();
			state.CancelTracker = cancelTracker;
			_cancelTracker = state.CancelTracker;
			FeatureSource featureSource = Source.FeatureSource;
			SpatialReference spatialReference = featureSource.GetSpatialReference();

			using (PolygonBuilder3 builder = new PolygonBuilder3(OnProgress)) {
				SpatialReferenceSource3 referenceSource = new SpatialReferenceSource3();
				referenceSource.SpatialReference = spatialReference;
				builder.SetSpatialReference(referenceSource);

				SpatialQueryFilter filter = null;
				// With no usable extent the filter stays null, and the processor gets no spatial
				// filter.
				if (!InstanceHolder27611.IsNullOrEmpty(Source.Extent)) {
					featureSource.GetTable();
					SpatialQueryFilter spatialFilter = new SpatialQueryFilter();
					// The extent is projected into the source's spatial reference so that the
					// intersects test compares coordinates in one system.
					spatialFilter.FilterGeometry = GeometryExtensions.ProjectTo<Envelope>(Source.Extent, spatialReference);
					spatialFilter.SpatialRelationship = SpatialRelationship.Intersects;
					spatialFilter.OutputSpatialReference = spatialReference;
					filter = spatialFilter;
				}

				// Builds one capitalization setting for each entry of ObjectIds.
				FieldCapitalizationSettings[] capitalizations = ObjectIds
					.Select(index => new FieldCapitalizationSettings(index))
					.ToArray();

				state.DestinationFeatureClass = GetTargetFeatureClass();

				FeatureProcessor processor = new FeatureProcessor(
					Source.FeatureSource,
					Source.UseSelection,
					filter,
					Source.Target,
					Source.IsActive,
					builder);
				processor.DestinationFeatureClass = state.DestinationFeatureClass;
				processor.Capitalizations = capitalizations;
				state.Processor = processor;

				EditOperation editOperation = CreateEditOperation(StringResourceDecoder.Decrypt("", 62430));
				editOperation.Callback(state.OnEditContext, state.DestinationFeatureClass);
				await editOperation.ExecuteAsync().EnsureSucceeded(true);
			}
		}

		/// <summary>
		/// Throws when cancellation is requested; otherwise it always returns true and ignores the
		/// value.
		/// </summary>
		private static bool OnProgress(int value) {
			CancelTrackerCheck.ThrowIfCancelled(_cancelTracker);
			return true;
		}

		internal sealed class EditCallbackState {
			public FeatureClass DestinationFeatureClass;
			public FeatureProcessor Processor;
			public ICancelTracker CancelTracker;

			internal void OnEditContext(EditOperation.IEditContext context) {
				// Invalidates the target before and after processing so that its changes are
				// redrawn.
				context.Invalidate(DestinationFeatureClass);
				Processor.Execute(CancelTracker, null);
				context.Invalidate(DestinationFeatureClass);
			}
		}
	}
}
