// Stand-in for the XAML behaviors library: a behavior attached to one element, told when it is attached and detached.
using System;
using System.Windows;

namespace Microsoft.Xaml.Behaviors
{
    public abstract class Behavior : DependencyObject
    {
        private readonly Type associatedType;
        private DependencyObject associatedObject;

        protected Behavior(Type associatedType) => this.associatedType = associatedType;

        protected DependencyObject AssociatedObjectCore => this.associatedObject;

        public void Attach(DependencyObject dependencyObject)
        {
            if (dependencyObject == this.associatedObject)
                return;
            if (this.associatedObject != null)
                throw new InvalidOperationException("The behavior is already attached to another element.");
            if (dependencyObject != null && !this.associatedType.IsInstanceOfType(dependencyObject))
                throw new InvalidOperationException($"The behavior can only be attached to a {this.associatedType.Name}.");
            this.associatedObject = dependencyObject;
            this.OnAttached();
        }

        public void Detach()
        {
            if (this.associatedObject == null)
                return;
            this.OnDetaching();
            this.associatedObject = null;
        }

        protected virtual void OnAttached() { }

        protected virtual void OnDetaching() { }
    }

    public abstract class Behavior<T> : Behavior where T : DependencyObject
    {
        protected Behavior() : base(typeof(T)) { }

        protected T AssociatedObject => (T)this.AssociatedObjectCore;
    }
}
