// Stand-in for the GIS host's SDK: runs the host's geoprocessing tools. The host's tools (management.*, analysis.*, ...) are
// not rebuilt: a run changes nothing and hands back a result with no return value and a message that says so; no tool dialog
// is shown. Values are made into the strings a tool takes. GPExecuteToolEvent is raised as a run starts and ends.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using ArcGIS.Core.Geometry;

namespace ArcGIS.Desktop.Core.Geoprocessing {
	public static class Geoprocessing {
		public static Task<IGPResult> ExecuteToolAsync(string toolPath, IEnumerable<string> values, IEnumerable<KeyValuePair<string, string>> environments = null,
			CancellationToken? cancellationToken = null, GPToolExecuteEventHandler callback = null, GPExecuteToolFlags flags = GPExecuteToolFlags.Default) {
			ArcGIS.Desktop.Core.Events.GPExecuteToolEvent.Publish(new GPExecuteToolEventArgs(toolPath, true, null));
			IGPResult result = new NotRunResult(toolPath);
			ArcGIS.Desktop.Core.Events.GPExecuteToolEvent.Publish(new GPExecuteToolEventArgs(toolPath, false, result));
			return Task.FromResult(result);
		}

		public static void OpenToolDialog(string toolPath, IEnumerable<string> values, IEnumerable<KeyValuePair<string, string>> environments = null,
			bool newWindow = false, GPToolExecuteEventHandler callback = null) {
		}

		// A value as a tool takes it: text as it is, numbers in the invariant culture, geometries as JSON, spatial references as their
		// text (or id), map members by name, items by path, lists joined with ';'.
		public static IReadOnlyList<string> MakeValueArray(params object[] arguments) => (arguments ?? new object[] { null }).Select(Value).ToList();

		private static string Value(object value) => value switch {
			null => string.Empty,
			string text => text,
			bool flag => flag ? "true" : "false",
			IFormattable number when !(value is Enum) => number.ToString(null, CultureInfo.InvariantCulture),
			ArcGIS.Core.Geometry.Geometry geometry => GeometryEngine.Instance.ExportToJson(JsonExportFlags.JsonExportDefaults, geometry),
			SpatialReference spatialReference => spatialReference.Wkt ?? spatialReference.Wkid.ToString(CultureInfo.InvariantCulture),
			ArcGIS.Desktop.Mapping.MapMember member => member.Name,
			Item item => item.Path,
			IEnumerable list => string.Join(";", list.Cast<object>().Select(Value)),
			_ => value.ToString()
		};

		private sealed class NotRunResult : IGPResult {
			public NotRunResult(string toolPath) {
				Messages = new IGPMessage[] { new Message($"The host's geoprocessing tool '{toolPath}' is not run by the stand-in.") };
			}

			public string ReturnValue => null;

			public bool IsFailed => false;

			public bool IsCanceled => false;

			public IEnumerable<IGPMessage> Messages { get; }
		}

		private sealed class Message : IGPMessage {
			public Message(string text) {
				Text = text;
			}

			public GPMessageType Type => GPMessageType.Informative;

			public int ErrorCode => 0;

			public string Text { get; }
		}
	}
}
