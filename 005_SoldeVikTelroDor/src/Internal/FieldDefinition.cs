/*
 * Holds a field's name and fixed type; the name can be changed after construction but the type
 * cannot.
 */
using SoldeVik.TelroDor.Objects.Data;

namespace SoldeVik.TelroDor.Internal;

internal sealed class FieldDefinition(string name, FieldType type)
{
    private string name = name;
    private readonly FieldType type = type;

    public string Name
    {
        get => name;
        set => name = value;
    }

    public FieldType Type => type;
}
