using System;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using ArcGIS.Core.Data;

namespace SoldeVik.TelroDor.Internal
{
    /// <summary>
    /// Output location helpers the tools call as <c>Utils</c> (only the members called).
    /// </summary>
    internal static class Utils
    {
        /// <summary>Separates a dataset's name from the message about it.</summary>
        public const string MessageSeparator = ": ";

        // The host's field types in the five groups FieldTypeSets tests (IsGroup1FieldType ... IsGroup5FieldType), in the order the
        // other version of that class (XtFieldTypeSets) names its groups: text, numbers, numbers with a scale, long integers, integers.
        public static readonly ArcGIS.Core.Data.FieldType[] FieldsToBlack = { ArcGIS.Core.Data.FieldType.String };

        public static readonly ArcGIS.Core.Data.FieldType[] FieldsToYellow =
        {
            ArcGIS.Core.Data.FieldType.SmallInteger, ArcGIS.Core.Data.FieldType.Integer, ArcGIS.Core.Data.FieldType.BigInteger,
            ArcGIS.Core.Data.FieldType.Single, ArcGIS.Core.Data.FieldType.Double,
        };

        public static readonly ArcGIS.Core.Data.FieldType[] FieldsToGreen = { ArcGIS.Core.Data.FieldType.Single, ArcGIS.Core.Data.FieldType.Double };

        public static readonly ArcGIS.Core.Data.FieldType[] FieldsToRed = { ArcGIS.Core.Data.FieldType.Integer, ArcGIS.Core.Data.FieldType.BigInteger };

        public static readonly ArcGIS.Core.Data.FieldType[] Group5FieldTypes =
        {
            ArcGIS.Core.Data.FieldType.SmallInteger, ArcGIS.Core.Data.FieldType.Integer, ArcGIS.Core.Data.FieldType.BigInteger,
        };

        /// <summary>
        /// Whether the folder, file, geodatabase or feature dataset at the path exists.
        /// </summary>
        public static Task<bool> ItemExistsAsync(string path)
        {
            return DatasetUtilities.RunOnQueuedTask(() =>
            {
                if (string.IsNullOrWhiteSpace(path))
                    return false;
                if (Directory.Exists(path) || File.Exists(path))
                    return true;

                string workspacePath = null, geodatabaseName = null, featureDatasetName = null;
                SplitWorkspacePath(path, ref workspacePath, ref geodatabaseName, ref featureDatasetName);
                if (string.IsNullOrEmpty(geodatabaseName) || string.IsNullOrEmpty(featureDatasetName))
                    return false;

                using var geodatabase = DatasetUtilities.OpenGeodatabase(workspacePath);
                return geodatabase != null && geodatabase.GetDefinitions<FeatureDatasetDefinition>()
                    .Any(d => string.Equals(d.GetName(), featureDatasetName, StringComparison.OrdinalIgnoreCase));
            });
        }

        /// <summary>
        /// Splits an output location into the workspace path (the geodatabase where there is one), the geodatabase's name and
        /// the feature dataset's name (null where the location has none).
        /// </summary>
        public static void SplitWorkspacePath(string path, ref string workspacePath, ref string geodatabaseName, ref string featureDatasetName)
        {
            workspacePath = path;
            geodatabaseName = null;
            featureDatasetName = null;
            if (string.IsNullOrEmpty(path))
                return;

            string location = path.TrimEnd(DatasetHelpers.PathSeparators);
            string parent = Path.GetDirectoryName(location);
            if (IsGeodatabasePath(location))
            {
                workspacePath = location;
                geodatabaseName = Path.GetFileName(location);
            }
            else if (IsGeodatabasePath(parent))
            {
                workspacePath = parent;
                geodatabaseName = Path.GetFileName(parent);
                featureDatasetName = Path.GetFileName(location);
            }
            else
            {
                workspacePath = location;
            }
        }

        private static bool IsGeodatabasePath(string path)
        {
            string extension = Path.GetExtension(path ?? string.Empty);
            return string.Equals(extension, DatasetHelpers.GdbExtension, StringComparison.OrdinalIgnoreCase) ||
                   string.Equals(extension, DatasetHelpers.SdeExtension, StringComparison.OrdinalIgnoreCase);
        }
    }
}
