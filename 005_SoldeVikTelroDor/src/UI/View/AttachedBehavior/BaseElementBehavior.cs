using System.Windows;
using Microsoft.Xaml.Behaviors;

namespace SoldeVik.TelroDor.UI.View.AttachedBehavior
{
    /// <summary>
    ///     Base of the part's element behaviors: hands attaching and detaching to <see cref="OnCustomAttach" /> and <see cref="OnCustomDetach" />.
    /// </summary>
    public abstract class BaseElementBehavior<T> : Behavior<T> where T : DependencyObject
    {
        protected override void OnAttached()
        {
            base.OnAttached();
            this.OnCustomAttach();
        }

        protected override void OnDetaching()
        {
            this.OnCustomDetach();
            base.OnDetaching();
        }

        protected virtual void OnCustomAttach() { }

        protected virtual void OnCustomDetach() { }
    }
}
