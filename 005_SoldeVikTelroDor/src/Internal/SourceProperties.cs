using ArcGIS.Core.Data;

namespace SoldeVik.TelroDor.Internal
{
    internal abstract class SourceProperties
    {
        FeatureSource _source;
        bool _isDefault;
        string _alias;
        string _prefix;
        string _suffix;
        ArcGIS.Core.Geometry.SpatialReference _crs;
        bool _isLocked;
        string _idFieldName;

        protected SourceProperties()
        { }

        public FeatureSource Source { get => _source; set => _source = value; }
        public bool IsDefault { get => _isDefault; set => _isDefault = value; }
        public string Alias { get => _alias; set => _alias = value; }
        public string Prefix { get => _prefix; set => _prefix = value; }
        public string Suffix { get => _suffix; set => _suffix = value; }
        public ArcGIS.Core.Geometry.SpatialReference Crs { get => _crs; set => _crs = value; }
        public bool IsLocked { get => _isLocked; set => _isLocked = value; }
        public string IdFieldName { get => _idFieldName; set => _idFieldName = value; }
    }
}
