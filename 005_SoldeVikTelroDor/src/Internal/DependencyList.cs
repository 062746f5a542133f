using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Data;
using System.Linq;
using System.Windows;
using System.Windows.Data;
using SoldeVik.TelroDor.Internal;

#nullable enable annotations

namespace SoldeVik.TelroDor.Internal
{
	/// <summary>
	/// Binds to a value of a handler object and compares the bound value with <see cref="Value"/>
	/// as the <see cref="CompareOperator"/> specifies.
	/// </summary>
	internal class BindingProxy2 : DependencyObject, IHitTester
	{
		/// <summary>
		/// The dependency property that does the heavy lifting.
		/// </summary>
		private static readonly DependencyProperty ValueProperty =
			DependencyProperty.Register("Value", typeof(object), typeof(BindingProxy2),
			new PropertyMetadata(null, OnTargetChanged));

		protected object? Data;

		/// <summary>
		/// The observable collection whose changes are currently watched.
		/// </summary>
		protected object? boundCollection;

		/// <summary>
		/// While set to true, changes of the bound value do not raise <see cref="Changed"/>.
		/// </summary>
		protected bool ChangeDataContext;

		/// <summary>
		/// Shared by all instances: stops watching a collection that is no longer the value and
		/// raises <see cref="Changed"/> when the bound value changes.
		/// </summary>
		protected static void OnTargetChanged(DependencyObject dependencyObject, DependencyPropertyChangedEventArgs e)
		{
			var dependency = (BindingProxy2)dependencyObject;
			if (dependency.Value != dependency.boundCollection && dependency.boundCollection is not null)
			{
				if (dependency.boundCollection is INotifyCollectionChanged collection)
					collection.CollectionChanged -= dependency.OnCollectionChanged;
				dependency.boundCollection = null;
			}
			if (dependency.Data is null || dependency.ChangeDataContext) return;

			dependency.Changed?.Invoke(dependency, EventArgs.Empty);
		}


		/// <summary>
		/// The WPF dependency property value that the binding delivers.
		/// </summary>
		private object? BoundValue => this.GetValue(ValueProperty);

		/// <summary>
		/// The XAML connection for the binding.
		/// </summary>
		public Binding? ValueBinding { get; set; }

		/// <summary>
		/// The value to compare with.
		/// </summary>
		public virtual object? Value { get; set; }

		/// <summary>
		/// How the bound value is compared with <see cref="Value"/>.
		/// </summary>
		public ActionKind CompareOperator { get; set; }

		/// <summary>
		/// A diagnostic method to display debug information.
		/// </summary>
		public override string ToString()
		{
			var expression = BindingOperations.GetBindingExpressionBase(this, ValueProperty) as BindingExpression;

			return string.Format("Binding Path: {0} - Target: {1} - Binding Type: {2}Value {3}",
				expression is null || expression.ParentBinding is null
					? "n/a" : expression.ParentBinding.GetType().Name,
				expression is not null ? expression.Target.DependencyObjectType.Name : "n/a",
				CompareOperator,
				Value);
		}

		public virtual bool IsHit(object? handlerValue, DependencyObject sourceObject)
		{
			var parentBinding = ValueBinding;

			if (parentBinding is null) return false;

			if (handlerValue != Data)
			{
				ChangeDataContext = true;

				if (BindingOperations.GetBindingExpressionBase(this, ValueProperty) is BindingExpression)
					ClearValue(ValueProperty);

				var createdBinding = handlerValue.CreateBinding(sourceObject, parentBinding);

				BindingOperations.SetBinding(this, ValueProperty, createdBinding);
				Data = handlerValue;

				if (createdBinding.Mode == BindingMode.OneTime)
					Changed = null; // This one does not issue update refresh events.

				ChangeDataContext = false;
			}

			if (CompareOperator == ActionKind.Property)
			{
				if (BoundValue is null) return false;
				return BoundValue.GetType().Name == (string?)Value;
			}

			if (CompareOperator == ActionKind.Collection)
			{
				var collection = Value as IEnumerable<object>;
				if (collection is null) return false;

				if (boundCollection is null)
					if (collection.GetType().IsGenericType &&
						collection.GetType().GetGenericTypeDefinition() == typeof(ObservableCollection<>))
					{
						((INotifyCollectionChanged)collection).CollectionChanged += OnCollectionChanged;
						boundCollection = collection;
					}

				return collection.Contains(BoundValue);
			}

			var data = BoundValue is null || Value is null ? Value
				: BoundValue is Enum ? Enum.Parse(BoundValue.GetType(), Value.ToString()!) : Convert.ChangeType(Value, BoundValue.GetType());
			var comparable = BoundValue as IComparable;

			return CompareOperator switch
			{
				ActionKind.Equal => object.Equals(BoundValue, data),
				ActionKind.NotEqual => !object.Equals(BoundValue, data),
				ActionKind.Greater => comparable is not null && comparable.CompareTo(data) > 0,
				ActionKind.Less => comparable is not null && comparable.CompareTo(data) < 0,
				ActionKind.GreaterOrEqual => comparable is not null && comparable.CompareTo(data) >= 0,
				ActionKind.LessOrEqual => comparable is not null && comparable.CompareTo(data) <= 0,
			};
		}

		internal void OnCollectionChanged(object? sender, EventArgs? eventArgs)
		{
			if (Changed is not null) Changed(this, EventArgs.Empty);
		}

		public virtual IHitTester Clone(bool cleanCopy = false)
		{
			var other = new BindingProxy2();
			other.Data = Data;
			other.Value = Value;

			other.ValueBinding = ValueBinding!.Clone().Tap(b => b.Mode = BindingMode.OneTime);

			other.CompareOperator = CompareOperator;

			return other;
		}

		public virtual void Clear()
		{
			Changed = null;
			Data = null;
			ClearValue(ValueProperty);
		}

		public event EventHandler? Changed;
	}

	/// <summary>
	/// A <see cref="BindingProxy2"/> that takes the value to compare with from a binding of its own.
	/// </summary>
	internal sealed class ValueBindingProxy : BindingProxy2
	{
		/// <summary>
		/// The dependency property that does the heavy lifting.
		/// </summary>
		private static readonly DependencyProperty ValueProperty =
				   DependencyProperty.Register("Value", typeof(object), typeof(ValueBindingProxy),
							new PropertyMetadata(null, OnTargetChanged));

		private Binding? filterBinding;
		public sealed override object? Value
		{
			get => GetValue(ValueProperty);
			set => base.Value = value;
		}

		/// <summary>
		/// The XAML connection for the value to compare with.
		/// </summary>
		public Binding? FilterBinding { get => filterBinding;
										set => filterBinding = value; }

		public override bool IsHit(object? handlerValue, DependencyObject sourceObject)
		{
			if (FilterBinding is null) return false;

			if (handlerValue != Data)
			{
				ChangeDataContext = true;

				if (BindingOperations.GetBindingExpressionBase(this, ValueProperty) is BindingExpression)
					ClearValue(ValueProperty);

				var boundCommand = FilterBinding!.Clone();
				if (boundCommand!.Source is null &&
					boundCommand!.RelativeSource is null && boundCommand!.ElementName is null)
					boundCommand!.Source = handlerValue;
				BindingOperations.SetBinding(this, ValueProperty, boundCommand);

				ChangeDataContext = false;
			}

			return base.IsHit(handlerValue, sourceObject);
		}

		public override IHitTester Clone(bool cleanCopy = false)
		{
			var other = new ValueBindingProxy();
			other.Data = Data;
			other.Value = Value;

			other.ValueBinding = ValueBinding!.Clone().Tap(b => b.Mode = BindingMode.OneTime);
			other.FilterBinding = FilterBinding!.Clone().Tap(b => b.Mode = BindingMode.OneTime);
			other.CompareOperator = CompareOperator;

			return other;
		}

		public override void Clear()
		{
			base.Clear();
			ClearValue(ValueProperty);
		}
	}
}
