/*
 * Links ArcGIS Pro map members to the program's layer wrappers and to the geodatabase tables
 * behind them. FindDatasetAsync packs the member and dataset name into a GeodatabaseTableLoader
 * and runs its LoadDataset on the QueuedTask worker. LoadDataset walks the member's data
 * connection, flattened by GetStandardConnections, for a dataset with that name and opens it from
 * a file geodatabase.
 */
using ArcGIS.Core.CIM;
using ArcGIS.Core.Data;
using ArcGIS.Desktop.Framework.Threading.Tasks;
using ArcGIS.Desktop.Mapping;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace SoldeVik.TelroDor.Internal;

internal static class MapMemberExtensions
{
    public static T0 ToMapMember<T0>(this ILayer a) where T0 : MapMember
    {
        return EnvelopeExtractor.Unwrap<T0>(a);
    }

    public static Task<T0> FindDatasetAsync<T0>(this MapMember a, string b) where T0 : Table
    {
        GeodatabaseTableLoader<T0> c = new()
        {
            Member = a,
            ConnectionName = b,
        };

        // The null check runs before queueing, so a missing member throws on the caller's thread
        // and not inside the returned task.
        if (!(c.Member != null))
        {
            throw StaticInstanceHolder220.CreateException(StringResourceDecoder.Decrypt("", 58921));
        }

        return QueuedTask.Run(c.LoadDataset);
    }

    public static IEnumerable<CIMStandardDataConnection> GetStandardConnections(this CIMDataConnection a)
    {
        if (a is CIMStandardDataConnection standardConnection)
        {
            return ObjectExtensions.ToSingleSequence(standardConnection);
        }

        // For a join, the side chosen by JoinForward (the destination when true) is cast straight
        // to a standard connection and listed first. The other side is expanded recursively, so
        // nested joins flatten into one sequence.
        if (a is CIMRelQueryTableDataConnection cim)
        {
            var firstConnection = (CIMStandardDataConnection)(cim.JoinForward
                ? cim.DestinationTable
                : cim.SourceTable);

            var otherConnection = cim.JoinForward
                ? cim.SourceTable
                : cim.DestinationTable;

            return ObjectExtensions.ToSingleSequence(firstConnection)
                .Concat(otherConnection.GetStandardConnections());
        }

        return Enumerable.Empty<CIMStandardDataConnection>();
    }

    public static T0 ToLayer<T0>(this MapMember a) where T0 : ILayer
    {
        return LayerWrapperFactory.GetWrapper<T0>(a);
    }

    private sealed class GeodatabaseTableLoader<T0>
        where T0 : Table
    {
        public MapMember Member;
        public string ConnectionName;

        public GeodatabaseTableLoader()
        {
        }

        internal T0 LoadDataset()
        {
            CIMStandardDataConnection dataConnection = MapMemberConnectionResolver.GetDataConnection(Member)
                .GetStandardConnections()
                .FirstOrDefault(MatchesName);
            if (dataConnection == null)
            {
                return null;
            }

            // The database path is the text after the last '=' in the connection string, so
            // DATABASE=C:\data\a.gdb gives C:\data\a.gdb, which must parse as an absolute URI.
            return new Geodatabase(new FileGeodatabaseConnectionPath(new Uri(
                       dataConnection.WorkspaceConnectionString.Split('=', StringSplitOptions.None)
                          .Last(), UriKind.Absolute)))
               .OpenDataset<T0>(ConnectionName);
        }

        internal bool MatchesName(CIMStandardDataConnection a)
        {
            return string.Equals(a.Dataset, ConnectionName, StringComparison.InvariantCultureIgnoreCase);
        }
    }
}
