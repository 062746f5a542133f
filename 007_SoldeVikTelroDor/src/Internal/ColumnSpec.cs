/*
 * Describes one column with a name, a path, a value kind and a length, each kept in a private
 * field behind a plain read-write property.
 */
namespace SoldeVik.TelroDor.Internal;

public sealed class ColumnSpec
{
  private string _name;
  private string _path;
  private FieldKind _valueType;
  private int _length;

  public string Name
  {
    get => _name;
    set => _name = value;
  }

  public string Path
  {
    get => _path;
    set => _path = value;
  }

  public FieldKind ValueType
  {
    get => _valueType;
    set => _valueType = value;
  }

  public int Length
  {
    get => _length;
    set => _length = value;
  }

  public ColumnSpec()
  {
  }

  /// <summary>
  /// Sets the name, path and kind directly, while Length stays 0 unless it is set afterwards.
  /// </summary>
  public ColumnSpec(string name, string path, FieldKind valueType)
  {
    _name = name;
    _path = path;
    _valueType = valueType;
  }

  /// <summary>
  /// Gives the same result as the three-argument constructor, but fills a default instance through
  /// the property setters, so Length is again left at 0.
  /// </summary>
  public static ColumnSpec Create(string name, string path, FieldKind valueType)
  {
    ColumnSpec spec = new();
    spec.Name = name;
    spec.Path = path;
    spec.ValueType = valueType;
    return spec;
  }
}
