// Stand-in for the GIS host's SDK: the base class of a map tool: its sketch settings are held; the host calls its handlers.
using System.Threading.Tasks;
using System.Windows.Input;
using ArcGIS.Core.Geometry;
using ArcGIS.Desktop.Framework.Contracts;

namespace ArcGIS.Desktop.Mapping {
	public abstract class MapTool : PlugIn {
		public bool IsSketchTool { get; set; }

		public SketchGeometryType SketchType { get; set; }

		public SketchOutputMode SketchOutputMode { get; set; }

		public bool UseSnapping { get; set; }

		public Cursor Cursor { get; set; }

		protected virtual Task OnToolActivateAsync(bool hasMapViewChanged) => Task.CompletedTask;

		protected virtual Task OnToolDeactivateAsync(bool hasMapViewChanged) => Task.CompletedTask;

		// The host's calls as the tool becomes, or stops being, the current one (the map view unchanged).
		internal Task Activate() => OnToolActivateAsync(false);

		internal Task Deactivate() => OnToolDeactivateAsync(false);

		protected virtual void OnToolMouseDown(MapViewMouseButtonEventArgs e) {
		}

		protected virtual void OnToolMouseMove(MapViewMouseEventArgs e) {
		}

		protected virtual void OnToolMouseUp(MapViewMouseButtonEventArgs e) {
		}

		protected virtual Task<bool> OnSketchCompleteAsync(Geometry geometry) => Task.FromResult(false);
	}
}
