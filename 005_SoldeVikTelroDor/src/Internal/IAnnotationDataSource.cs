namespace SoldeVik.TelroDor.Internal;

internal interface IAnnotationDataSource : IDataSource
{
}
