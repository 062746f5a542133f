/*
 * Abstract loader that turns either a path or a layer into a data source.
 */
using System.Threading.Tasks;

namespace SoldeVik.TelroDor.Internal
{
    internal abstract class ImportResolverBase : IDataSourceLoader
    {
        public abstract Task<IDataSource> LoadAsync(string path);

        public abstract Task<IDataSource> LoadAsync(ILayer layer);
    }
}
