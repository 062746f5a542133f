namespace SoldeVik.TelroDor.Objects.Data;

public abstract class Domain
{
    public string Name { get; set; }

    public string Description { get; set; }

    public FieldType FieldType { get; set; }
}
