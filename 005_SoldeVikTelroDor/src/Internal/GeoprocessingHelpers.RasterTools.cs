/*
 * Builds positional argument lists for geoprocessing tools and hands each list to
 * InstanceHolder41211.duby, along with a ToolNames key, an optional cancellation token, execution
 * flags and a name string, then returns the IGPResult it yields. Every tool method here follows
 * that path, and they share no state, so they can be called in any order. Values become strings
 * before the call. Some are wrapped in double quotes and some get a keyword prefix. Optional ones
 * become "#" or an empty string, or are left out, depending on the method. ToDisplayName is the
 * only helper called from another method here: it turns a pixel type into the label used when
 * creating a raster dataset.
 */
using System;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using System.Threading;
using System.Collections.Generic;
using ArcGIS.Core.Data;
using ArcGIS.Core.Data.Raster;
using ArcGIS.Core.Geometry;
using ArcGIS.Desktop.Core.Geoprocessing;
using ArcGIS.Desktop.Mapping;
using SoldeVik.TelroDor.Enums;

namespace SoldeVik.TelroDor.Internal
{
    internal static partial class GeoprocessingHelpers
    {
        /// <summary>
        /// Sends all nine values in a fixed order and omits none. The raster, cell size and spatial
        /// reference are quoted. Each nullable boolean becomes lowercase text after a keyword, so
        /// true gives "ROTATION true" and null leaves the keyword followed by a space. A null
        /// cell_registration or pyramid_resampling gives the keyword followed by empty quotes.
        /// </summary>
        private static async Task<IGPResult> ExecuteToolWithSpatialReference(object in_raster, string out_raster, string interpolation_type, object output_cellsize, bool? rotation, bool? build_multidimensional_raster, object spatial_reference, string cell_registration = null, string pyramid_resampling = null, CancellationToken? cancelToken = null, GPExecuteToolFlags flags = GPExecuteToolFlags.None)
        {
            IGPResult ret = null;

            var argsList = new List<string>
            {
                // - in_raster (Object)
                $"\"{in_raster}\"",
                // - out_raster (String)
                out_raster,
                // - interpolation_type (String)
                interpolation_type,
                // - output_cellsize (Object)
                $"\"{output_cellsize}\"",
                // - rotation (Boolean) Parameter is optional
                $"ROTATION {rotation?.ToString().ToLower()}",
                // - build_multidimensional_raster (Boolean) Parameter is optional
                $"MULTIDIMENSIONAL {build_multidimensional_raster?.ToString().ToLower()}",
                // - spatial_reference (Object)
                $"\"{spatial_reference}\"",
                // - cell_registration (String) Parameter is optional
                $"CELL_REGISTRATION \"{cell_registration}\"",
                // - pyramid_resampling (String) Parameter is optional
                $"PYRAMID_RESAMPLING \"{pyramid_resampling}\"",
                
            };

            // ConfigureAwait(false) lets the continuation run without returning to the caller's
            // synchronization context; the result is passed back unchanged.
            ret = await InstanceHolder41211.duby(ToolNames.bdit, argsList, cancelToken, flags, name: "XX_Resample_management").ConfigureAwait(false);

            return ret;
        }

        /// <summary>
        /// Null optionals are sent as "#" so the later positional slots keep their places. A
        /// non-null data_type is quoted through its ToString, while invert and nodata go through as
        /// given. The two raster paths are not quoted here.
        /// </summary>
        public static async Task<IGPResult> ExecuteSimpleToolAsync(string in_raster, string out_raster, object data_type = null, string invert = null, string nodata = null, CancellationToken? cancelToken = null, GPExecuteToolFlags flags = GPExecuteToolFlags.None)
        {
            IGPResult ret = null;

            var argsList = new List<string>
            {
                // - in_raster (RasterDataLayer)
                in_raster,
                // - out_raster (String)
                out_raster,
                // - data_type (Object) Parameter is optional
                data_type is null ? "#" : $"\"{data_type}\"",
                // - invert (String) Parameter is optional
                invert ?? "#",
                // - nodata (String) Parameter is optional
                nodata ?? "#",
                
            };

            ret = await InstanceHolder41211.duby(ToolNames.bdip, argsList, cancelToken, flags, name: "XX_RasterToASCII_Safe").ConfigureAwait(false);

            return ret;
        }

        /// <summary>
        /// Maps a pixel type to a spelled-out bit-depth label used as the quoted pixel_type
        /// argument. UNKNOWN shares the 8 Bit Unsigned Integer label with UCHAR.
        /// </summary>
        private static string ToDisplayName(this RasterPixelType value)
        {
            switch (value)
            {
                case RasterPixelType.U1:
                    return @"1 Bit Unsigned Integer";
                case RasterPixelType.U2:
                    return @"2 Bit Unsigned Integer";
                case RasterPixelType.U4:
                    return @"4 Bit Unsigned Integer";
                case RasterPixelType.UNKNOWN:
                case RasterPixelType.UCHAR:
                    return @"8 Bit Unsigned Integer";
                case RasterPixelType.CHAR:
                    return @"8 Bit Signed Integer";
                case RasterPixelType.USHORT:
                    return @"16 Bit Unsigned Integer";
                case RasterPixelType.SHORT:
                    return @"16 Bit Signed Integer";
                case RasterPixelType.ULONG:
                    return @"32 Bit Unsigned Integer";
                case RasterPixelType.LONG:
                    return @"32 Bit Signed Integer";
                case RasterPixelType.FLOAT:
                    return @"32 Bit Float";
                case RasterPixelType.DOUBLE:
                    return @"64 Bit Float";
            }

            // Reached only for a value with no case above, which falls back to the enum member's
            // own name.
            return value.ToString();
        }

        /// <summary>
        /// Unlike the other builders, this list varies in length. Scale factor, coordinate system,
        /// resampling technique and method are appended only when non-null, and they come before
        /// the input and output paths. Extent, nodata and band count always take a slot: empty when
        /// null, otherwise a keyword prefixed with # and a quoted value. For example, scale_factor
        /// 2.5, FLOAT and cell size 10 with no other optionals start the list with SCALEFACTOR 2.5,
        /// "32 Bit Float", "10".
        /// </summary>
        public static async Task<IGPResult> CreateRasterDatasetAsync(string in_raster, string out_rasterdataset, RasterPixelType pixel_type, long cell_size, double? scale_factor = null, SpatialReference output_coordinate_system = null, string method = null, object resampling_technique = null, object extent = null, object nodata = null, object number_of_bands = null, CancellationToken? cancelToken = null, GPExecuteToolFlags flags = GPExecuteToolFlags.None)
        {
            var argsList = new List<string>();

            // The property pattern binds the value only when it is non-null, so a null scale
            // factor adds no entry at all.
            if (scale_factor is { } scale_factorVar)
                argsList.Add($"SCALEFACTOR {scale_factorVar}");

            // - pixel_type (Pixel Type)
            argsList.Add($"\"{pixel_type.ToDisplayName()}\"");

            // cell_size is a long, so it is always sent as a quoted whole number.
            argsList.Add($"\"{cell_size}\"");

            // - output_coordinate_system (Spatial Reference) Parameter is optional
            if (output_coordinate_system != null)
                argsList.Add($"\"{output_coordinate_system}\"");
            // - resampling_technique (String) Parameter is optional
            if (resampling_technique != null)
                argsList.Add(resampling_technique as string);
            // - method (String) Parameter is optional
            if (method != null)
                argsList.Add(method as string);

            // These five entries are appended last, so their positions depend on how many optional
            // entries were added above.
            argsList.AddRange(new System.Collections.Generic.List<string>
            {
                // - in_raster (Object) Variable is Dataset or Raster Dataset
                $"\"{in_raster}\"",
                // - out_rasterdataset (String)
                out_rasterdataset,
                // - extent (Object) Parameter is optional
                extent is null ? string.Empty : $"#EXTENT \"{extent}\"",
                // - nodata (Object) Parameter is optional
                nodata is null ? string.Empty : $"#NODATA \"{nodata}\"",
                // - number_of_bands (Object) Parameter is optional
                number_of_bands is null ? string.Empty : $"#NUMBER_OF_BANDS \"{number_of_bands}\""
            });

            IGPResult ret = null;
            ret = await InstanceHolder41211.duby(ToolNames.bdis, argsList, cancelToken, flags, name: "XX_CopyRaster_Safe").ConfigureAwait(false);

            return ret;
        }

        /// <summary>
        /// Sends the one model string as the whole argument list, with default flags.
        /// </summary>
        public static async Task<IGPResult> RunSingleInputTool(string model, CancellationToken? cancelToken = null)
        {
            IGPResult ret = null;
            ret = await InstanceHolder41211.duby(ToolNames.bdmb, new[] { model }, cancelToken, GPExecuteToolFlags.None, name: "XX_AlterAliasName").ConfigureAwait(false);
            return ret;
        }

        public static async Task<IGPResult> ExecuteGeodatabaseTool(Geodatabase geodatabase, string defoldname, CancellationToken? cancelToken = null)
        {
            IGPResult ret = null;
            // The geodatabase object and version name are passed through InstanceHolder40611.dubm
            // to produce the argument list, instead of being formatted here.
            ret = await InstanceHolder41211.duby(ToolNames.bdmg, InstanceHolder40611.dubm(new object[] { geodatabase, defoldname }), cancelToken, GPExecuteToolFlags.None, name: "XXX_AlterVersion").ConfigureAwait(false);
            return ret;
        }

        public static async Task<IGPResult> DeleteDataset(string in_data, string data_type = null, CancellationToken? cancelToken = null)
        {
            IGPResult ret = null;
            // data_type is included even when null, so the list always holds two entries.
            ret = await InstanceHolder41211.duby(ToolNames.bdmp, new[] { in_data, data_type }, cancelToken, GPExecuteToolFlags.None, name: "XX_Delete_management").ConfigureAwait(false);

            return ret;
        }

        public static async Task<IGPResult> RunNameTool(string model, CancellationToken? cancelToken = null)
        {
            IGPResult ret = null;
            // Runs with a single argument and default flags, like RunSingleInputTool but with a
            // different tool key and name string.
            ret = await InstanceHolder41211.duby(ToolNames.bdmk, new[] { model, }, cancelToken, GPExecuteToolFlags.None, name: "XX_DropDesktopMenuItems").ConfigureAwait(false);
            return ret;
        }

        public static async Task<IGPResult> ExecuteMultiInputTool(string[] models, CancellationToken? cancelToken = null)
        {
            IGPResult ret = null;
            // Uses the same tool key as DeleteDataset but passes the caller's array as the entire
            // argument list, under a different name string.
            ret = await InstanceHolder41211.duby(ToolNames.bdmp, models, cancelToken, GPExecuteToolFlags.None, name: "XX_Delete").ConfigureAwait(false);
            return ret;
        }

        /// <summary>
        /// Not async, so the checks run when the method is called. Bad input throws from the call
        /// itself rather than from the returned task. The task from duby is returned directly, with
        /// a null name.
        /// </summary>
        public static Task<IGPResult> RunSingleItemTool(string out_workspace, CancellationToken? cancelToken = null)
        {
            // The null check comes first, so cqpi is never handed null.
            if (out_workspace == null)
                throw StaticInstanceHolder220.cqmo(nameof(out_workspace));
            // The workspace is rejected when StaticInstanceHolder256.cqpi returns 0, and the
            // message says the value cannot be empty.
            if (StaticInstanceHolder256.cqpi(out_workspace) == 0)
                throw SingletonHolder2776.cyfm("Value cannot be empty.", nameof(out_workspace));

            IReadOnlyList<string> argsList = InstanceHolder40611.dubm(new object[] { out_workspace });
            return InstanceHolder41211.duby(ToolNames.ToolParameterKey14, argsList, cancelToken, GPExecuteToolFlags.None, null);
        }

        public static async Task<IGPResult> RenameDataset(string in_data, string out_data, CancellationToken? cancelToken = null, GPExecuteToolFlags flags = GPExecuteToolFlags.None)
        {
            IGPResult ret = null;
            // Only in_data is quoted; out_data is passed as given, and flags come from the caller.
            var argsList = new List<string>
            {
                // - in_data (Object) Variable is Dataset or DatasetList
                $"\"{in_data}\"",
                // - out_data (String)
                out_data
            };

            ret = await InstanceHolder41211.duby(ToolNames.bdmq, argsList, cancelToken, flags, name: "XX_Rename_management").ConfigureAwait(false);

            return ret;
        }

        /// <summary>
        /// All four identifiers are quoted, so a null fcName or alias_name becomes a pair of empty
        /// quotes. merge_policy is quoted by its enum member name, or as empty quotes when null.
        /// </summary>
        public static async Task<IGPResult> ExecuteDomainSplitMerge(string model, string group_name, string fcName = null, string alias_name = null, DomainSplitPolicy? split_policy = null, DomainMergePolicy? merge_policy = null, CancellationToken? cancelToken = null, GPExecuteToolFlags flags = GPExecuteToolFlags.None)
        {
            IGPResult ret = null;

            string argsTemp;

            // Comparing a null nullable policy with an enum constant is false, so null, like any
            // other policy, falls to Default_Value.
            if (split_policy == DomainSplitPolicy.DOS_DUPLICATE)
                argsTemp = "Duplicate";
            else if (split_policy == DomainSplitPolicy.DOS_GEOMETRY_RATIO)
                argsTemp = "Geometry_Ratio";
            else
                argsTemp = "Default_Value";

            var argsList = new List<string>
            {
                // - model (Object) Variable is Geodatabase
                $"\"{model}\"",
                // - group_name (Object) Variable is Object
                $"\"{group_name}\"",
                // - fcName (Object) Variable is FeatureClassLayer
                $"\"{fcName}\"",
                // - alias_name (Object) Variable is Object
                $"\"{alias_name}\"",
                // - split_policy (String) Parameter is optional
                $"default \"{argsTemp}\"",
                // - merge_policy (String) Parameter is optional
                $"\"{merge_policy}\""
            };


            // The split label rides in one entry after the word default, for example default
            // "Duplicate" for DOS_DUPLICATE.
            ret = await InstanceHolder41211.duby(ToolNames.bdqa, argsList, cancelToken, flags, name: "XX_SetDomainToGdbGroup").ConfigureAwait(false);

            return ret;
        }
    }
}
