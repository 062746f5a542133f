namespace SoldeVik.TelroDor.Internal
{
    using ArcGIS.Core.Data;
    using ArcGIS.Desktop.Core.Geoprocessing;
    using ArcGIS.Desktop.Mapping;
    using System.Collections.Generic;
    using System.Linq;
    using System.Threading;
    using System.Threading.Tasks;
    using SoldeVik.TelroDor.Properties;

    /// <summary>
    /// Methods to run core geoprocessing Tools and read their output. 
    /// </summary>
    internal static partial class GeoprocessingHelpers
    {
        /// <summary>
        /// Executes the Add Field geoprocessing tool on the table's path and returns the tool result.
        /// </summary>
        /// <param name="table">The table, e.g. FeatureClass or Table.</param>
        /// <param name="name">The name of the field.</param>
        /// <param name="type">The field type. OID, Geometry and XML are not supported.</param>
        /// <param name="precision">The number of digits allowed in a numeric field.</param>
        /// <param name="scale">The number of digits allowed to the right of the decimal point of a numeric field.</param>
        /// <param name="length">The length of a text field.</param>
        /// <param name="alias">The field alias.</param>
        /// <param name="isNullable">Indicates whether the field can contain a null value.</param>
        /// <param name="isRequired">Indicates whether the field must have a valid value or if it can be left empty.</param>
        /// <param name="domain">The domain to be assigned to the field.</param>
        /// <param name="cancellationToken">to gracefully abort the excution of the tool.</param>
        /// <returns>IGPResult from the tools execution.</returns>
        /// <exception cref="XToolsException"></exception>
        /// <seealso href="https://pro.arcgis.com/en/pro-app/latest/tool-reference/data-management/add-field.htm">Add Field</seealso>
        internal static async Task<IGPResult> AddField(
          this Table table,
          string name,
          FieldType type,
          int precision = 0,
          int scale = 0,
          int length = 0,
          string alias = "",
          bool isNullable = true,
          bool isRequired = false,
          string domain = "",
          CancellationToken? cancellationToken = null)
        {
            ArgumentGuard.NotNull(table, nameof(table));
            return await AddField(
              table.GetPath(),
              name,
              type,
              precision,
              scale,
              length,
              alias,
              isNullable,
              isRequired,
              domain,
              cancellationToken);
        }

        /// <summary>
        /// Executes the Add Field geoprocessing tool and returns the tool result.
        /// A GlobalID field is added with its own tool.
        /// </summary>
        /// <param name="table">The input table or its path.</param>
        /// <param name="name">The name of the field.</param>
        /// <param name="type">The field type. OID, Geometry and XML are not supported.</param>
        /// <param name="precision">The number of digits allowed in a numeric field.</param>
        /// <param name="scale">The number of digits allowed to the right of the decimal point of a numeric field.</param>
        /// <param name="length">The length of a text field.</param>
        /// <param name="alias">The field alias.</param>
        /// <param name="isNullable">Indicates whether the field can contain a null value.</param>
        /// <param name="isRequired">Indicates whether the field must have a valid value or if it can be left empty.</param>
        /// <param name="domain">The domain to be assigned to the field.</param>
        /// <param name="cancellationToken">to gracefully abort the excution of the tool.</param>
        /// <returns>IGPResult from the tools execution.</returns>
        /// <exception cref="XToolsException"></exception>
        internal static async Task<IGPResult> AddField(
          object table,
          string name,
          FieldType type,
          int precision,
          int scale,
          int length,
          string alias,
          bool isNullable,
          bool isRequired,
          string domain,
          CancellationToken? cancellationToken)
        {
            string Tool = ToolNames.AddField;
            ArgumentGuard.NotNull(name, nameof(name));
            if (name.Length == 0)
                throw new System.ArgumentException(Properties.Resources.ExParameterNotSet, nameof(name));
            IReadOnlyList<string> parameters;
            switch (type)
            {
                case FieldType.OID:
                case FieldType.Geometry:
                case FieldType.XML:
                    throw new System.ArgumentException(Properties.Resources.ExTypeNotSupported, nameof(type));
                case FieldType.GlobalID:
                    parameters = Geoprocessing.MakeValueArray(table);
                    return await Geoprocessing.ExecuteToolAsync(
                      ToolNames.SelectLayerTool,
                      parameters,
                      null,
                      cancellationToken,
                      null,
                      GPExecuteToolFlags.None);
                case FieldType.SmallInteger:
                case FieldType.Integer:
                case FieldType.Single:
                case FieldType.Double:
                case FieldType.String:
                case FieldType.Date:
                case FieldType.Blob:
                case FieldType.Raster:
                case FieldType.GUID:
                case FieldType.BigInteger:
                case FieldType.DateOnly:
                case FieldType.TimeOnly:
                case FieldType.TimestampOffset:
                    break;
                default:
                    throw new System.ArgumentException(Properties.Resources.ExTypeNotSupported, nameof(type));
            }
            parameters = Geoprocessing.MakeValueArray(
              table,
              name,
              type.ToDisplayName(precision),
              precision.ToString(),
              scale.ToString(),
              length.ToString(),
              alias,
              isNullable ? Properties.Resources.True : Properties.Resources.False,
              isRequired ? Properties.Resources.True : Properties.Resources.False,
              domain);
            return await Geoprocessing.ExecuteToolAsync(
              Tool,
              parameters,
              null,
              cancellationToken,
              null,
              GPExecuteToolFlags.None);
        }

        /// <summary>
        /// Executes the Add Fields geoprocessing tool and returns the tool result.
        /// Fields of type OID, Geometry, GlobalID and XML are skipped.
        /// </summary>
        /// <param name="table">The path of the table or table view.</param>
        /// <param name="fields">The field definitions.</param>
        /// <param name="cancellationToken">to gracefully abort the excution of the tool.</param>
        /// <returns>The Tools result.</returns>
        /// <seealso href="https://pro.arcgis.com/en/pro-app/latest/tool-reference/data-management/add-fields.htm">Add Fields</seealso>
        internal static async Task<IGPResult> AddFields(string table, FieldDefinition[] fields, CancellationToken? cancellationToken = null)
        {
            var description = string.Join(";", fields
              .Where(a => a.FieldType != FieldType.OID
                && a.FieldType != FieldType.Geometry
                && a.FieldType != FieldType.GlobalID
                && a.FieldType != FieldType.XML)
              .Select(a => (string)a));
            var parameters = Geoprocessing.MakeValueArray(table, description);
            return await Geoprocessing.ExecuteToolAsync(
              ToolNames.AddFields,
              parameters,
              null,
              cancellationToken,
              null,
              GPExecuteToolFlags.None);
        }

        /// <summary>
        /// Runs the tool with the feature layer as its only input.
        /// </summary>
        /// <param name="featureLayer"></param>
        /// <exception cref="XToolsException"></exception>
        internal static async Task<IGPResult> MakeFeatureLayer(this FeatureLayer featureLayer)
        {
            string tool = ToolNames.ImportDomainTool;
            if (featureLayer == null)
                throw new GPException($"{nameof(featureLayer)}");
            return await Geoprocessing.ExecuteToolAsync(tool, Geoprocessing.MakeValueArray(featureLayer), null, null, null, GPExecuteToolFlags.None);
        }

        /// <summary>
        /// Runs the tool with the feature class as its only input.
        /// </summary>
        /// <param name="featureClass"></param>
        /// <exception cref="XToolsException"></exception>
        internal static async Task<IGPResult> RecalculateFeatureClassExtent(this FeatureClass featureClass)
        {
            string tool = ToolNames.ImportDomainTool;
            if (featureClass == null)
                throw new GPException($"{nameof(featureClass)}");
            return await Geoprocessing.ExecuteToolAsync(tool, Geoprocessing.MakeValueArray(featureClass), null, null, null, GPExecuteToolFlags.None);
        }
    }
}
