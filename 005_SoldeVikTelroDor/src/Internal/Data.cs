/*
 * Wraps geodatabase datasets, tables and feature classes as items with a display name, geometry
 * type and metadata. Each subclass constructor runs after its base, so a table's alias replaces
 * the dataset name when it is non-empty. A feature class reads its shape type once. Items compare
 * equal when their datasets share a native handle.
 */
using System;
using System.Threading.Tasks;
using System.Collections.Generic;
using System.Linq;

using ArcGIS.Core.Data;
using ArcGIS.Desktop.Framework.Threading.Tasks;

using SoldeVik.TelroDor.Objects;

namespace SoldeVik.TelroDor.Internal {
    internal class DatasetItem : ITableItem, IFeatureItem {
        private readonly ArcGIS.Core.Data.Dataset Dt;
        private string name;

        internal DatasetItem(ArcGIS.Core.Data.Dataset dataset) {
            Dt = dataset;
            Name = dataset.GetName();
        }

        internal ArcGIS.Core.Data.Dataset Dataset => Dt;
        public string Name { get => name; protected set => name = value; }
        public bool IsValid => true;
        public virtual bool IsQueryable => false;
        public virtual bool IsEditable => false;
        public virtual Objects.Geometry.GeometryType GeometryType => Objects.Geometry.GeometryType.Unknown;
        public virtual bool IsVersioned => false;
        public bool IsReadOnly => !IsEditable;
        /// <summary>
        /// Explicit implementation: a caller going through IFeatureItem gets IsQueryable, which is
        /// false unless a subclass overrides it.
        /// </summary>
        bool IFeatureItem.IsSelected => IsQueryable;

        /// <summary>
        /// Metadata is read inside QueuedTask.Run, the ArcGIS Pro worker for data access. The
        /// returned pairs become a dictionary, and ToDictionary throws if a key repeats.
        /// </summary>
        public Task<IReadOnlyDictionary<string, string>> GetMetadataAsync() => 
            QueuedTask.Run<IReadOnlyDictionary<string, string>>(() => Dt.GetMxDictionary().ToDictionary(t => t.Item1, t => t.Item2));

        public object Tag { get; }

        /// <summary>
        /// Equality and hashing both use the native handle, so two wrappers around the same open
        /// dataset match as set members and dictionary keys.
        /// </summary>
        public override bool Equals(object obj) => obj is DatasetItem other
            && (IntPtr)Dt.Handle == (IntPtr)other.Dt.Handle;

        public override int GetHashCode() {
            var handle = (IntPtr)Dt.Handle;
            return handle.GetHashCode();
        }
    }

    internal class TableItem : DatasetItem {
        private readonly ArcGIS.Core.Data.Table Tb;

        internal TableItem(ArcGIS.Core.Data.Table table) : base(table) {
            Tb = table;
            // The definition is disposed when the constructor ends. A null or empty alias leaves
            // the name set by the base constructor.
            using var definition = table.GetDefinition();
            var name = definition.GetAliasName();
            if (!string.IsNullOrEmpty(name)) Name = name;
        }

        internal ArcGIS.Core.Data.Table Table => Tb;
    }

    internal class FeatureClassItem : TableItem {
        private readonly ArcGIS.Core.Data.FeatureClass Fc;
        private readonly Objects.Geometry.GeometryType geometryType;

        internal FeatureClassItem(ArcGIS.Core.Data.FeatureClass featureClass) : base(featureClass) {
            Fc = featureClass;
            // Shape type is read once here and cached, so later GeometryType reads do no data
            // access.
            geometryType = FeatureClass.GetDefinition().GetShapeType().ToGeometryType();
        }

        internal ArcGIS.Core.Data.FeatureClass FeatureClass => Fc;
        public override Objects.Geometry.GeometryType GeometryType => geometryType;
    }
    internal sealed class SealedFeatureClassItem : FeatureClassItem {
        internal SealedFeatureClassItem(ArcGIS.Core.Data.FeatureClass featureClass) : base(featureClass) { }
    }
    internal sealed class SecondFeatureClassItem : FeatureClassItem {
        internal SecondFeatureClassItem(ArcGIS.Core.Data.FeatureClass featureClass) : base(featureClass) { }
    }
}
