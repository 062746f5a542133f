using System;
using ArcGIS.Core.CIM;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// The workspace factory and the workspace connection string of a data connection.
/// </summary>
internal static class DatasourceBuilder
{
    public static Tuple<WorkspaceFactory, string> GetDatastoreTypeFromWorkspaceFactory(CIMDataConnection connection) => connection switch
    {
        CIMStandardDataConnection standard => Tuple.Create(standard.WorkspaceFactory, standard.WorkspaceConnectionString),
        CIMFeatureDatasetDataConnection featureDataset => Tuple.Create(featureDataset.WorkspaceFactory, featureDataset.WorkspaceConnectionString),
        _ => Tuple.Create(WorkspaceFactory.Custom, (string)null),
    };
}
