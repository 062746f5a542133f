/*
 * Base class for change notification. Setters go through SetProperty, which raises PropertyChanged
 * only when the value differs, and subscribers are held in one delegate field that is updated
 * without locks.
 */
using System;
using System.ComponentModel;
using System.Linq.Expressions;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Threading;

namespace SoldeVik.TelroDor.Internal
{
    public abstract class ObservableObject : INotifyPropertyChanged
    {
        private PropertyChangedEventHandler _propertyChanged;

        public event PropertyChangedEventHandler PropertyChanged
        {
            add
            {
                PropertyChangedEventHandler oldHandler;
                PropertyChangedEventHandler newHandler;
                do
                {
                    // Lock-free subscribe: if another thread replaced the delegate between the
                    // read and the swap, CompareExchange returns a different value and the loop
                    // rebuilds the combined delegate from the new one.
                    oldHandler = _propertyChanged;
                    newHandler = (PropertyChangedEventHandler) Delegate.Combine(oldHandler, value);
                }
                while (Interlocked.CompareExchange(ref _propertyChanged, newHandler, oldHandler) != oldHandler);
            }
            remove
            {
                PropertyChangedEventHandler oldHandler;
                PropertyChangedEventHandler newHandler;
                do
                {
                    oldHandler = _propertyChanged;
                    newHandler = (PropertyChangedEventHandler) Delegate.Remove(oldHandler, value);
                }
                while (Interlocked.CompareExchange(ref _propertyChanged, newHandler, oldHandler) != oldHandler);
            }
        }

        protected bool SetProperty<T>(ref T backingField, T newValue, [CallerMemberName] string propertyName = null)
        {
            // object.Equals compares by value, so SetProperty(ref _isProviding, true) when the
            // field is already true returns false and raises nothing.
            if (Equals(backingField, newValue))
                return false;

            backingField = newValue;
            OnPropertyChanged(propertyName);
            return true;
        }

        protected virtual void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            // Copying to a local keeps a concurrent unsubscribe that empties the field from
            // causing a call on null.
            var handler = _propertyChanged;
            handler?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        protected void RaisePropertyChangedFor(Expression<Func<object>> expression)
        {
            if (expression == null) throw new ArgumentNullException(nameof(expression));
            // For value-type properties the lambda body is a conversion to object, so the member
            // is taken from the UnaryExpression operand; fields and other bodies throw.
            var member =
                expression.Body as MemberExpression ??
                (expression.Body as UnaryExpression)?.Operand as MemberExpression;

            if (member == null || !(member.Member is PropertyInfo))
                throw new ArgumentException(nameof(expression));

            OnPropertyChanged(member.Member.Name);
        }
    }
}
