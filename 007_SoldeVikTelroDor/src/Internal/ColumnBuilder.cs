namespace SoldeVik.TelroDor.Internal;

internal static class ColumnBuilder
{
    public static ColumnSpec Create(string name, string path, FieldKind kind) => ColumnSpec.Create(name, path, kind);

    public static ColumnSpec Build(string name, string path, FieldKind kind) => ColumnSpec.Create(name, path, kind);

    public static ColumnSpec gxa(string name, string path, FieldKind kind) => ColumnSpec.Create(name, path, kind);
}
