/*
 * Abstract base whose subclasses must supply their data source descriptors as an IValueAsync.
 */
namespace SoldeVik.TelroDor.Internal {
    internal abstract class DataSourceProviderBase {
        public abstract IValueAsync<SoldeVik.TelroDor.Parameters.DataSourceDescriptor> DataSources {
            get;
        }
        
        protected DataSourceProviderBase() {}
    }
}
