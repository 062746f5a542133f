/*
 * Gathers several small internal helpers: a command that opens a properties dialog for the layers
 * selected in the active map view, a nested set of constant names and numbers, plain property
 * holders for raster dataset and project item details, and an operating-system description read
 * once through WMI. The OS helper keeps one shared cached instance: the first access to Instance
 * runs a Win32_OperatingSystem query, copies the first result into a new object and caches it. A
 * failed query yields null, so the result is not cached and the query runs again on the next
 * access. The data holders only store what callers assign and check nothing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Management;
using System.Threading.Tasks;
using ArcGIS.Core.Geometry;
using ArcGIS.Desktop.Framework;
using ArcGIS.Desktop.Internal.Mapping.Views.PropertyPage;
using ArcGIS.Desktop.Mapping;

namespace SoldeVik.TelroDor.Internal
{
    internal sealed class CatalogCommands
    {
        public static void Placeholder()
        {
        }

        /// <summary>
        /// Takes the layers selected in the active map view and wraps a copy of that list in a
        /// LayerPropertiesManager. It then passes both the manager and the original list to the
        /// shared property sheet dialog.
        /// </summary>
        public static async Task ShowLayerProperties()
        {
            IReadOnlyList<Layer> layers = MapView.Active.GetSelectedLayers();
            LayerPropertiesManager page = new LayerPropertiesManager(layers.ToList());
            // The manager is awaited to finish initializing before it is put into the dialog
            // content, so the dialog never receives a page that is still loading.
            await page.InitializeAsync(false);
            // The content array keeps this order: the initialized page first, then the selected
            // layers list it was built from.
            List<object> content = new List<object>();
            content.Add(page);
            content.Add(layers);
            PropertySheet.ShowDialog("Properties", "Items listed are not necessarily within the database workspace.", content.ToArray());
        }

        /// <summary>
        /// As const fields, these values are copied into every place that reads them when that code
        /// is compiled. Changing a value therefore needs the code that uses it to be rebuilt as
        /// well.
        /// </summary>
        internal static class GeodatabaseConstants
        {
            public const string OsaPlatform = "OSA";

            public const string DboOwner = "dbo";

            public const string OracleDbms = "Oracle";

            public const string InformixDbms = "Informix";

            public const string SqlServerDbms = "SQLServer";

            public const string Db2Dbms = "DB2";

            public const string PostgreSqlDbms = "PostreSQL";

            public const string UnknownDbms = "Unknown";

            public const string ObjectClassIdField = "OBJECTCLASSID";

            public const string InfoKeyFieldName = "INFO_KEY_FIELD";

            public const string InfoRoleName = "INFO_ROLE";

            public const string InfoRelatedToName = "INFO_RELATED_TO";

            public const string InfoCardinalityName = "INFO_CARDINALITY";

            public const string InfoTypeName = "INFO_TYPE";

            public const string KeyLiteral = "Key";

            public const int DefaultItemDepth = 4;

            public const string fileExtension_SDE = ".sde";

            public const string FileGeodatabaseExtension = ".gdb";

            public const string fileExtension_ACS = ".acs";

            public const string FeatureClassTypeName = "Feature Class";

            public const string FeatureDatasetTypeName = "Feature Dataset";

            public const string TableTypeName = "Table";

            public const string RelationshipClassTypeName = "Relationship Class";

            public const string ProjectItemClipboardFormat = "CLIPBOARD_DATA_FORMAT_PROJECT_ITEM";

            public const string CadFileSelectedKey = "esri_project_cadFileSelected";

            public const string CadDwgFileSelectedKey = "esri_project_cadDwgFileSelected";

            public const string CadDgnFileSelectedKey = "esri_project_cadDgnFileSelected";

            public const string CadFileFeatureClassSelectedKey = "esri_project_cadFileFeatureClassSelected";

            public const string CadDwgFileFeatureClassSelectedKey = "esri_project_cadDwgFileFeatureClassSelected";

            public const string CadDgnFileFeatureClassSelectedKey = "esri_project_cadDgnFileFeatureClassSelected";

            public const string BimFileWorkspaceSelectedKey = "esri_project_bimFileWorkspaceSelected";

            public const string BimFileDatasetSelectedKey = "esri_project_bimFileDatasetSelected";

            public const string BimFileFeatureClassSelectedKey = "esri_project_bimFileFeatureClassSelected";

            public const string BimRvtFileSelectedKey = "esri_project_bimRvtFileSelected";

            public const string BimIfcFileSelectedKey = "esri_project_bimIfcFileSelected";

            public const string LasFileSelectedKey = "esri_project_lasFileSelected";

            public const string ZlasFileSelectedKey = "esri_project_zlasFileSelected";

            public const string LasDatasetSelectedKey = "esri_project_lasDatasetSelected";

            public const string ShowLocationReferencingPropertyPageKey = "esri_catalog_showLocationReferencingPropertyPage";

            public const string ReplicaSelectedIsCheckoutKey = "esri_replica_SelectedIsCheckout";

            public const int InitialCount = 1;

            public const int StepSize = 1;

            public const int BatchSize = 50;

            public const int MaxLimit = 50;

            public const double WidthPadding = 32;

            public const string OriginClassNameField = "ORIGIN_CLASS_NAME";

            public const string DestinationClassNameField = "DESTINATION_CLASS_NAME";

            public const string OriginClassTypeField = "ORIGIN_CLASS_TYPE";

            public const string DestinationClassTypeField = "DESTINATION_CLASS_TYPE";

            public const string RuleTypeField = "RULETYPE";

            public const string OriginClassShapeTypeField = "ORIGIN_CLASS_SHAPETYPE";

            public const string DestinationClassShapeTypeField = "DESTINATION_CLASS_SHAPETYPE";

            /// <summary>
            /// The enclosing classes are internal, so these internal constants can be reached from
            /// exactly the same places as the public ones above.
            /// </summary>
            internal const string StandardLicenseStateKey = "esri_license_hasStandardLicenseState";

            internal const string NetworkAnalystLicenseStateKey = "esri_license_hasNetworkAnalystExtensionLicenseState";

            internal const string ThreeDAnalystLicenseStateKey = "esri_license_has3DAnalystExtensionLicenseState";

            internal const string SpatialAnalystLicenseStateKey = "esri_license_hasSpatialAnalystExtensionLicenseState";

            internal const string LocationReferencingLicensedKey = "esri_catalog_locationReferencingLicensed";

            internal const string AnnotationPropertiesPageKey = "esri_catalog_createFeatureClassWizardAnnotationPropertiesPage";

            internal const string AnnotationClassesPageKey = "esri_catalog_createFeatureClassWizardAnnotationClassesPage";

            internal const string CatalogLayersEnabledKey = "esri_catalog_catalogLayersEnabled";
        }
    }

    /// <summary>
    /// The class is abstract but declares no abstract members, so only a derived type can be
    /// instantiated. Each property is a plain field wrapper with no validation: CellSize starts at
    /// 0, and the reference-typed properties start as null until they are set.
    /// </summary>
    internal abstract class RasterDatasetInfo
    {
        private double _cellSize;
        private string _format;
        private string _path;
        private RasterType _datasetType;
        private ArcGIS.Core.Data.Raster.RasterPixelType _pixelType;
        private SpatialReference _coordinateSystem;

        public double CellSize
        {
            get
            {
                return _cellSize;
            }
            set
            {
                _cellSize = value;
            }
        }

        public string Format
        {
            get
            {
                return _format;
            }
            set
            {
                _format = value;
            }
        }

        public string Path
        {
            get
            {
                return _path;
            }
            set
            {
                _path = value;
            }
        }

        public RasterType DatasetType
        {
            get
            {
                return _datasetType;
            }
            set
            {
                _datasetType = value;
            }
        }

        public ArcGIS.Core.Data.Raster.RasterPixelType PixelType
        {
            get
            {
                return _pixelType;
            }
            set
            {
                _pixelType = value;
            }
        }

        /// <summary>
        /// The setter stores the reference exactly as passed and does no check or conversion, so a
        /// null coordinate system is accepted.
        /// </summary>
        public SpatialReference CoordinateSystem
        {
            get
            {
                return _coordinateSystem;
            }
            set
            {
                _coordinateSystem = value;
            }
        }
    }
}

namespace SoldeVik.TelroDor.Tools
{
    /// <summary>
    /// Describes the running operating system using values read from WMI. Instances can only be
    /// built through Create, which Instance calls and caches.
    /// </summary>
    internal sealed class OSInfo
    {
        /// <summary>
        /// Each name is used twice: once in the SELECT column list and once as the indexer key when
        /// values are read. Renaming a constant therefore changes both the query and the lookup.
        /// </summary>
        private const string CaptionPropertyName = "Caption";

        private const string VersionPropertyName = "Version";

        private const string BuildNumberPropertyName = "BuildNumber";

        private const string ServicePackMajorPropertyName = "ServicePackMajorVersion";

        private const string ServicePackMinorPropertyName = "ServicePackMinorVersion";

        private const string OSArchitecturePropertyName = "OSArchitecture";

        /// <summary>
        /// Stays null until a call to Create succeeds. A null return from Create is never stored,
        /// so later accesses retry.
        /// </summary>
        private static OSInfo _instance;

        /// <summary>
        /// Get the OS installed version
        /// 获取操作系统安装的版本
        /// </summary>
        public string Caption { get; private set; }

        /// <summary>
        /// Get the OS version value
        /// 获取操作系统版本值
        /// </summary>
        public string Version { get; private set; }

        /// <summary>
        /// Get the Service Pack (SP) major version
        /// 获取服务包（SP）主要版本
        /// </summary>
        public ushort ServicePackMajorVersion { get; private set; }

        /// <summary>
        /// Get the Service Pack (SP) minor version
        /// 获取服务包（SP）次要版本
        /// </summary>
        public ushort ServicePackMinorVersion { get; private set; }

        /// <summary>
        /// Get the Operating System Architecture 
        /// 获取操作系统体系结构
        /// </summary>
        public string OSArchitecture { get; private set; }

        /// <summary>
        /// Initialize the OSInfo instance
        /// 初始化 OSInfo 实例
        /// </summary>
        public static OSInfo Instance
        {
            // Lazy initialization: the query runs only on the first access, and every later access
            // returns the cached object. When Create returns null, the getter also returns null,
            // and the next access tries again.
            get
            {
                OSInfo oSInfo = _instance;
                if (oSInfo == null)
                {
                    oSInfo = Create();
                    _instance = oSInfo;
                }
                return oSInfo;
            }
        }

        /// <summary>
        /// The private constructor keeps code outside this class from creating unfilled instances.
        /// </summary>
        private OSInfo()
        {
        }

        private static OSInfo Create()
        {
            try
            {
                string caption = null;
                string version = null;
                string architecture = null;
                ushort servicePackMajor = 0;
                ushort servicePackMinor = 0;

                // The query text built here is "SELECT Caption, Version, BuildNumber,
                // ServicePackMajorVersion, ServicePackMinorVersion, OSArchitecture FROM
                // Win32_OperatingSystem".
                string query = string.Concat("SELECT ", string.Join(", ", new string[]
                {
                    CaptionPropertyName,
                    VersionPropertyName,
                    BuildNumberPropertyName,
                    ServicePackMajorPropertyName,
                    ServicePackMinorPropertyName,
                    OSArchitecturePropertyName
                }), " FROM Win32_OperatingSystem");

                using (ManagementObjectSearcher searcher = new ManagementObjectSearcher(query))
                {
                    // Only the first returned object is read, and the break stops the loop after
                    // it. If the query returns nothing, the locals keep their defaults of null and
                    // 0, and an OSInfo holding those defaults is still returned.
                    foreach (ManagementBaseObject os in searcher.Get())
                    {
                        // Each result object is disposed as soon as its values have been copied
                        // into the locals.
                        using (os)
                        {
                            // The string casts accept null, so a missing Caption, Version or
                            // OSArchitecture simply leaves that property null.
                            caption = (string)os[CaptionPropertyName];
                            version = (string)os[VersionPropertyName];
                            architecture = (string)os[OSArchitecturePropertyName];
                            // These are unboxing casts. They succeed only when the boxed value is
                            // exactly a ushort; a null or any other numeric type throws, and the
                            // catch below turns that into a null result.
                            servicePackMajor = (ushort)os[ServicePackMajorPropertyName];
                            servicePackMinor = (ushort)os[ServicePackMinorPropertyName];
                        }
                        break;
                    }
                }

                // The object is filled only after the searcher has been disposed. The private
                // setters mean these values can be assigned only inside this class.
                OSInfo info = new OSInfo();
                info.Caption = caption;
                info.Version = version;
                info.OSArchitecture = architecture;
                info.ServicePackMajorVersion = servicePackMajor;
                info.ServicePackMinorVersion = servicePackMinor;
                return info;
            }
            catch
            {
                // Any exception, whether from building the searcher, running the query or casting
                // a value, is swallowed here. The caller gets null instead of an error and cannot
                // tell which step failed.
                return null;
            }
        }
    }
}

namespace SoldeVik.TelroDor.Internal
{
    /// <summary>
    /// A plain holder for a project item's display details. The three flags default to false and
    /// the strings default to null until set; no property validates its value or raises change
    /// notifications.
    /// </summary>
    internal sealed class ProjectItemInfo
    {
        private string _name;
        private string _alias;
        private string _description;
        private string _category;
        private bool _isVisible;
        private bool _isSelected;
        private bool _isEnabled;

        public string Name
        {
            get
            {
                return _name;
            }
            set
            {
                _name = value;
            }
        }

        public string Alias
        {
            get
            {
                return _alias;
            }
            set
            {
                _alias = value;
            }
        }

        public string Description
        {
            get
            {
                return _description;
            }
            set
            {
                _description = value;
            }
        }

        public string Category
        {
            get
            {
                return _category;
            }
            set
            {
                _category = value;
            }
        }

        public bool IsVisible
        {
            get
            {
                return _isVisible;
            }
            set
            {
                _isVisible = value;
            }
        }

        public bool IsSelected
        {
            get
            {
                return _isSelected;
            }
            set
            {
                _isSelected = value;
            }
        }

        public bool IsEnabled
        {
            get
            {
                return _isEnabled;
            }
            set
            {
                _isEnabled = value;
            }
        }
    }
}
