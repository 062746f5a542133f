using System;
using System.Linq.Expressions;
using System.Runtime.CompilerServices;
using System.ComponentModel;
using System.Reflection;

namespace SoldeVik.Mvvm.Common
{
	/// <summary>
	/// Implements the <see cref="INotifyPropertyChanged"/> interface and exposes a 
	/// <see cref="SetProperty"/> method for derived classes to set properties and
	/// raise the <see cref="PropertyChanged"/> event.
	/// </summary>
	public abstract class BindableBase : INotifyPropertyChanged
	{
		public event PropertyChangedEventHandler PropertyChanged;

		protected bool SetProperty<T>(ref T storage, T value, [CallerMemberName] string propertyName = null)
		{
			if (Equals(storage, value))
				return false;
			storage = value;
			OnPropertyChanged(propertyName);

			return true;
		}

		protected virtual void OnPropertyChanged([CallerMemberName] string propertyName = null)
		{
			if (PropertyChanged != null)
				PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
		}

		/// <summary>
		/// Raises a change notification for the property referenced by the specified expression.
		/// </summary>
		/// <param name="expression">An expression that returns the property.</param>
		protected void OnPropertyChanged(Expression<Func<object>> expression)
		{
			if (expression == null)
				throw new ArgumentNullException(nameof(expression));
			MemberExpression memberExpression = expression.Body as MemberExpression;
			if (memberExpression == null)
				memberExpression = (expression.Body as UnaryExpression)?.Operand as MemberExpression;
			if (memberExpression == null || !(memberExpression.Member is PropertyInfo))
				throw new ArgumentException(nameof(expression));
			OnPropertyChanged(memberExpression.Member.Name);
		}
	}
}
