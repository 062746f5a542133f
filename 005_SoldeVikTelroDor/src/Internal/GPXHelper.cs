using System.Collections.Generic;
using System.IO;
using System.Threading.Tasks;
using ArcGIS.Core.Data;
using ArcGIS.Desktop.Framework.Threading.Tasks;
using SoldeVik.TelroDor.Parameters;

namespace SoldeVik.TelroDor.Internal
{
    /// <summary>
    /// The GPX file checks of Import from GPX and the default output names of the geometry types a file holds.
    /// </summary>
    internal static class GPXHelper
    {
        public static void CheckFile(string filePath)
        {
            if (!File.Exists(filePath))
                throw new FileNotFoundException(SoldeVik.TelroDor.Tools.Properties.Resources.Validation_InvalidGpxFile, filePath);
        }

        // Each geometry type's description, its default output name "<file name>_<default name>" made unique in the output datastore.
        public static Task<IDictionary<GPXGeometryTypes, ParameterDescription>> GetGeometryTypeDescriptionsAsync(string toolName, Datastore outputDatastore,
            string filePath, EnumChoiceParameter<GPXGeometryTypes> parameter, IReadOnlyDictionary<GPXGeometryTypes, string> defaultNames)
        {
            return QueuedTask.Run(() =>
            {
                string workspace = outputDatastore?.GetDatastorePath();
                string prefix = Path.GetFileNameWithoutExtension(filePath);
                IDictionary<GPXGeometryTypes, ParameterDescription> result = new Dictionary<GPXGeometryTypes, ParameterDescription>();
                foreach (GPXGeometryTypes key in parameter.Keys)
                {
                    ParameterDescription current = parameter.Descriptions != null && parameter.Descriptions.TryGetValue(key, out var d) ? d : null;
                    string baseName = $"{prefix}_{(defaultNames.TryGetValue(key, out var n) ? n : key.ToString())}";
                    string name = baseName;
                    for (int i = 1; !string.IsNullOrEmpty(workspace) && DatasetUtilities.DatasetExists(workspace, name); i++)
                        name = $"{baseName}_{i}";
                    result[key] = new ParameterDescription
                    {
                        DisplayName = current?.DisplayName,
                        Description = current?.Description,
                        DefaultFieldName = name,
                        FieldType = current?.FieldType ?? Objects.Data.FieldType.String,
                        EditingTypes = current?.EditingTypes ?? XtParameterEditingType.New
                    };
                }
                return result;
            });
        }
    }
}
