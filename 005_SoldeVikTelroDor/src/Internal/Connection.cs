/*
 * Holds layer-tree nodes and data-source paths. A LayerNode is either a group that carries child
 * nodes or a leaf that carries a dataset name, definition and type; NodeBuilder tells the two
 * apart by whether ChildNodes is null. A DataSourcePath keeps a root path, dataset name, alias,
 * kind and validity flag. Two paths count as equal only when their combined full paths match.
 */
using System.Collections.Generic;

using ArcGIS.Desktop.Mapping;
using ArcGIS.Core.CIM;

namespace SoldeVik.TelroDor.Internal
{
    internal sealed class LayerNode
    {
        public IEnumerable<LayerNode> ChildNodes;
        public CIMDataConnection DataConnection;
        public MapMember MapMember;
        public Severity? dsType;
        public string DatasetName;
        public string DatasetDefinition;

        public LayerNode(CIMDataConnection dataConnection, MapMember mapMember, IEnumerable<LayerNode> childNodes)
        {
            this.DataConnection = dataConnection;
            this.MapMember = mapMember;
            this.ChildNodes = childNodes;
        }
        /// <summary>
        /// Leaf constructor: ChildNodes stays null, which is what makes NodeBuilder treat the node
        /// as a leaf rather than a group.
        /// </summary>
        public LayerNode(CIMDataConnection dataConnection, MapMember mapMember, Severity? type, string datasetName, string datasetDefinition)
        {
            this.DataConnection = dataConnection;
            this.MapMember = mapMember;
            this.dsType = type;
            this.DatasetName = datasetName;
            this.DatasetDefinition = datasetDefinition;
        }
    }

    public sealed class DataSourcePath
    {
        private readonly string _rootPath;
        private readonly bool _valid;
        private readonly string _name;

        public DataSourcePath(string path, string name, string alias, Severity? pathKind, bool isValid = true)
        {
            _rootPath = path;
            Alias = alias;
            // A null kind is stored as the cast value -1, so PathKind itself is never null, and
            // SearchableLayer.DatasetType never returns null either.
            PathKind = pathKind ?? (Severity)(-1);
            _name = name;
            _valid = isValid;
        }

        public string RootPath => _rootPath;

        /// <summary>
        /// Path.Combine joins root and name, e.g. root "C:\data\x.gdb" and name "roads" give
        /// "C:\data\x.gdb\roads"; an empty name leaves the root unchanged.
        /// </summary>
        public string FullPath => System.IO.Path.Combine(RootPath, Name);

        public bool IsValid => _valid;

        public string Name => _name;

        public Severity PathKind
        {
            get; internal set;
        }

        public string Alias
        {
            get; internal set;
        }

        #region overiding operators

        /// <summary>
        /// Equality ignores alias, kind and validity and compares FullPath with ordinary string
        /// equality, so two paths that differ only in alias are equal.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (obj is DataSourcePath other)
            {
                return this.FullPath == other.FullPath;
            }

            return false;
        }

        /// <summary>
        /// The hash depends only on FullPath, matching Equals.
        /// </summary>
        public override int GetHashCode() => 2018552787 + EqualityComparer<string>.Default.GetHashCode(this.FullPath);
        #endregion
    }
}
