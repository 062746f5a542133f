/*
 * Abstract base for layer items that expose a name, validity and location. The LayerItem3
 * constructor builds Location from the given path or, when that path is empty, from the
 * connection's dataset name.
 */
using System.Threading.Tasks;
using ArcGIS.Core.CIM;
using ArcGIS.Desktop.Mapping;
using SoldeVik.TelroDor.Utilities;

namespace SoldeVik.TelroDor.Internal
{
    public abstract class LayerItem2
    {

        public abstract string Name { get; }
        public abstract bool IsValid { get; }
        public abstract DataSourcePath Location { get; protected set; }
        public string DisplayName => Location.FullPath;
    }

    public abstract class LayerItem3<T> : LayerItem2
        where T : MapMember
    {
        public abstract Task RefreshAsync();

        public LayerItem3(T mapMember, CIMDataConnection dataConnection, string geodatabase, Severity? dsType = default, string path = "")
        {
            this.Layer = mapMember;
            if (string.IsNullOrEmpty(path))
            {
                path = FileTools.GetDatasetName(dataConnection);
            }
            // Name is empty here, so FullPath equals the root, e.g. an empty path with dataset
            // "roads" gives FullPath "roads"; a null dataset name gives an empty root.
            this.Location = new DataSourcePath(path ?? string.Empty, string.Empty, geodatabase, dsType);
        }

        public MapMember Layer { get; protected set; }
        public override DataSourcePath Location { get; protected set; }
        public Severity? DsType => Location.PathKind;
        public override string Name => LayerNameReader.GetName(Layer);
    }
}
