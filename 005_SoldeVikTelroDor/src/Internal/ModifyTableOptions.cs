/*
 * Holds the settings for a table modification run as a mutable bag of properties covering the
 * source, naming, output location, field definitions, spatial settings, copy flags, workspace,
 * filter and finalize choice. It performs no validation, every value stays exactly as set, and
 * QualifiedName is the only derived value.
 */
using ArcGIS.Core.Geometry;
using ArcGIS.Desktop.Editing;
using System.IO;

namespace SoldeVik.TelroDor.Internal
{
    internal sealed class ModifyTableOptions
    {
        private DataSource table;
        private bool useInputSelection;
        private string namePrefix;
        private string nameSuffix;
        private string outputFolder;
        private SoldeVik.TelroDor.Tools.ModifyTable.FieldDescriptorEx[] fields;
        private string alias;
        private string geometryFieldName;
        private SpatialReference spatialReference;
        private bool copyDomains;
        private bool copySubtypes;
        private bool copyDefaults;

        public DataSource Table { get => table; set => table = value; }
        public bool UseInputSelection { get => useInputSelection; set => useInputSelection = value; }
        public string NamePrefix { get => namePrefix; set => namePrefix = value; }
        public string NameSuffix { get => nameSuffix; set => nameSuffix = value; }
        public string OutputFolder { get => outputFolder; set => outputFolder = value; }
        /// <summary>
        /// Derived on each read. With NameSuffix null it returns OutputFolder unchanged; otherwise
        /// Path.Combine joins the two, so folder "out" and suffix "t" give "out\t" on Windows.
        /// NamePrefix plays no part, a rooted suffix replaces the folder, and a null OutputFolder
        /// with a non-null suffix makes Path.Combine throw.
        /// </summary>
        public string QualifiedName => NameSuffix == null ? OutputFolder : Path.Combine(OutputFolder, NameSuffix);
        public Tools.ModifyTable.FieldDescriptorEx[] Fields { get => fields; set => fields = value; }
        public string Alias { get => alias; set => alias = value; }
        public string GeometryFieldName { get => geometryFieldName; set => geometryFieldName = value; }
        public SpatialReference SpatialReference { get => spatialReference; set => spatialReference = value; }
        public bool CopyDomains { get => copyDomains; set => copyDomains = value; }
        public bool CopySubtypes { get => copySubtypes; set => copySubtypes = value; }
        public bool CopyDefaults { get => copyDefaults; set => copyDefaults = value; }
        public string Workspace { get; set; }
        public string ConfigKeyword { get; set; }
        public ArcGIS.Core.Data.QueryFilter Filter { get; set; }
        public bool FinalizeOutput { get; set; }
        public bool CopyAttachments { get; set; }
    }
}
