/*
 * Holds the settings for one source, such as its wrapper, name, workspace, naming prefix and
 * suffix, and spatial reference. They are kept in mutable properties with no checks, defaults
 * beyond the type defaults, or links between them.
 */
using ArcGIS.Core.Data;

namespace SoldeVik.TelroDor.Internal
{
    /// <summary>
    /// The constructor is protected, so only derived classes can be created.
    /// </summary>
    internal abstract class SourceProperties
    {
        FeatureSource _source;
        string _name;
        string _workspacePath;
        string _featureDatasetName;
        bool _useSelection;
        bool _addSourceIdField;
        bool _isDefault;
        string _alias;
        string _prefix;
        string _suffix;
        ArcGIS.Core.Geometry.SpatialReference _crs;
        bool _isLocked;
        string _idFieldName;

        protected SourceProperties()
        { }

        public FeatureSource FeatureSource { get => _source; set => _source = value; }
        public bool UseSelection { get => _useSelection; set => _useSelection = value; }
        public string Name { get => _name; set => _name = value; }
        public string WorkspacePath { get => _workspacePath; set => _workspacePath = value; }
        public string FeatureDatasetName { get => _featureDatasetName; set => _featureDatasetName = value; }
        public bool AddSourceIdField { get => _addSourceIdField; set => _addSourceIdField = value; }
        public bool IsDefault { get => _isDefault; set => _isDefault = value; }
        public string Alias { get => _alias; set => _alias = value; }
        public string Prefix { get => _prefix; set => _prefix = value; }
        public string Suffix { get => _suffix; set => _suffix = value; }
        public ArcGIS.Core.Geometry.SpatialReference Crs { get => _crs; set => _crs = value; }
        public bool IsLocked { get => _isLocked; set => _isLocked = value; }
        /// <summary>
        /// Backed by _idFieldName; nothing here ties it to AddSourceIdField.
        /// </summary>
        public string SourceIdFieldName { get => _idFieldName; set => _idFieldName = value; }
    }
}
