namespace SoldeVik.TelroDor.Internal;

using System.Threading.Tasks;

internal abstract class LoaderBase2 : IDataSourceLoader
{
    public virtual Task<IDataSource?> ExecuteAsync(string path) => this.LoadAsync(path)!;

    public virtual Task<IDataSource> LoadAsync(string path) => this.ExecuteAsync(path)!;
}
