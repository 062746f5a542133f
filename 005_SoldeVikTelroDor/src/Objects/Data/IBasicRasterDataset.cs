namespace SoldeVik.TelroDor.Objects.Data;

public interface IBasicRasterDataset
{
}
