namespace SoldeVik.TelroDor.Objects.Data;

public interface IAsyncDictionary<TKey, TValue>
{
}
