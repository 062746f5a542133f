/*
 * Extension helpers for ArcGIS map members. FindTable uses GetStandardConnections to flatten a
 * member's data connection, including nested relate/join query tables, into standard connections.
 * It picks the first whose dataset matches the name and opens that table from a file geodatabase
 * on the queued task. GetOriginMapMember and ObtainProxy pass through to the proxy helpers.
 */
#nullable disable

using System;
using System.Threading.Tasks;
using ArcGIS.Core.CIM;
using ArcGIS.Core.Data;
using ArcGIS.Desktop.Framework.Threading.Tasks;
using ArcGIS.Desktop.Mapping;
using System.Collections.Generic;
using System.Linq;
using DataConnection = ArcGIS.Core.CIM.CIMDataConnection;

namespace SoldeVik.TelroDor.Objects
{
    
    internal static class MapMemberHelper
    {
        
        /// <summary>
        /// The explicit cast throws InvalidCastException when the member does not implement IProxy.
        /// </summary>
        public static TMapMember GetOriginMapMember<TMapMember>(this IMapMember mapMember)
            where TMapMember : MapMember =>
            ProxyHelper.GetOrigin<TMapMember>((IProxy) mapMember);

        
        public static Task<TTable> FindTable<TTable>(this MapMember mapMember, string tableName)
            where TTable : Table
        {
            if (mapMember is null) throw new ArgumentException(nameof(mapMember));

            // Data connections and geodatabases must be read on the ArcGIS Pro main CIM thread, so
            // the lookup runs inside QueuedTask.Run.
            return QueuedTask.Run(() =>
            {
                // The dataset name matches ignoring case, and the first matching connection wins.
                var standardConnection = mapMember.GetDataConnection().GetStandardConnections().FirstOrDefault(connection => string.Equals(connection.Dataset, tableName, StringComparison.InvariantCultureIgnoreCase));

                // The task yields null when no connection names the table.
                if (standardConnection is null)
                    return default;

                // The path is the text after the last '=', for example "DATABASE=C:\data\a.gdb"
                // gives "C:\data\a.gdb". The Uri must be absolute or construction throws.
                var path = standardConnection.WorkspaceConnectionString.Split('=').Last();
                var workspace = new Geodatabase(new FileGeodatabaseConnectionPath(new Uri(path, UriKind.Absolute)));

                return workspace.OpenDataset<TTable>(tableName);
            });
        }

        
        public static IEnumerable<CIMStandardDataConnection> GetStandardConnections(this DataConnection dataConnection)
        {
            switch (dataConnection)
            {
                case CIMStandardDataConnection connection:
                    return new[] { connection };
                case CIMRelQueryTableDataConnection queryTableDataConnection:
                {
                    // One side is cast to a standard connection, chosen by IsValidSourceData, and
                    // the other side is recursed into. The result lists this level's table first,
                    // then the nested ones depth-first.
                    var standardConnection = queryTableDataConnection.IsValidSourceData
                        ? (CIMStandardDataConnection) queryTableDataConnection.SourceData
                        : (CIMStandardDataConnection) queryTableDataConnection.DestinationData;
                    
                    var otherConnection = queryTableDataConnection.IsValidSourceData
                        ? (DataConnection) queryTableDataConnection.DestinationData
                        : queryTableDataConnection.SourceData;
                    
                    return new[] { standardConnection }.Concat(otherConnection.GetStandardConnections());
                }
                // Any other connection type contributes nothing, which ends the recursion.
                default:
                    return Enumerable.Empty<CIMStandardDataConnection>();
            }
        }
        
        /// <summary>
        /// Wraps a MapMember in a proxy that allows access to the MapMember via a non-UI thread.
        /// </summary>
        /// <param name="mapMember">MapMember that you wish make thread-safe</param>
        public static Task<TMapMember> ObtainProxy<TMapMember>(MapMember mapMember)
            where TMapMember : IMapMember =>
            MapMemberProxy.ObtainProxy<TMapMember>(mapMember);
    }
}
