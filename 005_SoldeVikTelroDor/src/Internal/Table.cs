using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using ArcGIS.Core.Data;
using ArcGIS.Desktop.Framework.Threading.Tasks;
using ArcGIS.Desktop.Mapping;
using SoldeVik.TelroDor.Tools.Settings;
using SoldeVik.TelroDor.Utilities;
using SoldeVik.TelroDor.Internal;
using FieldType = SoldeVik.TelroDor.Objects.Data.FieldType;

namespace SoldeVik.TelroDor.Internal
{
    /// <summary>
    /// Base class to simplify working with various table types.
    /// </summary>
    public abstract class DataSource
    {
        List<IFieldDefinition> _tableFields;
        List<IFieldDefinition> _fields;

        protected abstract List<IFieldDefinition> LoadAllFields();
        protected abstract List<IFieldDefinition> LoadFieldList();

        /// <summary>
        /// Gets the name of this Fctbl.
        /// </summary>
        public abstract string Name { get; }
        /// <summary>
        /// Gets the full path of this Fctbl.
        /// </summary>
        public abstract string GetFullPath();
        /// <summary>
        /// Gets the fields of the underlying dataset.
        /// </summary>
        public abstract List<Field> GetDatasetFields();

        internal abstract IDisplayTable DisplayTable { get; }
        internal abstract Table Table { get; }

        /// <summary>
        /// Gets the underlying table.
        /// </summary>
        internal abstract Table GetTable();

        /// <summary>
        /// Gets a list of fields of the underlying table.
        /// </summary>
        protected List<IFieldDefinition> TableFields => _tableFields ??= LoadAllFields();

        /// <summary>
        /// Gets the index of the field by name or -1.
        /// </summary>
        public int FindField(string name) =>
            Fields.FindIndex(f => f.Name.Equals(name, StringComparison.OrdinalIgnoreCase));
        /// <summary>
        /// Gets a field by index.
        /// </summary>
        public IFieldDefinition GetField(int index) => Fields[index];
        /// <summary>
        /// Gets a table field by name or null.
        /// </summary>
        public IFieldDefinition GetField(string name) => TableFields.FirstOrDefault(f => f.Name.Equals(name, StringComparison.OrdinalIgnoreCase));

        /// <summary>
        /// Returns the OID field or null.
        /// </summary>
        internal IFieldDefinition FindOidField() => TableFields.FirstOrDefault(f => f.FieldType == FieldType.OID);
        /// <summary>
        /// Returns true if an OID field exists.
        /// </summary>
        public bool HasOidField() => FindOidField() != null;
        /// <summary>
        /// Returns the OID field name or null.
        /// </summary>
        public string GetOidFieldName() => FindOidField()?.Name;

        /// <summary>
        /// Gets a list of fields in the Fctbl.
        /// </summary>
        public List<IFieldDefinition> Fields => _fields ??= LoadFieldList();

        public List<IFieldDefinition> GetFields() => Fields;

        /// <summary>
        /// Gets the layer or table of the map this source stands for, or null.
        /// </summary>
        public MapMember MapMember => DisplayTable as MapMember;

        /// <summary>
        /// Returns true if the underlying dataset is stored in files of a folder.
        /// </summary>
        public bool IsFileBased => GetTable()?.IsFileSystemDataset() == true;

        /// <summary>
        /// Maps each field of the target to the index of the field of this source that fills it (through the
        /// source name to target name map, else by name; the shape field to the shape field), -1 for none and for the object id.
        /// </summary>
        public List<int> CopyRowsTo(Table target, IDictionary<string, string> fieldMap)
        {
            var map = new List<int>();
            foreach (Field field in target.GetDefinition().GetFields())
            {
                int index = -1;
                if (field.FieldType == ArcGIS.Core.Data.FieldType.Geometry)
                    index = TableFields.FindIndex(f => f.FieldType == FieldType.Geometry);
                else if (field.FieldType != ArcGIS.Core.Data.FieldType.OID)
                {
                    string sourceName = fieldMap?.FirstOrDefault(p => string.Equals(p.Value, field.Name, StringComparison.OrdinalIgnoreCase)).Key ?? field.Name;
                    index = TableFields.FindIndex(f => f.Name.Equals(sourceName, StringComparison.OrdinalIgnoreCase));
                }
                map.Add(index);
            }
            return map;
        }

        /// <summary>
        /// Returns true if the Fctbl has an editable OID field.
        /// </summary>
        public bool IsOidEditable()
        {
            var oid = FindOidField();
            if (oid == null) return false;
            if (!oid.IsEditable) return false;

            return true;
        }
    }

    /// <summary>
    /// Wraper for Table.
    /// </summary>
    internal sealed class TableSource : DataSource
    {
        readonly Table _table;

        internal TableSource(Table table)
        {
            _table = table;
        }

        protected override List<IFieldDefinition> LoadAllFields() => [.. _table.GetFields().Select(f => f.ToFieldDefinition())];
        protected override List<IFieldDefinition> LoadFieldList() => [.. _table.GetFields().Select(f => f.ToFieldDefinition())];

        public override string Name => _table.GetName();
        public override string GetFullPath() => _table.GetDatasetFilePath();

        public override List<Field> GetDatasetFields() => [.. _table.GetDefinition().GetFields()];

        internal override IDisplayTable DisplayTable => null;
        internal override Table Table => _table;

        /// <summary>
        /// Gets the underlying Table.
        /// </summary>
        internal override Table GetTable() => _table;
    }

    /// <summary>
    /// Wraper for StandaloneTable.
    /// </summary>
    internal sealed class DisplayTableSource : DataSource
    {
        readonly IDisplayTable _standaloneTable;

        internal DisplayTableSource(IDisplayTable standaloneTable)
        {
            _standaloneTable = standaloneTable;
        }

        protected override List<IFieldDefinition> LoadAllFields() => [.. _standaloneTable.GetTable().GetFields().Select(f => f.ToFieldDefinition())];
        protected override List<IFieldDefinition> LoadFieldList() => [.. _standaloneTable.GetFields().Select(f => f.ToFieldDefinition())];

        public override string Name => ((MapMember)_standaloneTable).Name;

        public override string GetFullPath()
        {
            var table = GetTable();
            return table?.GetDatasetFilePath() ?? string.Empty;
        }

        public override List<Field> GetDatasetFields() => [.. _standaloneTable.GetTable().GetDefinition().GetFields()];

        internal override IDisplayTable DisplayTable => _standaloneTable;
        internal override Table Table => null;

        /// <summary>
        /// Gets the underlying table.
        /// </summary>
        internal override Table GetTable() => _standaloneTable.GetTable();
    }

    /// <summary>
    /// Provides extensions to simplify working with various table types.
    /// </summary>
    internal static class SourceExtensions
    {
        /// <summary>
        /// Turns a data source into a DataSource or null.
        /// </summary>
        public static DataSource ToSource(this IDataSource source)
        {
            if (source is FeatureSource2 featureSource)
            {
                var featureLayer = featureSource.Layer?.Unwrap<FeatureLayer>();
                if (featureLayer is not null)
                {
                    return new FeatureLayerSource(featureLayer);
                }
            }
            else if (source is TableSource2 tableSource)
            {
                var displayTable = tableSource.Layer?.Unwrap<IDisplayTable>();
                if (displayTable is not null)
                {
                    return new DisplayTableSource(displayTable);
                }
            }
            else if (source is FeatureClassDataSource featureClassSource)
            {
                var featureClass = featureClassSource.FeatureClass;
                if (featureClass is not null)
                {
                    return new FeatureClassSource(featureClass);
                }
            }
            else if (source is TableDataSource tableDataSource)
            {
                var table = tableDataSource.Table;
                if (table is not null)
                {
                    return new TableSource(table);
                }
            }

            return null;
        }

        /// <summary>
        /// Turns a data source into a FeatureSource or null.
        /// </summary>
        public static FeatureSource ToFeatureSource(this IDataSource source)
        {
            if (source is FeatureSource2 featureSource)
            {
                var featureLayer = featureSource.Layer?.Unwrap<FeatureLayer>();
                if (featureLayer is not null)
                {
                    return new FeatureLayerSource(featureLayer);
                }
            }
            else if (source is FeatureClassDataSource featureClassSource)
            {
                if (featureClassSource.FeatureClass is not null)
                {
                    return new FeatureClassSource(featureClassSource.FeatureClass);
                }
            }

            return null;
        }

        public async static Task<FeatureLayer> CreateLayerAsync(this FeatureSource source)
        {
            var layerContainer = MapView.Active?.Map;
            var fl = source.FeatureLayer;
            var featureClass = source.FeatureClassItem;
            if (fl is not null)
            {
                return fl; // before QueuedTask.Run
            }
            else if (featureClass is null)
            {
                return null; // before QueuedTask.Run
            }

            if (layerContainer is null)
            {
                return null; // before QueuedTask.Run
            }
            else if (!XtSingleton<BehaviorSettings>.Instance.AddOutputToMap)
            {
                return null; // before QueuedTask.Run
            }

            try
            {
                var flcp = new FeatureLayerCreationParams(featureClass);
                return await QueuedTask.Run(() => LayerFactory.Instance.CreateLayer<FeatureLayer>(flcp, layerContainer));
            }
            catch (Exception ex)
            {
                ExceptionLogger.Log(ex, "");
                throw;
            }
        }
    }
}
