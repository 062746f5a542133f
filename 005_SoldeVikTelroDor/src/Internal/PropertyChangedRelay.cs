using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Reflection;

namespace SoldeVik.TelroDor.Internal
{
    /// <summary>
    /// 	Helper class to create weak event listeners more easily (using Lambda syntax very efficient way)
    /// 	Alternatively use Microsoft's <see cref="System.Windows.WeakEventManager" /> class
    /// </summary>
    internal static class PropertyChangedRelay
    {
        /// <summary>
		/// Adds the specified Eventhandler in weak reference way to INotifyPropertyChanged collection
		/// CALL RaisePropertyChanged() when Eventhandler no longer needed!
		/// You can still use the lambda syntax to create an event handler in situ.
		/// Note:  If you don't call it, it causes a small memory leak because the system will
		/// hold onto the event handlers here
		/// </summary>
		/// <param name="notif">Object whose event listener is to be added</param>
		/// <param name="eventhandler">Eventhandler to be called whenever event is raised</param>
		/// <param name="propertyname">Name of the property for which this weak eventhandler should be called.</param>
		public static void Subscribe(INotifyPropertyChanged notif, EventHandler<PropertyChangedEventArgs> eventhandler, string propertyname)
        {
            Subscription v = default;
            lock (subscriptions)
            {
                v = new Subscription(notif, eventhandler, propertyname);
                subscriptions.Add(v);
                notif.PropertyChanged += v.HandlePropertyChanged;
            }
        }

        /// <summary>Removes the weak listener registered with the given source, handler and property name.</summary>
        public static void RaisePropertyChanged(INotifyPropertyChanged target, EventHandler<PropertyChangedEventArgs> handler, string propert)
        {
            List<Subscription> copy;
            lock (subscriptions) copy = subscriptions.ToList(); //clone list
            foreach (var v in copy)
                v.Remove(target, handler, propert);
        }

        #region Nested type: Subscription
        private static readonly List<Subscription> subscriptions = new List<Subscription>();

        internal class Subscription
        {
            private readonly WeakReference<object> subscriberReference;
            private readonly WeakReference<INotifyPropertyChanged> sourceReference;
            private readonly string propertyName;

            private readonly MethodInfo handlerMethod;
            private readonly Type handlerType;

            public Subscription(INotifyPropertyChanged objectWithEvents, EventHandler<PropertyChangedEventArgs> eventHandler, string propertynames)
            {
                this.sourceReference = new WeakReference<INotifyPropertyChanged>(objectWithEvents);
                this.propertyName = propertynames;
                this.subscriberReference = new WeakReference<object>(eventHandler.Target);
                this.handlerMethod = eventHandler.Method;
                this.handlerType = eventHandler.GetType();
            }

            public void Remove(INotifyPropertyChanged sourceobject, EventHandler<PropertyChangedEventArgs> handler, string property)
            {
                if (!this.sourceReference.TryGetTarget(out var target)) { lock (subscriptions) subscriptions.Remove(this); return; }//target is null

                if (!this.subscriberReference.TryGetTarget(out var subscriber))
                {
                    //subscriber lost, remove it anyway
                    target.PropertyChanged -= HandlePropertyChanged;
                    lock (subscriptions)
                        subscriptions.Remove(this);
                    return;
                }

                if (sourceobject == target &&
                    property == this.propertyName &&
                    subscriber == handler.Target &&
                    handler.Method == this.handlerMethod)
                {
                    target.PropertyChanged -= HandlePropertyChanged;
                    lock (subscriptions)
                        subscriptions.Remove(this);
                    return;
                }
            }

            /// <summary>Surrogate eventhandler to be registered on source object.
            /// This surrogate handler will in turn at the end call target's original handler.</summary>
            private bool InvokeHandler(object sender, PropertyChangedEventArgs e)// Surrogate calls weak ref to subscriber directly with given args
            {
                if (!subscriberReference.TryGetTarget(out var subscriber) && !this.handlerMethod.IsStatic)
                    return false;

                if (e.PropertyName != this.propertyName)
                    return true;

                if (this.handlerMethod.IsStatic)
                    this.handlerMethod.Invoke(this.handlerType, new object[] { sender, e });
                else //for instance register also instance of the subscriber
                    this.handlerMethod.Invoke(subscriber, new object[] { sender, e });

                return true;
            }

            public void HandlePropertyChanged(object sender, PropertyChangedEventArgs e)
            {
                if (this.InvokeHandler(sender, e))
                    return;

                //subscriber was collected: detach from the source and forget this listener
                ((INotifyPropertyChanged)sender).PropertyChanged -= HandlePropertyChanged;
                lock (subscriptions)
                    subscriptions.Remove(this);
            }
        }
        #endregion
    }
}
