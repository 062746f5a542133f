namespace SoldeVik.TelroDor.Objects;

public interface IAsyncSequence<out T>
{
}
