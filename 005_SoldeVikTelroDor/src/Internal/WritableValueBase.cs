using System;
using System.Threading.Tasks;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// A value read and written through tasks.
/// </summary>
internal abstract class WritableValueBase<T> : AsyncValueBase<T>, IWritableValue<T>
{
    private readonly Func<T, Task> setter;

    protected WritableValueBase(Func<Task<T>> getter, Func<T, Task> setter, bool debounced) : base(getter, debounced)
    {
        this.setter = setter;
    }

    public Task SetValueAsync(T value) => setter(value);
}
