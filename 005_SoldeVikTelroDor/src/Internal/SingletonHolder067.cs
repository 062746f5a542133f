using System.Threading.Tasks;
using ArcGIS.Core.Data;
using SoldeVik.Core.Data.Fields;

namespace SoldeVik.TelroDor.Internal;

internal static class SingletonHolder067
{
    public static Task<bool> ehzy(string tablePath, Table table, FieldDescriptor field) => FeatureImporter<SyncOptions>.AddField(tablePath, table, field);
}
