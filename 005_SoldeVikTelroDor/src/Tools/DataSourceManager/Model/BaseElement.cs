/*
 * Abstract base for an element with a name, a validity flag and a DSMDataSource, exposing that
 * source's full path.
 */
using ArcGIS.Desktop.Mapping;

namespace SoldeVik.TelroDor.Tools.DataSourceManager.Model
{
    public abstract class BaseElement
    {
        public abstract string Name { get; }

        public string DataSourceFullPath => DataSource.FullPath;
        public abstract bool IsValid { get; }

        public abstract DSMDataSource DataSource { get; protected set; }
    }
}
