/*
 * Wraps ArcGIS Pro group layers, raster layers and standalone tables, each paired with a data
 * connection, and hands construction to a shared generic base. The group wrapper holds a settable
 * child list. When the base's CanBackupData check passes, it refreshes every child that supports
 * refreshing. Since the group is refreshable itself, nested groups refresh recursively.
 */
using ArcGIS.Core.CIM;
using ArcGIS.Desktop.Core;
using ArcGIS.Desktop.Mapping;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace SoldeVik.TelroDor.Internal
{
    public sealed class GroupLayerConnection : LayerItem3<GroupLayer>, IEntryListHolder, IRefreshableSource
    {
        private readonly bool _isValid;
        private readonly bool _isLocked;
        /// <summary>
        /// Filled in only through Children. It may be null, and the members below treat null as an
        /// empty list.
        /// </summary>
        private IEnumerable<LayerItem2> _children;

        public GroupLayerConnection(GroupLayer layer, CIMDataConnection connection, string league, 
            Severity? severity = default, string cachingPath = "") : base(layer, connection, league, severity, cachingPath)
        {
        }

        public bool HasCompatibleItems
        {
            get
            {
                if (!CanBackupData())
                {
                    return false;
                }

                // Returns true only when backup is allowed and at least one child can be
                // refreshed. A null or empty child list gives false.
                return (_children ?? Enumerable.Empty<LayerItem2>()).OfType<IRefreshableSource>().Any();
            }
        }

        public override async Task RefreshAsync()
        {
            if (!CanBackupData())
            {
                return;
            }

            var subLayers = (_children ?? Enumerable.Empty<LayerItem2>()).OfType<IRefreshableSource>();
            // Children refresh one at a time, and each is awaited before the next starts. If one
            // throws, the loop stops and the remaining children are skipped.
            foreach (var subLayer in subLayers)
            {
                await subLayer.RefreshAsync();
            }
        }

        public override bool IsValid => _isValid;
        public bool IsLocked => _isLocked;
        public IEnumerable<LayerItem2> Children { get { return _children; } set { _children = value; } }
    }

    public sealed class RasterLayerConnection : LayerItem3<RasterLayer>
    {
        private readonly bool _isValid;

        public RasterLayerConnection(RasterLayer layer, CIMDataConnection connection, string league, 
            Severity? severity = default, string cachingPath = "") : base(layer, connection, league, severity, cachingPath)
        {
        }

        public override bool IsValid => _isValid;
    }

    public sealed class TableConnection : LayerItem3<StandaloneTable>
    {
        private readonly bool _isValid;

        public TableConnection(StandaloneTable layerOrTable, CIMDataConnection connection, string league,
            Severity? severity = default, string cachingPath = "") : base(layerOrTable, connection, league, severity, cachingPath)
        {
        }

        public override bool IsValid => _isValid;
    }
}
