/*
 * Turns a callback into an IDisposable that runs it on Dispose; a null callback is rejected.
 */
using System;

namespace SoldeVik.TelroDor.Internal;
internal sealed class ActionDisposable : IDisposable
{
    private readonly Action _action;

    public ActionDisposable(Action action) {
        _action = action ?? throw new ArgumentNullException();
    } 
    public void Dispose() {
        _action.Invoke();
    }
}
