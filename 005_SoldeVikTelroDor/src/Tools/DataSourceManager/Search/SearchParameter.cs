/*
 * Carries search options: a reference data source, the original data source, and prefix and suffix
 * strings, all freely settable.
 */
using SoldeVik.TelroDor.Tools.DataSourceManager.Model;

namespace SoldeVik.TelroDor.Tools.DataSourceManager.Search
{
    public class SearchParameter
    {
        public DSMDataSource ReferenceDataSource { get; set; }
        public DSMDataSource OriginalDataSource { get; set; }
        public string Prefix { get; set; }
        public string Suffix { get; set; }
    }
}
