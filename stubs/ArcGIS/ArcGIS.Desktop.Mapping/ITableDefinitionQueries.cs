// Stand-in for the GIS host's SDK: a layer or table with definition queries: the where clause of the active one.
namespace ArcGIS.Desktop.Mapping {
	public interface ITableDefinitionQueries {
		string DefinitionQuery { get; }
	}
}
