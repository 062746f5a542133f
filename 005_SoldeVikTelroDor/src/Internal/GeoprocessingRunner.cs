/*
 * Runs geoprocessing operations asynchronously by building each tool's arguments with a
 * GeoprocessingToolArgs factory and passing them to GeoprocessingExecutor.ExecuteToolAsync. Every
 * call uses GPExecuteToolFlags.None and the shared dialog flags. Each call also passes a callback
 * that receives an event name and a payload. Most methods route that event to a caller-supplied
 * handler keyed by name, while RunToolAsync reacts only to the completion event. The returned task
 * finishes when the executor's task does.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using ArcGIS.Desktop.Core.Geoprocessing;
namespace SoldeVik.TelroDor.Internal
{
internal static class GeoprocessingRunner
{
/// <summary>
/// Every method in this class passes this same dialog-flag value, so editing it changes the dialog
/// behaviour of all operations at once.
/// </summary>
private const GPToolDialogFlags ToolDialogFlags = (GPToolDialogFlags)17;
/// <summary>
/// Unlike the handler-based methods, this ignores every event except the completion event, and a
/// null onCompleted makes the callback do nothing.
/// </summary>
public static async Task RunToolAsync(string input, string output, Action onCompleted = null)
{
await GeoprocessingExecutor.ExecuteToolAsync(GeoprocessingToolArgs.ForRunTool(input, output), GPExecuteToolFlags.None, ToolDialogFlags,
(string n, object o) => {
// An exception thrown by onCompleted is caught inside the callback and discarded rather than
// passed to the executor.
try
{
// The comparison ignores letter case, so an event name that differs from the constant only in case
// still triggers onCompleted.
var e = string.Equals(n, StringConstants.CompletedEventName, System.StringComparison.OrdinalIgnoreCase);
if (e)
{
if (onCompleted != null)
{
onCompleted();
}
}
}
catch (Exception)
{
}
});
}
/// <summary>
/// This uses the same tool arguments as RunToolAsync but forwards every event to a handler. Lookup
/// uses the dictionary's own key comparer, so matching is case-sensitive unless the caller built
/// the dictionary with another comparer.
/// </summary>
public static async Task RunToolWithHandlersAsync(string input, string output, Dictionary<string, Action<object>> handlers = null)
{
await GeoprocessingExecutor.ExecuteToolAsync(GeoprocessingToolArgs.ForRunTool(input, output), GPExecuteToolFlags.None, ToolDialogFlags,
(string n, object o) => {
try
{
// A null dictionary, an event name with no key, or a key mapped to null each cause the event to be
// skipped. Handler exceptions are caught below and discarded.
var p= handlers;
if (p == null)
return;
System.Action<object> q;
if(!p.TryGetValue(n, out q))
return;
if (q == null)
return;
q(o);
}
catch (Exception)
{
}
});
}
/// <summary>
/// The extra values array is passed unchanged to the ForRunToolWithArgs factory, and event routing
/// is the same as in RunToolWithHandlersAsync.
/// </summary>
public static async Task RunToolWithArgsAsync(string input, string output, string[] values = null, Dictionary<string, Action<object>> handlers = null)
{
await GeoprocessingExecutor.ExecuteToolAsync(GeoprocessingToolArgs.ForRunToolWithArgs(input, output, values), GPExecuteToolFlags.None, ToolDialogFlags,
(string n, object o) => {
try
{
var p= handlers;
if (p == null)
return;
System.Action<object> q;
if(!p.TryGetValue(n, out q))
return;
if (q == null)
return;
q(o);
}
catch (Exception)
{
}
});
}
/// <summary>
/// This differs from RunToolWithArgsAsync only in the argument factory it calls, so both methods
/// share the same handler semantics.
/// </summary>
public static async Task RunToolWithArgsAndHandlersAsync(string input, string output, string[] values = null, Dictionary<string, Action<object>> handlers = null)
{
await GeoprocessingExecutor.ExecuteToolAsync(GeoprocessingToolArgs.ForRunToolWithArgsAndHandlers(input, output, values), GPExecuteToolFlags.None, ToolDialogFlags,
(string n, object o) => {
try
{
var p= handlers;
if (p == null)
return;
System.Action<object> q;
if(!p.TryGetValue(n, out q))
return;
if (q == null)
return;
q(o);
}
catch (Exception)
{
}
});
}
/// <summary>
/// Import, align, export and spatial join share the same name-keyed handler routing and differ only
/// in the factory that builds the tool arguments.
/// </summary>
public static async Task RunImportAsync(string sourcePath, string targetPath, Dictionary<string, Action<object>> handlers = null)
{
await GeoprocessingExecutor.ExecuteToolAsync(GeoprocessingToolArgs.ForImport(sourcePath, targetPath), GPExecuteToolFlags.None, ToolDialogFlags,
(string n, object o) => {
try
{
var p= handlers;
if (p == null)
return;
System.Action<object> q;
if(!p.TryGetValue(n, out q))
return;
if (q == null)
return;
q(o);
}
catch (Exception)
{
}
});
}
public static async Task RunAlignAsync(string input, string output, Dictionary<string, Action<object>> handlers = null)
{
await GeoprocessingExecutor.ExecuteToolAsync(GeoprocessingToolArgs.ForAlign(input, output), GPExecuteToolFlags.None, ToolDialogFlags,
(string n, object o) => {
try
{
var p= handlers;
if (p == null)
return;
System.Action<object> q;
if(!p.TryGetValue(n, out q))
return;
if (q == null)
return;
q(o);
}
catch (Exception)
{
}
});
}
public static async Task RunExportAsync(string input, string output, Dictionary<string, Action<object>> handlers = null)
{
await GeoprocessingExecutor.ExecuteToolAsync(GeoprocessingToolArgs.ForExport(input, output), GPExecuteToolFlags.None, ToolDialogFlags,
(string n, object o) => {
try
{
var p= handlers;
if (p == null)
return;
System.Action<object> q;
if(!p.TryGetValue(n, out q))
return;
if (q == null)
return;
q(o);
}
catch (Exception)
{
}
});
}
public static async Task RunSpatialJoinAsync(string input, string output, Dictionary<string, Action<object>> handlers = null)
{
await GeoprocessingExecutor.ExecuteToolAsync(GeoprocessingToolArgs.ForSpatialJoin(input, output), GPExecuteToolFlags.None, ToolDialogFlags,
(string n, object o) => {
try
{
var p= handlers;
if (p == null)
return;
System.Action<object> q;
if(!p.TryGetValue(n, out q))
return;
if (q == null)
return;
q(o);
}
catch (Exception)
{
}
});
}
/// <summary>
/// Although its name lacks the Async suffix, this returns an awaitable Task like the other methods
/// and accepts several inputs in one call.
/// </summary>
public static async Task CheckGeometry(string[] inputs, Dictionary<string, Action<object>> handlers = null)
{
await GeoprocessingExecutor.ExecuteToolAsync(GeoprocessingToolArgs.ForCheckGeometry(inputs), GPExecuteToolFlags.None, ToolDialogFlags,
(string n, object o) => {
try
{
var p= handlers;
if (p == null)
return;
System.Action<object> q;
if(!p.TryGetValue(n, out q))
return;
if (q == null)
return;
q(o);
}
catch (Exception)
{
}
});
}
/// <summary>
/// This takes one input path, unlike CheckGeometry, which takes an array.
/// </summary>
public static async Task RepairGeometry(string input, Dictionary<string, Action<object>> handlers = null)
{
await GeoprocessingExecutor.ExecuteToolAsync(GeoprocessingToolArgs.ForRepairGeometry(input), GPExecuteToolFlags.None, ToolDialogFlags,
(string n, object o) => {
try
{
var p= handlers;
if (p == null)
return;
System.Action<object> q;
if(!p.TryGetValue(n, out q))
return;
if (q == null)
return;
q(o);
}
catch (Exception)
{
}
});
}
public static async Task RunMergeAsync(string[] inputs, Dictionary<string, Action<object>> handlers = null)
{
object toolArgs;
// The branch depends on the input count. For example, one path ["a"] goes to ForMergeSingle("a"),
// and an empty array passes null from FirstOrDefault. Three paths go to ForMerge with the whole
// array.
if (inputs.Length < 2)
toolArgs = GeoprocessingToolArgs.ForMergeSingle(inputs.FirstOrDefault());
else
toolArgs = GeoprocessingToolArgs.ForMerge(inputs);
await GeoprocessingExecutor.ExecuteToolAsync(toolArgs, GPExecuteToolFlags.None, ToolDialogFlags,
(string n, object o) => {
try
{
var p= handlers;
if (p == null)
return;
System.Action<object> q;
if(!p.TryGetValue(n, out q))
return;
if (q == null)
return;
q(o);
}
catch (Exception)
{
}
});
}
/// <summary>
/// The whole inputs array is handed to ForClip, and the method does not check the array's length.
/// </summary>
public static async Task RunClipAsync(string[] inputs, Dictionary<string, Action<object>> handlers = null)
{
await GeoprocessingExecutor.ExecuteToolAsync(GeoprocessingToolArgs.ForClip(inputs), GPExecuteToolFlags.None, ToolDialogFlags,
(string n, object o) => {
try
{
var p= handlers;
if (p == null)
return;
System.Action<object> q;
if(!p.TryGetValue(n, out q))
return;
if (q == null)
return;
q(o);
}
catch (Exception)
{
}
});
}
/// <summary>
/// This builds buffer arguments from a single input, with the same handler routing as the methods
/// above.
/// </summary>
public static async Task RunBufferAsync(string input, Dictionary<string, Action<object>> handlers = null)
{
await GeoprocessingExecutor.ExecuteToolAsync(GeoprocessingToolArgs.ForBuffer(input), GPExecuteToolFlags.None, ToolDialogFlags,
(string n, object o) => {
try
{
var p= handlers;
if (p == null)
return;
System.Action<object> q;
if(!p.TryGetValue(n, out q))
return;
if (q == null)
return;
q(o);
}
catch (Exception)
{
}
});
}
/// <summary>
/// This has the same shape as RunBufferAsync, and only the dissolve factory differs.
/// </summary>
public static async Task RunDissolveAsync(string input, Dictionary<string, Action<object>> handlers = null)
{
await GeoprocessingExecutor.ExecuteToolAsync(GeoprocessingToolArgs.ForDissolve(input), GPExecuteToolFlags.None, ToolDialogFlags,
(string n, object o) => {
try
{
var p= handlers;
if (p == null)
return;
System.Action<object> q;
if(!p.TryGetValue(n, out q))
return;
if (q == null)
return;
q(o);
}
catch (Exception)
{
}
});
}
}
}
