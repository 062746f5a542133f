using System;
using System.Threading.Tasks;
using ArcGIS.Desktop.Framework.Threading.Tasks;

namespace SoldeVik.TelroDor.Internal;

internal static partial class PropertyFactory3
{
    // A plain getter or setter reads or writes the host's objects: it runs on the host's worker thread.
    private partial class FuncProperty<T0>
    {
        public FuncProperty(Func<T0> getter, bool debounced) : base(() => QueuedTask.Run(getter), debounced) { }

        public FuncProperty(Func<Task<T0>> getter, bool debounced) : base(getter, debounced) { }
    }

    private partial class ActionProperty<T0>
    {
        public ActionProperty(Func<T0> getter, Action<T0> setter, bool debounced)
            : base(() => QueuedTask.Run(getter), value => QueuedTask.Run(() => setter(value)), debounced) { }

        public ActionProperty(Func<Task<T0>> getter, Func<T0, Task> setter, bool debounced) : base(getter, setter, debounced) { }
    }
}
