namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// A table wrapped for the tools (DatasetExtensions.ToTableWrapper).
/// </summary>
internal interface ITableWrapper : IDatasetAccess, IModelNames, ISelectableTable<ITableRow>
{
}
