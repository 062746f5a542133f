/*
 * Resolves a plain file path to a file data source after checking that the file exists and that
 * one of the supplied format filters lists its extension.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;

namespace SoldeVik.TelroDor.Internal
{
    internal sealed class FileImportResolver : LoaderBase2
    {
        private readonly IReadOnlyList<IFileFilter> formats;

        public FileImportResolver(IReadOnlyList<IFileFilter> formats)
        {
            this.formats = formats;
        }

        public override Task<IDataSource> ExecuteAsync(string path)
        {
            // Existence is checked before format, so a missing file reports NotFound even when its
            // extension is unsupported.
            if (!File.Exists(path))
            {
                return Task.FromResult<IDataSource>(FailedDataSource.Create(path, UpdateMode.NotFound));
            }

            if (!IsSupported(path))
            {
                return Task.FromResult<IDataSource>(FailedDataSource.Create(path, UpdateMode.FormatIssue));
            }

            return Task.FromResult<IDataSource>(new FileDataSource(path));
        }

        protected bool IsSupported(string path)
        {
            // For "a/b.shp" GetExtension gives ".shp", which is trimmed to "shp" because the
            // filters' extensions are compared without the dot.
            string extension = Path.GetExtension(path).TrimStart('.');
            return formats.Any(f => f.Extensions2.Contains(extension));
        }
    }
}
