/*
 * Bundles a source's geometry type, Z flag, feature class, layer and name as independent get/set
 * properties with no logic linking them.
 */
using ArcGIS.Core.Data;
using ArcGIS.Core.Geometry;
using ArcGIS.Desktop.Mapping;
using SoldeVik.GPX;
using SoldeVik.TelroDor.Core;
using SoldeVik.TelroDor.UI.ViewModels;

namespace SoldeVik.TelroDor.Internal
{
    /// <summary>
    /// Nothing here checks that the values agree with each other. For example, GeometryType and
    /// HasZ are not derived from FeatureClass.
    /// </summary>
    sealed class FeatureSourceInfo2
    {
        private GeometryType geometryType;
        private bool hasZ;
        private FeatureClass featureClass;
        private BasicFeatureLayer featureLayer;
        private string sourceName;

        public GeometryType GeometryType
        {
            get
            {
                return geometryType;
            }

            set
            {
                geometryType = value;
            }
        }

        public bool HasZ
        {
            get
            {
                return hasZ;
            }

            set
            {
                hasZ = value;
            }
        }

        public FeatureClass FeatureClass
        {
            get
            {
                return featureClass;
            }

            set
            {
                featureClass = value;
            }
        }

        /// <summary>
        /// A layer can be set without a FeatureClass and vice versa. No setter rejects null.
        /// </summary>
        public BasicFeatureLayer FeatureLayer
        {
            get
            {
                return featureLayer;
            }

            set
            {
                featureLayer = value;
            }
        }

        public string SourceName
        {
            get
            {
                return sourceName;
            }

            set
            {
                sourceName = value;
            }
        }
    }
}
