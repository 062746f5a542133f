namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// A dataset wrapper: its fields and name (DatasetExtensions).
/// </summary>
internal interface IDatasetAccess : IFieldContainer, INamedValue
{
}
