/*
 * Wraps a data source together with its display table, its table and one reusable feature query.
 * GetFields chooses which fields are exposed. With no name list it yields the visible fields of
 * supported type. With a list it yields the visible named fields, optionally preceded by the OID
 * field. GetRowCursor opens rows through the shared query, using the current selection setting.
 */
using System.Collections.Generic;
using System.Linq;
using ArcGIS.Core.Data;
using ArcGIS.Desktop.Mapping;

namespace SoldeVik.TelroDor.Internal
{
  internal sealed class LayerFieldSource
  {
    private readonly FeatureQuery _query;
    private readonly DataSource _dataSource;
    private readonly IDisplayTable _displayTable;
    private readonly Table _table;
    private IReadOnlyList<string>? fieldList;
    private bool useSelectionIfAny = true;
    public LayerFieldSource(DataSource dataSource)
    {
      // The display table and table are read once here, and the single query built below is reused
      // by every GetRowCursor call.
      _dataSource = dataSource;            
      _displayTable = dataSource.DisplayTable;
      _table = dataSource.GetTable();
      var query = new FeatureQuery();
      query.Source = dataSource;
      _query = query;
    }

    public DataSource Layer => _dataSource;
    public IDisplayTable DisplayTable => _displayTable;
    public Table Table => _table;
    public string Name => Layer.Name;
    public IReadOnlyList<string>? FieldNames { get => fieldList; set => fieldList = value; }
    public bool UseSelectionIfAny { get => useSelectionIfAny; set => useSelectionIfAny = value; }

    /// <summary>
    /// The method is an iterator, so FieldNames and Layer are read when enumeration starts, not
    /// when the method is called.
    /// </summary>
    public IEnumerable<IFieldDefinition> GetFields(bool includeAll = false)
    {
      var owner = this;
      var fieldNames = owner.FieldNames;
      var layer = owner.Layer;
      // Only a null list selects the defaults. An empty list yields nothing beyond the possible
      // OID field.
      if (fieldNames == null)
      {
        foreach (var item in layer.Fields.Where(IsDefaultField))
        {
          yield return item;
        }
        yield break;
      }
      if (includeAll)
      {
        var oidField = layer.FindOidField();
        // The OID field is prepended unless it is visible and already in the list, which keeps it
        // from being yielded twice.
        if (oidField != null && !(oidField.IsVisible && fieldNames.Contains(oidField.Name)))
        {
          yield return oidField;
        }
      }
      foreach (var name in fieldNames)
      {
        // Null or empty names are skipped, while repeated names are yielded each time they appear.
        if (string.IsNullOrEmpty(name))
        {
          continue;
        }
        var item = layer.GetField(name);
        if (!item.IsVisible)
        {
          continue;
        }
        yield return item;
      }
    }

    private static bool IsDefaultField(IFieldDefinition field)
    {
      return field.IsVisible && FieldUtils.IsSupportedType(field.FieldType);
    }

    public RowCursor GetRowCursor(out long count)
    {
      // The flag is copied onto the shared query on each call, so the latest UseSelectionIfAny
      // value applies.
      _query.UseSelection = UseSelectionIfAny;
      return _query.OpenCursor(null, out count);
    }
  }
}
