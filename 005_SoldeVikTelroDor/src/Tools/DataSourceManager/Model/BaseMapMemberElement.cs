/*
 * Generic base for elements wrapping a map member. It stores the member, keeps a DSMDataSource
 * that subclasses may replace, and takes its name from the member and its workspace type from the
 * data source.
 */
using ArcGIS.Core.CIM;
using ArcGIS.Desktop.Mapping;
using System.Threading.Tasks;
using WorkspaceFactory = ArcGIS.Core.CIM.WorkspaceFactory;

namespace SoldeVik.TelroDor.Tools.DataSourceManager.Model
{
    public abstract class BaseMapMemberElement<T> : BaseElement where T : MapMember
    {
        private MapMember _mapMember;
        private DSMDataSource _dataSource;

        public abstract Task Reset();

        public BaseMapMemberElement(T mapMember, CIMDataConnection dataConnection, string wsProgId, WorkspaceFactory? dsType = null, string datastorePath = "")
        {
            MapMember = mapMember;
            this.TryResetDataSource();
            if (!string.IsNullOrEmpty(datastorePath)) return;
            datastorePath = dataConnection.DatastorePath();
        }

        public MapMember MapMember { get => _mapMember; protected set => _mapMember = value; }
        public override DSMDataSource DataSource { get => _dataSource; protected set => _dataSource = value; }

        /// <summary>
        /// DSMDataSource.WorkspaceType is not nullable, so this value is never null. It reads -1
        /// when the source had no workspace type.
        /// </summary>
        public WorkspaceFactory? DsType => DataSource.WorkspaceType;

        public override string Name => MapMember.GetName();
    }
}
