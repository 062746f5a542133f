namespace SoldeVik.TelroDor.Internal;

internal interface IRasterDataSource : IDataSource
{
}
