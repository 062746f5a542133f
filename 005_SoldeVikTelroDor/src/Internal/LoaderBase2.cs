/*
 * Base for loaders whose LoadAsync simply forwards to the subclass's ExecuteAsync.
 */
namespace SoldeVik.TelroDor.Internal;

using System.Threading.Tasks;

internal abstract class LoaderBase2 : IDataSourceLoader
{
    public abstract Task<IDataSource?> ExecuteAsync(string path);

    public Task<IDataSource> LoadAsync(string path) => this.ExecuteAsync(path)!;
}
