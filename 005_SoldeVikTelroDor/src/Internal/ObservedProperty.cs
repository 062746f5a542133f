/*
 * Exposes a per-host typed value stored through ValueStore, read and written via the indexer or
 * GetValue/SetValue, with an optional callback after each write.
 */
namespace SoldeVik.TelroDor.Internal;

internal sealed class ObservedProperty<THost, TValue> : ValueStore
{
    private readonly ValueChangedHandler<THost, TValue> _OnValueChanged;
    internal ObservedProperty(int index, TValue defaultValue, ValueChangedHandler<THost, TValue> OnValueChanged = null)
        : base(index, defaultValue)
    {
        _OnValueChanged = OnValueChanged;
    }
    public TValue this[THost host]
    {
        get => (TValue)GetValue(host);
        set => SetValue(host, value);
    }
    public void SetValue(THost host, TValue value)
    {
        // The handler gets the host, SetValueCore's result cast to TValue, then the new value.
        if (_OnValueChanged != null)
            _OnValueChanged(host, (TValue)SetValueCore(host, value), value);
        else
            SetValueCore(host, value);
    }
    public TValue GetValue(THost host)
    {
        return (TValue)GetValueCore(host);
    }
}
