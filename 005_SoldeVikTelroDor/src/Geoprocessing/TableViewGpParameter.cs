/*
 * Presents a dataset or map-member parameter as a table view, with an empty filter list and an
 * empty-string filter type.
 */
using SoldeVik.TelroDor.Internal;

namespace SoldeVik.TelroDor.Geoprocessing;

public sealed class TableViewGpParameter : GpParameterBase
{
    public override string[] DataType { get; } = new string[1] { "GPTableView" };

    public override string[] Filter { get; } = new string[0];

    public TableViewGpParameter(DatasetParameter parameter)
        : base(parameter)
    {
    }

    /// <summary>
    /// Map members report DETable rather than GPTableView and are set enabled here regardless of
    /// the parameter.
    /// </summary>
    public TableViewGpParameter(MapMemberParameter parameter)
        : base(parameter)
    {
        DataType = new[]{"DETable"};
        Filter = new string[0];
        Enabled = true;
    }

    public override string FilterType => string.Empty;
}
