namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// A row of a table wrapper (DatasetExtensions).
/// </summary>
internal interface ITableRow : IBaseRecord, IEntity
{
}
