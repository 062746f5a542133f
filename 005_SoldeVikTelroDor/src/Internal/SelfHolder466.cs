using ArcGIS.Desktop.Editing;
using System.Threading.Tasks;

namespace SoldeVik.TelroDor.Internal;

internal static class SelfHolder466
{
    public static Task<bool> dvsw(EditOperation operation) => operation.ExecuteAsync();
    public static Task<bool> ExecuteAsync(EditOperation operation) => operation.ExecuteAsync();
    public static Task<bool> Execute(EditOperation operation) => operation.ExecuteAsync();
    public static Task<bool> Invoke(EditOperation operation) => operation.ExecuteAsync();
}
