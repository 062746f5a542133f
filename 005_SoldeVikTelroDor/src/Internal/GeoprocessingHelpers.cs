/*
 * Runs geoprocessing tools from code. Each wrapper builds an ordered string parameter array for
 * one tool and passes it, with an optional cancellation token and execution flags, to a shared
 * async runner that returns an IGPResult. RunTool and ExecuteToolAsync first pass their parameters
 * through a conversion call. CheckResult, LogResult and HasWarnings read a finished result:
 * CheckResult turns failures into exceptions, LogResult writes messages to the log and HasWarnings
 * reports whether any message is a warning. Array positions follow the tool's parameter order, so
 * an entry cannot be reordered or dropped without shifting every later argument.
 */
using System;
using ArcGIS.Core.Data;
using ArcGIS.Desktop.Catalog;
using ArcGIS.Desktop.Core.Geoprocessing;
using ArcGIS.Desktop.Mapping;
using ESRI.ArcGIS.ItemIndex;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Layer = ArcGIS.Desktop.Mapping.Layer;

namespace SoldeVik.TelroDor.Internal
{
    internal static partial class GeoprocessingHelpers
    {
        public static async Task<IGPResult> GetCount(DataSource dataSource, CancellationToken? cancelToken = null, GPExecuteToolFlags flags = GPExecuteToolFlags.None)
        {
            // The data source's full path is the only parameter. Awaiting here makes the task
            // complete with the IGPResult of the shared runner.
            return await RunToolAsync("GetCount_management", [dataSource.GetFullPath()], cancelToken, flags);
        }

        internal static Task<IGPResult> RunToolAsync(string toolPath, IReadOnlyList<string> parameters, CancellationToken? cancelToken = null, GPExecuteToolFlags executeFlags = GPExecuteToolFlags.None, GPToolExecuteEventHandler eventHandler = null)
        {
            // Unlike the wrappers below, this passes true as the fourth argument and forwards the
            // caller's event handler.
            return aww.duaq(toolPath, parameters, eventHandler, true, cancelToken, executeFlags);
        }

        internal static void RunTool(string toolPath, IReadOnlyList<string> parameters)
        {
            // Parameters are converted before the call, and no result is returned. A caller
            // therefore cannot pass the outcome to CheckResult.
            IReadOnlyList<string> args = InstanceHolder40611.dubm(parameters);
            InstanceHolder40711.dubo(toolPath, args, null, false, null);
        }

        internal static Task<IGPResult> ExecuteToolAsync(string toolPath, IReadOnlyList<string> parameters, GPExecuteToolFlags executeFlags = GPExecuteToolFlags.None, GPToolDialogFlags dialogFlags = (GPToolDialogFlags)17)
        {
            IReadOnlyList<string> args = InstanceHolder40611.dubm(parameters);
            // If the caller passes no dialog flags, the default value from the signature is
            // forwarded unchanged.
            return InstanceHolder40811.dubq(toolPath, args, null, null, executeFlags, dialogFlags, null);
        }

        public static void CheckResult(IGPResult results, string toolPath)
        {
            if (results == null)
            {
                throw new ArgumentNullException("results");
            }
            // A canceled result never throws here, even when it is also marked failed. Only
            // failures that were not canceled raise an exception.
            if (!results.IsCanceled && results.IsFailed)
            {
                IEnumerable<IGPMessage> messages = InstanceHolder40911.dubs(results);
                if (messages != null)
                {
                    string value = "GP tool failure: " + toolPath + " --> ";
                    // Each message text becomes its own InvalidOperationException inside the
                    // AggregateException. If the message collection is non-null but empty, the
                    // AggregateException has no inner exceptions.
                    throw new AggregateException(value, messages.Select((IGPMessage m) => new InvalidOperationException(m.Text)));
                }
                // This is reached only when the failed result yields no message collection, so a
                // single exception carries the tool path instead.
                throw new InvalidOperationException($"GP tool failure: {toolPath}, geoprocessing result {InstanceHolder41111.dubw(results)} failed");
            }
        }

        /// <summary>
        /// Writes the messages of a tool run to the log.
        /// </summary>
        public static void LogResult(IGPResult result, string toolPath)
        {
            // A null result or a null message list logs nothing and does not throw.
            if (result?.Messages == null)
                return;
            foreach (IGPMessage message in result.Messages)
                Log.Info("{0}: {1}", toolPath, message.Text);
        }

        public static bool HasWarnings(this IGPResult result)
        {
            // This returns false for a null result or null messages. It returns true as soon as
            // any one message has the Warning type.
            return result?.Messages != null && result.Messages.Any(m => m.Type == GPMessageType.Warning);
        }

        public static Task<IGPResult> ExecuteArrayToolAsync(string toolName, string[] parameters, CancellationToken? cancelToken = null, GPExecuteToolFlags flags = GPExecuteToolFlags.None)
        {
            string toolName2 = toolName;
            CancellationToken? cancelToken2 = cancelToken;
            GPExecuteToolFlags flags2 = flags;
            // The caller's array is passed through as given, with no event handler and false as
            // the fourth runner argument.
            return aww.duaq(toolName2, parameters, null, false, cancelToken2, flags2);
        }

        public static Task<IGPResult> ExecuteOnTableAsync(IDisplayTable idt, string targetFieldName, CancellationToken? cancelToken = null, GPExecuteToolFlags flags = GPExecuteToolFlags.None)
        {
            // The display table is turned into the input string for the tool's first parameter.
            string value = arf.duae(idt, false);
            string toolName = "Append_management";
            string[] array = new string[4]
            {
                value,
                targetFieldName,
                "NO_TEST",
                null
            };
            CancellationToken? cancelToken2 = cancelToken;
            GPExecuteToolFlags flags2 = flags;
            return aww.duaq(toolName, array, null, false, cancelToken2, flags2);
        }

        public static Task<IGPResult> ExecuteNamedToolAsync(string deleteFeatures, string updateSpatialIndex, CancellationToken? cancelToken = null, GPExecuteToolFlags flags = GPExecuteToolFlags.None)
        {
            string toolName = glv.dwnk(glv.dwng());
            // The two arguments are passed in the order received, followed by a null third
            // parameter.
            string[] array = new string[3] { deleteFeatures, updateSpatialIndex, null };
            CancellationToken? cancelToken2 = cancelToken;
            GPExecuteToolFlags flags2 = flags;
            return aww.duaq(toolName, array, null, false, cancelToken2, flags2);
        }

        public static Task<IGPResult> ExecuteOnLayerAsync(Layer lyr, string targetFile, CancellationToken? cancelToken = null, GPExecuteToolFlags flags = GPExecuteToolFlags.None)
        {
            string toolName = "CopyLayerFile_xtools";
            string[] array = new string[3]
            {
                arf.duae(lyr, false),
                targetFile,
                glv.cwqd(glv.dwmb(0))
            };
            CancellationToken? cancelToken2 = cancelToken;
            GPExecuteToolFlags flags2 = flags;
            return aww.duaq(toolName, array, null, false, cancelToken2, flags2);
        }

        public static Task<IGPResult> Copy(string inFeatures, string outFeatures, CancellationToken? cancelToken = null, GPExecuteToolFlags flags = GPExecuteToolFlags.None)
        {
            string toolName = glv.cwqd(glv.dwmf(68));
            // TABLE is passed as the third parameter, and the fourth is left null.
            string[] array = new string[4] { inFeatures, outFeatures, "TABLE", null };
            CancellationToken? cancelToken2 = cancelToken;
            GPExecuteToolFlags flags2 = flags;
            return aww.duaq(toolName, array, null, false, cancelToken2, flags2);
        }

        public static Task<IGPResult> ExecuteWithDescriptionAsync(string in_table, string field, string field_type = null, CancellationToken? cancelToken = null, GPExecuteToolFlags flags = GPExecuteToolFlags.None)
        {
            string toolName = glv.cwqd(glv.dwmf(19));
            // A null field_type is passed through as a null third parameter rather than being
            // omitted.
            string[] array = new string[3] { in_table, field, field_type };
            CancellationToken? cancelToken2 = cancelToken;
            GPExecuteToolFlags flags2 = flags;
            return aww.duaq(toolName, array, null, false, cancelToken2, flags2);
        }

        public static Task<IGPResult> CreateFeatureClassAsync(string in_cad_features, string out_geodatabase_feature_class, ArcGIS.Core.Geometry.GeometryType out_geometry_type, ArcGIS.Core.Geometry.SpatialReference geometry_source_reference, object form_attribute = null, bool? append_existing_cad = null, bool? constant_z = null, string ref_scale = null, string out_coor_system = null, CancellationToken? cancelToken = null, GPExecuteToolFlags flags = GPExecuteToolFlags.None)
        {
            string toolName = glv.cwqd(glv.dwmf(141));
            string[] array = new string[8]
            {
                in_cad_features,
                out_geodatabase_feature_class,
                SingletonHolder2455.cnyn(out_geometry_type),
                geometry_source_reference?.Wkt,
                gwc.cnyp(form_attribute),
                null,
                null,
                null
            };
            bool? append_existing_cad2 = append_existing_cad;
            // The last three slots start as null in the initializer and are filled here in index
            // order: the converted nullable bools at 5 and 6, then ref_scale at 7.
            array[5] = gwd.cnyt(append_existing_cad2);
            bool? constant_z2 = constant_z;
            array[6] = gwe.cnyv(constant_z2);
            array[7] = ref_scale;
            string toolName2 = toolName;
            string[] parameters = array;
            CancellationToken? cancelToken2 = cancelToken;
            GPExecuteToolFlags flags2 = flags;
            return aww.duaq(toolName2, parameters, null, false, cancelToken2, flags2);
        }
    }
}
