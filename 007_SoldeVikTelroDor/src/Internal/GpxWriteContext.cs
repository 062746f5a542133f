namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// The columns and extension templates shared by the features of one type, taken from the first feature element.
/// </summary>
public sealed class GpxWriteContext
{
    public string Name { get; set; }

    public string Description { get; set; }

    public string Symbol { get; set; }

    public ColumnSpec[] Fields { get; set; }

    public ItemHolder[] BasicAttributes { get; set; }

    public ItemHolder[] ExtendedAttributes { get; set; }

    public ElementTemplate[] Templates { get; set; }

    public ItemHolder[] ChildAttributes { get; set; }
}
