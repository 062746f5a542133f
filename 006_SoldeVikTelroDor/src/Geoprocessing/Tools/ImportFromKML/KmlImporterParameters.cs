/*
 * Holds the input settings of the KML import as a plain mutable property bag. Each property reads
 * and writes its own backing field with no validation, defaults or cross-checks, so a caller can
 * fill it in any order. Every unset value keeps its type default: null for the strings, the
 * workspace and the array, and false for the four flags.
 */
using SoldeVik.TelroDor.Geoprocessing.Data;

namespace SoldeVik.TelroDor.Geoprocessing.Tools.ImportFromKML
{
    /// <summary>
    /// Provides access to the parameters of the ImportFromKML.
    /// </summary>
    public class KmlImporterParameters
    {
        /// <summary>
        /// Only the string is stored here; neither the path's form nor the file's existence is
        /// checked when it is set.
        /// </summary>
        private string filePath;

        /// <summary>
        /// Gets or sets the value of the FilePath parameter.
        /// </summary>
        public string FilePath
        {
            get => filePath;
            set => filePath = value;
        }

        private GPWorkspaceInfo outputStorage;

        /// <summary>
        /// Gets or sets the value of the OutputStorage parameter.
        /// </summary>
        public GPWorkspaceInfo OutputStorage
        {
            get => outputStorage;
            set => outputStorage = value;
        }

        private string outputDatasetName;

        /// <summary>
        /// Gets or sets the value of the OutputDatasetName parameter.
        /// </summary>
        public string OutputDatasetName
        {
            get => outputDatasetName;
            set => outputDatasetName = value;
        }

        /// <summary>
        /// Arrays are reference types, so the array is kept by reference. Changes a caller later
        /// makes to its elements are seen through Fields without setting it again.
        /// </summary>
        private FixedAttribute[] fields;

        /// <summary>
        /// Gets or sets the value of the Fields parameter.
        /// </summary>
        public FixedAttribute[] Fields
        {
            get => fields;
            set => fields = value;
        }

        private bool keepAttributes;

        /// <summary>
        /// Gets or sets the value of the KeepAttributes parameter.
        /// </summary>
        public bool KeepAttributes
        {
            get => keepAttributes;
            set => keepAttributes = value;
        }

        /// <summary>
        /// Like the other flags it starts false, so an importer reading it gets false unless a
        /// caller sets it explicitly.
        /// </summary>
        private bool keepZ;

        /// <summary>
        /// Gets or sets the value of the KeepZ parameter.
        /// </summary>
        public bool KeepZ
        {
            get => keepZ;
            set => keepZ = value;
        }

        private bool importVisiblePlacemarksOnly;

        /// <summary>
        /// Gets or sets the value of the ImportVisiblePlacemarksOnly parameter.
        /// </summary>
        public bool ImportVisiblePlacemarksOnly
        {
            get => importVisiblePlacemarksOnly;
            set => importVisiblePlacemarksOnly = value;
        }

        private bool splitByFolders;

        /// <summary>
        /// Gets or sets the value of the SplitByFolders parameter.
        /// </summary>
        public bool SplitByFolders
        {
            get => splitByFolders;
            set => splitByFolders = value;
        }

        /// <summary>
        /// Kept as a plain string, so nothing here parses it, checks its format or ties it to a
        /// coordinate system.
        /// </summary>
        private string extent;

        /// <summary>
        /// Gets or sets the value of the Extent parameter.
        /// </summary>
        public string Extent
        {
            get => extent;
            set => extent = value;
        }
    }
}
