/*
 * Runs a polygon edit that passes each source feature's shape through a configured polygon
 * factory. PolygonAlignmentOperation builds the factory and gives it an origin that carries the
 * spatial reference, a base point and the angle in radians. It then wraps the factory in a
 * FilteredRowSource over the source data and the target table. The edit operation's callback
 * invalidates the table, processes the source and invalidates the table again. A static cancel
 * tracker lets progress callbacks abort the run.
 */
using System;
using System.Threading.Tasks;
using ArcGIS.Core.Data;
using ArcGIS.Core.Geometry;
using ArcGIS.Desktop.Editing;
using SoldeVik.TelroDor.Core;
using SoldeVik.TelroDor.Tools;
using SoldeVik.TelroDor.Tools.AlignPolygons;
#nullable enable
namespace SoldeVik.TelroDor.Internal {
	internal sealed class FilteredRowSource : FeatureQueryBase {
		private readonly PolygonFactory polygonFactory;
		public FilteredRowSource(DataSource a, bool b, QueryFilter c, PolygonFactory d) : base(a,b,c) {
			polygonFactory=d;
		}
		/// <summary>
		/// The cursor argument is ignored, and each call returns a new iterator that shares this
		/// source's factory.
		/// </summary>
		protected override LayerProcessorBase.RowProcessor CreateItem(RowCursor a)=>new RowFilterIterator(this,polygonFactory);
		
		#nullable disable
		private sealed class RowFilterIterator : FeatureQueryBase.RowProcessor {
			private readonly FilteredRowSource owner;
			private readonly PolygonFactory factory;
			/// <summary>
			/// Set once a row has been handled and cleared again in PostProcessRow, so each row is
			/// accepted at most once per pass.
			/// </summary>
			private bool processed;
			public RowFilterIterator(FilteredRowSource a, PolygonFactory b) : base(a) {
				owner=a;
				factory=b;
			}
			protected override void PreProcessRow(Row a, ICancelTracker b) {
			}
			protected override bool ShouldProcessRow(Row a, ICancelTracker b) {
				if(processed) return false;
				Polygon polygon=(Polygon)((Feature)a).GetShape();
				// Shapes that the IsEmpty check reports as empty keep their original geometry and
				// skip the factory.
				if(!InstanceHolder27611.IsEmpty(polygon)) polygon=SingletonHolder19812.Transform(factory,polygon);
				SetShape(polygon);
				// The shape is set first, and then the source row's attributes are copied into the
				// target obtained from the owner.
				FillAttributes(SingletonHolder19912.GetTarget(owner),a);
				processed=true;
				return true;
			}
			protected override void PostProcessRow(Row a, ICancelTracker b) {
				processed=false;
			}
		}
	}
	internal sealed class PolygonAlignmentOperation : FeatureImporter<AlignmentSettings> {
		/// <summary>
		/// This is static because OnProgress is static, so ProcessAsync stores the tracker before
		/// it builds the factory that calls OnProgress.
		/// </summary>
		private static ICancelTracker cancelTracker;
		public PolygonAlignmentOperation(AlignmentSettings a) : base(GeometryType.Polygon,a) {
		}
		protected override async Task ProcessAsync(ICancelTracker cancel) {
			cancelTracker=cancel;
			PolygonFactory factory=SingletonHolder20412.CreateFactory(OnProgress);
			// Falls back to the data source's spatial reference when the first lookup returns
			// null.
			SpatialReference spatialReference=SingletonHolder20512.GetSpatialReference(Source) ?? InstanceHolder13312.GetSpatialReference(SelfHolder4532.GetDataSource(Source));
			// Converts degrees to radians, so for example 90 becomes 90/180·π ≈ 1.5708.
			double angle=SingletonHolder20612.GetAngle(Source)/180.0*Math.PI;
			var origin=SingletonHolder20712.CreateOrigin();
			SelfHolder480.SetSpatialReference(origin,spatialReference);
			SingletonHolder20812.SetBasePoint(origin,InstanceHolder39111.duai(spatialReference));
			SingletonHolder20912.SetAngle(origin,angle);
			SingletonHolder21012.SetOrigin(factory,origin);
			FilteredRowSource source=new FilteredRowSource(SelfHolder4532.GetDataSource(Source),SelfHolder456.GetUseSelection(Source),null,factory);
			SingletonHolder21112.SetTable(source,SingletonHolder20112.GetTable(this));
			SingletonHolder21212.SetObjectIds(source,ObjectIds);
			// The converter is the identity, so geometries pass through unchanged.
			SingletonHolder21312.SetGeometryConverter(source,static (Geometry geometry,bool b)=>geometry);
			EditOperation operation=SingletonHolder21412.CreateEditOperation(this,"");
			SelfHolder465.Callback(operation,context=>{
				SelfHolder4502.Invalidate(context,SingletonHolder20112.GetTable(this));
				SelfHolder4512.Process(source,cancel,null);
				SelfHolder4502.Invalidate(context,SingletonHolder20112.GetTable(this));
			},SingletonHolder20112.GetTable(this));
			await SelfHolder467.HandleResult(SelfHolder466.ExecuteAsync(operation),true);
		}
		/// <summary>
		/// Throws if cancellation was requested; otherwise it returns true so processing continues.
		/// </summary>
		private static bool OnProgress(int a) {
			CancelTrackerCheck.ThrowIfCancelled(cancelTracker!);
			return true;
		}
	}
}
