namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// A feature class wrapped for the tools (DatasetExtensions.ToFeatureClassWrapper).
/// </summary>
internal interface IFeatureClassWrapper : IDatasetAccess, ISelectableTable<IShapedRecord>, IShapeDescriptor
{
}
