using ArcGIS.Core.Data.Raster;
using ArcGIS.Core.Geometry;
using ArcGIS.Desktop.Core.Geoprocessing;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Threading;

namespace SoldeVik.TelroDor.Internal
{
    using Geoprocessing = ArcGIS.Desktop.Core.Geoprocessing.Geoprocessing;

    /// <summary>
    /// Convenience methods for common geoprocessing tool invocations.
    /// </summary>
    internal static partial class GeoprocessingHelpers
    {
        #region Create Feature Class
        /// <summary>
        /// Create a new empty feature class.
        /// </summary>
        /// <param name="folder">The disk location of the feature class.</param>
        /// <param name="name">Name of the new feature class.</param>
        /// <param name="geometryType">Geometry type of the new features.</param>
        /// <param name="template">Defines a feature class that will supply the schema.</param>
        /// <param name="hasM">Whether to create an M dimension in the data</param>
        /// <param name="hasZ">Whether to create a Z dimension in the data</param>
        /// <param name="spatialReference">The spatial reference of the new feature class.</param>
        /// <param name="configKeyword">The configuration keyword; an empty value is passed when missing.</param>
        /// <param name="alias">The alias of the new feature class; passed only when not empty.</param>
        /// <param name="cancelToken">The cancelation token.</param>
        /// <param name="executeFlags">Geoprocessing exe flags.</param>
        public static async Task<IGPResult> CreateFeatureClass(object folder, string name, string geometryType, object template, bool? hasM, bool? hasZ, object spatialReference, string configKeyword, string alias, CancellationToken? cancelToken, GPExecuteToolFlags executeFlags)
        {
            string m;
            string z;
            if (template == null)
            {
                m = (hasM == true) ? "true" : "false";
                z = (hasZ == true) ? "true" : "false";
            }
            else
            {
                m = (hasM == true) ? "true" : ((hasM == false) ? "false" : "");
                z = (hasZ == true) ? "true" : ((hasZ == false) ? "false" : "");
            }
            var values = new List<object>(12);
            values.Add(folder);
            values.Add(name);
            values.Add(geometryType);
            values.Add(template);
            values.Add(m);
            values.Add(z);
            values.Add(spatialReference);
            values.Add(configKeyword ?? "");
            if (!string.IsNullOrEmpty(alias))
            {
                values.AddRange(new object[] { 0d, 0d, 0d });
                values.Add(alias);
            }
            var parameters = Geoprocessing.MakeValueArray(values.ToArray());

            var t = Geoprocessing.ExecuteToolAsync(ToolNames.MergeLayersTool, parameters, null, cancelToken, null, executeFlags);
            return await t;
        }
        #endregion
        #region Raster Tool
        /// <summary>
        /// Runs the raster tool with the given parameters.
        /// </summary>
        /// <param name="inputName">First tool parameter.</param>
        /// <param name="outputName">Second tool parameter.</param>
        /// <param name="noDataValue">Numeric tool parameter.</param>
        /// <param name="pixelType">The raster pixel type.</param>
        /// <param name="spatialReference">The spatial reference.</param>
        /// <param name="blockSize">Integer tool parameter.</param>
        /// <param name="compression">Text tool parameter.</param>
        /// <param name="extraOptionOne">Optional tool parameter.</param>
        /// <param name="extraOptionTwo">Optional tool parameter.</param>
        /// <param name="extraOptionThree">Optional tool parameter.</param>
        /// <param name="extraOptionFour">Optional tool parameter.</param>
        /// <param name="cancelToken">The cancelation token.</param>
        /// <param name="executeFlags">Geoprocessing execution flags.</param>
        public static async Task<IGPResult> RunRasterTool(string inputName, string outputName, double? noDataValue, RasterPixelType pixelType, SpatialReference spatialReference, long blockSize, string compression, object extraOptionOne, object extraOptionTwo, object extraOptionThree, object extraOptionFour, CancellationToken? cancelToken, GPExecuteToolFlags executeFlags)
        {
            var parameters = Geoprocessing.MakeValueArray(inputName, outputName, noDataValue, pixelType.ToString(), spatialReference, blockSize, compression, extraOptionOne, extraOptionTwo, extraOptionThree, extraOptionFour);

            var t = Geoprocessing.ExecuteToolAsync(ToolNames.ReadDomainTool, parameters, null, cancelToken, null, executeFlags);
            return await t;
        }
        #endregion
        #region Text Tool
        /// <summary>
        /// Runs the export tool with the given parameters.
        /// </summary>
        /// <param name="inputPath">The input path.</param>
        /// <param name="outputPath">The output path.</param>
        /// <param name="option">Optional tool parameter.</param>
        /// <param name="format">Text tool parameter.</param>
        /// <param name="mode">Text tool parameter.</param>
        /// <param name="cancelToken">The cancelation token.</param>
        /// <param name="executeFlags">Geoprocessing execution flags.</param>
        public static async Task<IGPResult> RunTextTool(string inputPath, string outputPath, object option, string format, string mode, CancellationToken? cancelToken, GPExecuteToolFlags executeFlags)
        {
            var parameters = Geoprocessing.MakeValueArray(inputPath, outputPath, option, format, mode);

            var t = Geoprocessing.ExecuteToolAsync(ToolNames.ExportDomainTool, parameters, null, cancelToken, null, executeFlags);
            return await t;
        }
        #endregion
        #region Single Input Tool
        /// <summary>
        /// Runs the delete tool on one path.
        /// </summary>
        /// <param name="path">The path to process.</param>
        /// <param name="cancelToken">The cancelation token.</param>
        public static async Task<IGPResult> DeleteAsync(string path, CancellationToken? cancelToken)
        {
            if (path == null) throw new ArgumentNullException(nameof(path));
            if (path.Length == 0) throw new ArgumentException($"'{nameof(path)}' cannot be null or empty.", nameof(path));

            var parameters = Geoprocessing.MakeValueArray(path, null);

            var t = Geoprocessing.ExecuteToolAsync(ToolNames.DeleteDomainTool, parameters, null, cancelToken, null, GPExecuteToolFlags.None);
            return await t;
        }
        #endregion
        #region Array Input Tool
        /// <summary>
        /// Runs the delete tool on several paths.
        /// </summary>
        /// <param name="paths">The paths to process.</param>
        /// <param name="cancelToken">The cancelation token.</param>
        public static async Task<IGPResult> RunArrayInputTool(string[] paths, CancellationToken? cancelToken)
        {
            if (paths == null) throw new ArgumentNullException(nameof(paths));
            if (paths.Length == 0) throw new ArgumentException($"'{nameof(paths)}' cannot be null or empty.", nameof(paths));

            var parameters = Geoprocessing.MakeValueArray(paths, null);

            var t = Geoprocessing.ExecuteToolAsync(ToolNames.DeleteDomainTool, parameters, null, cancelToken, null, GPExecuteToolFlags.None);
            return await t;
        }
        #endregion
        #region List Fields
        /// <summary>
        /// Runs the list fields tool with the given parameters.
        /// </summary>
        /// <param name="input1">First tool parameter.</param>
        /// <param name="input2">Second tool parameter.</param>
        /// <param name="input3">Third tool parameter.</param>
        /// <param name="cancelToken">The cancelation token.</param>
        /// <param name="executeFlags">Geoprocessing execution flags.</param>
        public static async Task<IGPResult> ListFields(string input1, string input2, string input3, CancellationToken? cancelToken, GPExecuteToolFlags executeFlags)
        {
            var parameters = Geoprocessing.MakeValueArray(input1, input2, input3);

            var t = Geoprocessing.ExecuteToolAsync(ToolNames.ListFieldsTool, parameters, null, cancelToken, null, executeFlags);
            return await t;
        }
        #endregion
    }
}
