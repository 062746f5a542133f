/*
 * Keeps a set of subscriber handles for one-argument callbacks and invokes them when the registry
 * is raised. Subscribe wraps each callback in an ActionHandle, which holds either the delegate
 * itself or a WeakReference to its target plus the method and delegate type. It returns an
 * ActionToken that later identifies the handle for removal. Raise rebuilds each delegate, drops
 * handles that yield null and invokes the rest outside the lock. Hooks run when the set moves
 * between empty and non-empty. ServiceLocator2 creates and caches one RegistryBase per type on
 * demand.
 */
using System.Linq;

namespace SoldeVik.TelroDor.Internal {
    internal static class UtilityHolder {
    }

    /// <summary>
    /// Subclasses override OnFirstSubscribed and OnLastUnsubscribed to react when the handle set
    /// goes from zero to one entry or back to zero.
    /// </summary>
    internal abstract class ActionRegistry<T0> : RegistryBase {
        protected internal ActionTokenBase Subscribe(System.Action<T0> callback, bool strongReference = false) {
            if (callback == null) {
                // A null callback throws the exception returned by StaticInstanceHolder220.cqmo
                // before any handle is created.
                throw StaticInstanceHolder220.cqmo(StringResourceDecoder.Decrypt("handler", 58933));
            }

            var handle = new ActionHandle<T0>(callback, strongReference);
            bool isFirst = false;
            lock (handles) {
                if (handles.Count == 0) {
                    isFirst = true;
                }

                // ActionHandle does not override Equals, so the set compares handles by reference;
                // subscribing the same delegate twice stores two handles, and both run on Raise.
                handles.Add(handle);
            }

            // The hook runs after the lock is released, so it never runs while other threads wait
            // on the set.
            if (isFirst)
                OnFirstSubscribed();
            return new ActionToken<T0>(handle);
        }

        protected internal bool ContainsToken(ActionTokenBase token) {
            if (token == null)
                return false;
            // Lookup is by the token's handle instance, not by its callback.
            var handle = (token as ActionToken<T0>).Handle;
            lock (handles) {
                return handles.Contains(handle);
            }
        }

        protected internal bool ContainsCallback(System.Action<T0> callback) {
            lock (handles) {
                // Each handle's Callback property rebuilds the delegate on every read before it is
                // compared with DelegateComparer.cupe.
                bool found = handles.FirstOrDefault(handle => DelegateComparer.cupe(handle.Callback, callback)) != null;
                return found;
            }
        }

        protected internal bool HasSubscribers() {
            lock (handles) {
                return handles.Count > 0;
            }
        }

        protected virtual void OnFirstSubscribed() { }
        protected virtual void OnLastUnsubscribed() { }

        protected internal void Unsubscribe(ActionTokenBase token) {
            if (token == null)
                return;
            var actionToken = token as ActionToken<T0>;
            bool becameEmpty = false;
            lock (handles) {
                // Only a removal that leaves the set empty triggers OnLastUnsubscribed; a token
                // whose handle is already gone changes nothing but its own Clear.
                if (handles.Remove(actionToken.Handle)) {
                    if (handles.Count == 0) {
                        becameEmpty = true;
                    }
                }
            }

            // Clear runs even when the handle was not in the set, so the token always drops its
            // target reference.
            actionToken.Clear();
            if (becameEmpty) {
                OnLastUnsubscribed();
            }
        }

        protected internal void UnsubscribeCallback(System.Action<T0> callback) {
            bool becameEmpty = false;
            lock (handles) {
                // Only the first matching handle is removed, so a callback subscribed twice needs
                // two calls.
                var handle = handles.FirstOrDefault(candidate => DelegateComparer.cupe(candidate.Callback, callback));
                if (handle != null) {
                    if (handles.Remove(handle)) {
                        if (handles.Count == 0) {
                            becameEmpty = true;
                        }
                    }
                }
            }

            if (becameEmpty) {
                OnLastUnsubscribed();
            }
        }

        protected internal void Raise(T0 args) {
            bool becameEmpty = false;
            var callbacks = new System.Collections.Generic.List<System.Action<T0>>(handles.Count);
            lock (handles) {
                System.Collections.Generic.List<ActionHandle<T0>> deadHandles = default(System.Collections.Generic.List<ActionHandle<T0>>);
                // Handles whose Callback comes back null are collected first and removed after the
                // loop, because a HashSet cannot be changed while it is being enumerated.
                foreach (var handle in handles) {
                    var callback = handle.Callback;
                    if (callback == null) {
                        if (deadHandles == null) {
                            deadHandles = new System.Collections.Generic.List<ActionHandle<T0>>();
                        }

                        deadHandles.Add(handle);
                    }
                    else {
                        callbacks.Add(callback);
                    }
                }

                if (deadHandles != null) {
                    foreach (var deadHandle in deadHandles) {
                        if (handles.Remove(deadHandle)) {
                            if (handles.Count == 0) {
                                becameEmpty = true;
                            }
                        }
                    }
                }
            }

            // Callbacks run from the copied list outside the lock, so a callback that subscribes
            // or unsubscribes does not alter the set being iterated; an exception from one
            // callback stops the remaining ones and skips OnLastUnsubscribed.
            foreach (var registered in callbacks) {
                registered(args);
            }

            if (becameEmpty) {
                OnLastUnsubscribed();
            }
        }

        /// <summary>
        /// The members above lock on this set itself.
        /// </summary>
        private readonly System.Collections.Generic.HashSet<ActionHandle<T0>> handles = new System.Collections.Generic.HashSet<ActionHandle<T0>>();

        protected ActionRegistry() {
        }
    }

    internal class RegistryBase {
        public RegistryBase() { }
    }

    /// <summary>
    /// A delegate kept with a strong reference is returned as stored; otherwise it is rebuilt from
    /// the target, method and delegate type each time it is read.
    /// </summary>
    internal sealed class ActionHandle<T0> {
        private readonly object strongCallback;
        private readonly System.WeakReference weakTarget;
        private readonly System.Reflection.MethodInfo method;
        private readonly System.Type delegateType;

        internal ActionHandle(System.Action<T0> callback, bool strongReference) {
            if (strongReference) {
                strongCallback = callback;
                return;
            }

            weakTarget = InstanceHolder21211.dnkd(DelegateTargetReader.dpey(callback));
            method = DelegateMethodReader.dpfa(callback);
            delegateType = Slot431.cppe(callback);
        }

        /// <summary>
        /// Stores a Task-returning callback in the same fields as the Action overload; read it back
        /// through AsyncCallback.
        /// </summary>
        internal ActionHandle(System.Func<T0, System.Threading.Tasks.Task> callback, bool strongReference) {
            if (strongReference) {
                strongCallback = callback;
                return;
            }

            weakTarget = InstanceHolder21211.dnkd(DelegateTargetReader.dpey(callback));
            method = DelegateMethodReader.dpfa(callback);
            delegateType = Slot431.cppe(callback);
        }

        internal object Target {
            get {
                if (weakTarget == null)
                    return null;
                if (!WeakRefAliveChecker.dpfe(weakTarget))
                    return null;
                return InstanceHolder21311.dnkf(weakTarget);
            }
        }

        /// <summary>
        /// A stored Func casts to null here; otherwise the delegate is rebuilt through
        /// SelfInstanceHolder075.fbsi with a null target when MethodStaticChecker.dpfc(method) is
        /// true, or with the target from the weak reference, returning null when that target is
        /// null.
        /// </summary>
        internal System.Action<T0> Callback {
            get {
                if (strongCallback != null)
                    return strongCallback as System.Action<T0>;
                if (MethodStaticChecker.dpfc(method))
                    return SelfInstanceHolder075.fbsi(delegateType, null, method) as System.Action<T0>;
                var target = InstanceHolder21311.dnkf(weakTarget);
                if (target == null)
                    return null;
                return SelfInstanceHolder075.fbsi(delegateType, target, method) as System.Action<T0>;
            }
        }

        /// <summary>
        /// Mirrors Callback for Task-returning delegates; a stored Action casts to null here.
        /// </summary>
        internal System.Func<T0, System.Threading.Tasks.Task> AsyncCallback {
            get {
                if (strongCallback != null)
                    return strongCallback as System.Func<T0, System.Threading.Tasks.Task>;
                if (MethodStaticChecker.dpfc(method))
                    return SelfInstanceHolder075.fbsi(delegateType, null, method) as System.Func<T0, System.Threading.Tasks.Task>;
                var target = InstanceHolder21311.dnkf(weakTarget);
                if (target == null)
                    return null;
                return SelfInstanceHolder075.fbsi(delegateType, target, method) as System.Func<T0, System.Threading.Tasks.Task>;
            }
        }
    }

    internal sealed class ActionToken<T0> : ActionTokenBase {
        /// <summary>
        /// Holds the handle's Target as read at subscription time until Clear, so that object stays
        /// reachable while the token lives.
        /// </summary>
        private object target;
        private readonly ActionHandle<T0> handle;

        public override bool Equals(ActionTokenBase other) {
            // Two tokens are equal only when they wrap the same handle instance.
            return (other != null) && ReferenceEquals(handle, (other as ActionToken<T0>).handle);
        }

        internal ActionToken(ActionHandle<T0> actionHandle) {
            handle = actionHandle;
            target = actionHandle.Target;
        }

        internal ActionHandle<T0> Handle {
            get {
                return handle;
            }
        }

        internal void Clear() {
            target = null;
        }
    }

    internal abstract class ActionTokenBase : System.IEquatable<ActionTokenBase> {
        public abstract bool Equals(ActionTokenBase other);
    }

    /// <summary>
    /// Each locator instance creates one registry per type key on the first Resolve and returns
    /// that same object afterwards.
    /// </summary>
    internal sealed class ServiceLocator2 : IComponentResolver {
        private static ServiceLocator2 instance = null;
        private readonly System.Collections.Generic.Dictionary<System.Type, RegistryBase> registries = SelfInstanceHolder076.fbsk();
        internal ServiceLocator2() { }

        public T0 Resolve<T0>() where T0 : RegistryBase {
            lock (registries) {
                // The key comes from SingletonHolder0294.cnib on T0's type handle; on a miss
                // SelfInstanceHolder078.fbso builds the registry with true as its second argument,
                // and it is stored while the lock is still held, so concurrent callers get the
                // same object.
                if (!registries.TryGetValue(SingletonHolder0294.cnib(typeof(T0).TypeHandle), out var registry)) {
                    registry = (RegistryBase)SelfInstanceHolder078.fbso(SingletonHolder0294.cnib(typeof(T0).TypeHandle), true);
                    registries[SingletonHolder0294.cnib(typeof(T0).TypeHandle)] = registry;
                }

                // The cast throws InvalidCastException if the entry stored under this key is not a
                // T0.
                return (T0)registry;
            }
        }

        /// <summary>
        /// When no instance is stored, this returns the result of SelfInstanceHolder080.fbss
        /// without saving it, so the field stays null.
        /// </summary>
        public static IComponentResolver Instance {
            get {
                var current = instance;
                if (current == null)
                    current = SelfInstanceHolder080.fbss();
                return current;
            }
        }

        /// <summary>
        /// The field is assigned only while it is null, so later calls return the first instance
        /// stored.
        /// </summary>
        internal static ServiceLocator2 EnsureInstance() {
            var current = instance;
            if (current == null)
                instance = SelfInstanceHolder081.fbsu();
            return instance;
        }
    }
}
