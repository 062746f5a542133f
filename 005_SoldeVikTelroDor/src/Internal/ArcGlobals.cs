/*
 * Declares small shared contracts: a processor applied to an item together with its index, named
 * items, awaitable and writable values, and the write modes for output.
 */
using System.Threading.Tasks;

namespace SoldeVik.TelroDor.Internal
{
    internal interface IProcessor<in T> where T : IEntity
    {
        Task ApplyAsync(T item, int index);
    }

    public interface INamed
    {
        string Name { get; }
    }

    public interface IValueAsync<T>
    {
        Task<T> GetValueAsync();
    }

    internal interface IWritableValue<T> : IValueAsync<T>
    {
        Task SetValueAsync(T value);
    }

    public enum WriteMode
    {
        New,
        Append,
        Overwrite,
        Replace,
        Merge
    }
}
