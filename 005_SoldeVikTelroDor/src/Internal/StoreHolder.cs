namespace SoldeVik.TelroDor.Internal;

internal sealed class StoreHolder
{
    private IProgressReporter? _store;

    public IProgressReporter? Store
    {
        get
        {
            return _store;
        }
        set
        {
            _store = value;
        }
    }

    // The reporter of the tool run in progress (the tool window's progress dialog), if any.
    public IProgressReporter? CreateProgressReporter() => _store;
}
