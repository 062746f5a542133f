// Stand-in for the GIS host's SDK: a datastore read through a plug-in datasource: the host creates the datasource that an add-in's
// Config.daml declares under the connection path's id (FrameworkApplication.LoadAddIn registers them), opens the path with it, lists
// its tables and reads an opened table's fields and rows into a table (a feature class when it has a shape type).
using System;
using System.Collections.Generic;
using System.Linq;
using ArcGIS.Core.Geometry;

namespace ArcGIS.Core.Data.PluginDatastore {
	public class PluginDatastore : Datastore {
		private static readonly Dictionary<string, Func<PluginDatasourceTemplate>> _declared = new Dictionary<string, Func<PluginDatasourceTemplate>>(StringComparer.OrdinalIgnoreCase);
		private readonly PluginDatasourceTemplate _datasource;

		public PluginDatastore(PluginDatasourceConnectionPath connectionPath)
			: base(connectionPath.DatasourcePath.IsAbsoluteUri ? connectionPath.DatasourcePath.LocalPath : connectionPath.DatasourcePath.OriginalString, connectionPath) {
			Func<PluginDatasourceTemplate> create;
			lock (_declared) {
				if (!_declared.TryGetValue(connectionPath.PluginIdentifier ?? string.Empty, out create))
					throw new InvalidOperationException($"No plug-in datasource is declared under the id {connectionPath.PluginIdentifier}.");
			}
			_datasource = create();
			_datasource.Open(connectionPath.DatasourcePath);
		}

		// The host's add-in loading: a plug-in datasource declared under an id.
		internal static void Declare(string id, Func<PluginDatasourceTemplate> create) {
			lock (_declared) _declared[id] = create;
		}

		public IReadOnlyList<string> GetTableNames() => _datasource.GetTableNames();

		public Table OpenTable(string name) {
			PluginTableTemplate pluginTable = _datasource.OpenTable(name);
			var fields = pluginTable.GetFields().Select(field => new Field(field.Name, field.FieldType, field.AliasName, field.Length)).ToList();
			var rows = new List<object[]>();
			PluginCursorTemplate cursor = pluginTable.Search(new QueryFilter());
			while (cursor.MoveNext()) {
				var values = new object[fields.Count];
				var pluginValues = cursor.GetCurrentRow().Values;
				for (int i = 0; i < values.Length && i < pluginValues.Count; i++)
					values[i] = pluginValues[i];
				rows.Add(values);
			}
			GeometryType shapeType = pluginTable.GetShapeType();
			Table table;
			if (shapeType == GeometryType.Unknown)
				table = new Table(this, new TableDefinition(name, fields));
			else {
				var shapes = rows.SelectMany(values => values.OfType<ArcGIS.Core.Geometry.Geometry>()).ToList();
				SpatialReference spatialReference = pluginTable.GetExtent()?.SpatialReference ?? shapes.FirstOrDefault()?.SpatialReference;
				table = new FeatureClass(this, new FeatureClassDefinition(name, fields, shapeType, spatialReference, hasZ: shapes.Any(shape => shape.HasZ), hasM: shapes.Any(shape => shape.HasM)));
			}
			foreach (var values in rows)
				table.Load(values);
			return table;
		}

		public override void Dispose() => _datasource.Close();
	}
}
