/*
 * Holds small WPF helpers used inside the library. ChangeEventArgs carries an exception to event
 * handlers, and two immutable generic pairs compare by value. BindingExtensions act on a binding
 * expression only when one exists. KeyNavigationBehavior is an attached flag; turning it on
 * registers a key handler that moves focus to the next qualifying sibling control. EffectHost
 * holds one AttachableBehavior per object, disposing the old value before attaching the new one,
 * and BackgroundEffect is a behavior that keeps the attached object as a Control.
 */
namespace SoldeVik.TelroDor.Internal {
	/// <summary>
	/// The exception may be null; nothing here checks it, so handlers must test it before use.
	/// </summary>
	public sealed class ChangeEventArgs : System.EventArgs {
		private System.Exception exception;

		public System.Exception Exception {
			get {
				return exception;
			}
			private set {
				exception = value;
			}
		}

		/// <summary>
		/// Internal, so only this assembly can raise these arguments.
		/// </summary>
		internal ChangeEventArgs(System.Exception exception) {
			Exception = exception;
		}
	}

	/// <summary>
	/// Immutable pair whose equality and hash depend on both components, so it can serve as a
	/// dictionary key.
	/// </summary>
	internal sealed class SnappingPointWithValue<T0, T1> {
		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		private readonly T0 first;
		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		private readonly T1 second;

		public T0 First {
			get {
				return first;
			}
		}

		public T1 Second {
			get {
				return second;
			}
		}
	
		[System.Diagnostics.DebuggerHidden]
		public SnappingPointWithValue(T0 first, T1 second) {
			this.first = first;
			this.second = second;
		}

		[System.Diagnostics.DebuggerHidden]
		public override bool Equals(object obj) {
			// The as cast gives null for any other type, so this never equals a
			// ScoredSnappingPoint holding the same values.
			SnappingPointWithValue<T0, T1> other = obj as SnappingPointWithValue<T0, T1>;
			// Casting to object makes this a reference comparison, which also covers comparing an
			// instance with itself.
			if ((object)this == (object)other) {
				return true;
			}
			if (other == null) {
				return false;
			}
			return System.Collections.Generic.EqualityComparer<T0>.Default.Equals(first, other.first) && System.Collections.Generic.EqualityComparer<T1>.Default.Equals(second, other.second);
		}

		[System.Diagnostics.DebuggerHidden]
		public override int GetHashCode() {
			// Computes (seed * m + h1) * m + h2 with m = -1521134295, wrapping on overflow; the
			// unchecked constant keeps compile-time overflow from being an error, and the seed
			// differs from the sibling pair type's.
			return (unchecked(308950027 * -1521134295) + System.Collections.Generic.EqualityComparer<T0>.Default.GetHashCode(first)) * -1521134295 + System.Collections.Generic.EqualityComparer<T1>.Default.GetHashCode(second);
		}

		[System.Diagnostics.DebuggerHidden]
		public override string ToString() {
			string format = StringResourceDecoder.Decrypt("", 59214);
			object[] values = new object[2];
			T0 firstValue = first;
			// Null components go into the array as null instead of throwing, so formatting still
			// works for pairs holding null.
			values[0] = firstValue != null ? firstValue.ToString() : null;
			T1 secondValue = second;
			values[1] = secondValue != null ? secondValue.ToString() : null;
			return MessageFormatter.dqeo(null, format, values);
		}
	}

	/// <summary>
	/// Same shape as SnappingPointWithValue but a separate type, so instances of the two never
	/// compare equal.
	/// </summary>
	internal sealed class ScoredSnappingPoint<T0, T1> {
		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		private readonly T0 first;
		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		private readonly T1 second;

		public T0 First {
			get {
				return first;
			}
		}

		public T1 Second {
			get {
				return second;
			}
		}

		[System.Diagnostics.DebuggerHidden]
		public ScoredSnappingPoint(T0 first, T1 second) {
			this.first = first;
			this.second = second;
		}

		[System.Diagnostics.DebuggerHidden]
		public override bool Equals(object obj) {
			ScoredSnappingPoint<T0, T1> other = obj as ScoredSnappingPoint<T0, T1>;
			if ((object)this == (object)other) {
				return true;
			}
			if (other == null) {
				return false;
			}
			return System.Collections.Generic.EqualityComparer<T0>.Default.Equals(first, other.first) && System.Collections.Generic.EqualityComparer<T1>.Default.Equals(second, other.second);
		}

		[System.Diagnostics.DebuggerHidden]
		public override int GetHashCode() {
			// Same combination as the other pair, but with its own seed, so equal values in the
			// two types usually hash differently.
			return (unchecked(-778909356 * -1521134295) + System.Collections.Generic.EqualityComparer<T0>.Default.GetHashCode(first)) * -1521134295 + System.Collections.Generic.EqualityComparer<T1>.Default.GetHashCode(second);
		}

		[System.Diagnostics.DebuggerHidden]
		public override string ToString() {
			string format = StringResourceDecoder.Decrypt("", 60510);
			object[] values = new object[2];
			T0 firstValue = first;
			values[0] = firstValue != null ? firstValue.ToString() : null;
			T1 secondValue = second;
			values[1] = secondValue != null ? secondValue.ToString() : null;
			return MessageFormatter.dqeo(null, format, values);
		}
	}

	internal static class BindingExtensions {
		public static void UpdateBinding(this System.Windows.FrameworkElement element, System.Windows.DependencyProperty property) {
			// With no expression for this element and property, the call does nothing.
			System.Windows.Data.BindingExpression expression = SingletonHolder5094.dlet(element, property);
			if (expression != null) {
				SingletonHolder44510.dmon(expression);
			}
		}

		public static void RefreshBinding(this System.Windows.FrameworkElement element, System.Windows.DependencyProperty property) {
			System.Windows.Data.BindingExpression expression = SingletonHolder5094.dlet(element, property);
			if (expression != null) {
				SingletonHolder3049.dizf(expression);
			}
		}
	}

	internal sealed class KeyNavigationBehavior : System.Windows.DependencyObject {
		public static readonly System.Windows.DependencyProperty KeyNavigationEnabledProperty;

		/// <summary>
		/// Only a change to true does any work; a change to false returns at once and leaves any
		/// handler registered earlier in place. Each change to true on a FrameworkElement registers
		/// a new handler.
		/// </summary>
		private static void OnKeyNavigationEnabledChanged(System.Windows.DependencyObject d, System.Windows.DependencyPropertyChangedEventArgs e) {
			bool enabled = (bool)SingletonHolder0428.diew(ref e);
			if (!enabled) {
				return;
			}
			System.Windows.FrameworkElement element = d as System.Windows.FrameworkElement;
			if (element == null) {
				return;
			}
			SingletonHolder23011.dlxt(element, new System.Windows.Input.KeyEventHandler((object sender, System.Windows.Input.KeyEventArgs args) => {
				// Without a parent there are no siblings to search, so the key press is ignored.
				System.Windows.DependencyObject parent = InstanceHolder4397.csre((System.Windows.DependencyObject)sender);
				if (parent == null) {
					return;
				}
				int count = InstanceHolder4377.csra(parent);
				// Pairs each child index with its child and keeps the entries whose child is the
				// sender itself, compared by reference.
				System.Collections.Generic.IEnumerable<KeyedControl<int, System.Windows.DependencyObject>> current = System.Linq.Enumerable.Where<KeyedControl<int, System.Windows.DependencyObject>>(System.Linq.Enumerable.Select<int, KeyedControl<int, System.Windows.DependencyObject>>(StaticInstanceHolder410.crbe(0, count), (int index) => vcj.dqeu(index, InstanceHolder4387.csrc(parent, index))), (KeyedControl<int, System.Windows.DependencyObject> item) => (object)item.control == sender);
				// First throws if the sender is not among its parent's children, so this relies on
				// the handler's element being a direct child of that parent.
				int currentIndex = System.Linq.Enumerable.First<int>(System.Linq.Enumerable.Select<KeyedControl<int, System.Windows.DependencyObject>, int>(current, (KeyedControl<int, System.Windows.DependencyObject> item) => item.Key));
				// Starts the search just after the sender, so with the sender at index 2 the
				// candidates begin at index 3; non-Control children, the sender and children
				// failing the dklz check are skipped.
				System.Collections.Generic.IEnumerable<KeyedControl<int, System.Windows.Controls.Control>> following = System.Linq.Enumerable.Where<KeyedControl<int, System.Windows.Controls.Control>>(System.Linq.Enumerable.Select<int, KeyedControl<int, System.Windows.Controls.Control>>(StaticInstanceHolder410.crbe(currentIndex + 1, count), (int index) => vck.dqew(index, InstanceHolder4387.csrc(parent, index) as System.Windows.Controls.Control)), (KeyedControl<int, System.Windows.Controls.Control> item) => item.control != null && (object)item.control != sender && SingletonHolder28010.dklz(item.control));
				// Takes the earliest qualifying control; with none, next is null and focus stays
				// where it is.
				System.Windows.Controls.Control next = System.Linq.Enumerable.FirstOrDefault<System.Windows.Controls.Control>(System.Linq.Enumerable.Select<KeyedControl<int, System.Windows.Controls.Control>, System.Windows.Controls.Control>(following, (KeyedControl<int, System.Windows.Controls.Control> item) => item.control));
				if (next != null) {
					CellFocusSetter.dgrr(next);
				}
			}));
		}

		public static void SetKeyNavigationEnabled(System.Windows.FrameworkElement element, bool value) {
			InstanceHolder3967.csnw(element, KeyNavigationEnabledProperty, (object)value);
		}

		public static bool GetKeyNavigationEnabled(System.Windows.FrameworkElement element) {
			return (bool)InstanceHolder3957.csnu(element, KeyNavigationEnabledProperty);
		}

		static KeyNavigationBehavior() {
			// Default false, so the callback does not run until the flag is set to true.
			KeyNavigationEnabledProperty = InstanceHolder4067.csoq(StringResourceDecoder.Decrypt("", 58921), SingletonHolder0294.GetTypeFromHandle(typeof(bool).TypeHandle), SingletonHolder0294.GetTypeFromHandle(typeof(KeyNavigationBehavior).TypeHandle), SingletonHolder0828.dihy((object)false, new System.Windows.PropertyChangedCallback(OnKeyNavigationEnabledChanged)));
		}
	}

	/// <summary>
	/// Attach must be called before OnAttached can rely on AssociatedObject; disposing calls
	/// OnDetached but leaves AssociatedObject set.
	/// </summary>
	internal abstract class AttachableBehavior : System.Windows.DependencyObject, System.IDisposable {
		private System.Windows.DependencyObject associatedObject;

		protected System.Windows.DependencyObject AssociatedObject {
			get {
				return associatedObject;
			}
			private set {
				associatedObject = value;
			}
		}

		protected abstract void OnAttached();

		protected abstract void OnDetached();

		internal void Attach(System.Windows.DependencyObject target) {
			// Set before OnAttached runs so overrides can read it.
			AssociatedObject = target;
			OnAttached();
		}

		void System.IDisposable.Dispose() {
			OnDetached();
		}
	}

	internal sealed class EffectHost : System.Windows.DependencyObject {
		public static readonly System.Windows.DependencyProperty EffectProperty;

		/// <summary>
		/// The old value is handled before the new one, so a behavior being replaced is disposed
		/// before its successor attaches.
		/// </summary>
		private static void OnEffectChanged(System.Windows.DependencyObject d, System.Windows.DependencyPropertyChangedEventArgs e) {
			object oldValue = SingletonHolder2029.diri(ref e);
			// The lambda receives the old value as IDisposable; AttachableBehavior implements
			// IDisposable explicitly, so a replaced behavior's OnDetached is reached this way.
			ObjectExtensions.ForType<System.IDisposable, object>(oldValue, (System.IDisposable disposable) => {
				SingletonHolder0954.cnnd(disposable);
			});
			// The new value is passed on as an AttachableBehavior together with the object that
			// owns the property.
			ObjectExtensions.ForType<AttachableBehavior, object>(SingletonHolder0428.diew(ref e), (AttachableBehavior behavior) => {
				vcq.dqfi(behavior, d);
			});
		}

		static EffectHost() {
			// Registered with type AttachableBehavior and default null, so an unset property has
			// no behavior.
			EffectProperty = SingletonHolder3177.dbjp(StringResourceDecoder.Decrypt("", 58536), SingletonHolder0294.GetTypeFromHandle(typeof(AttachableBehavior).TypeHandle), SingletonHolder0294.GetTypeFromHandle(typeof(EffectHost).TypeHandle), SingletonHolder0828.dihy(null, new System.Windows.PropertyChangedCallback(OnEffectChanged)));
		}
	}

	internal sealed class BackgroundEffect : AttachableBehavior {
		public static readonly System.Windows.DependencyProperty OpacityProperty;
		public static readonly System.Windows.DependencyProperty BackgroundVisualProperty;

		private System.Windows.Controls.Control control;

		/// <summary>
		/// Anything that is not a Control leaves control null, so code using it must check for
		/// null.
		/// </summary>
		protected override void OnAttached() {
			control = AssociatedObject as System.Windows.Controls.Control;
		}

		protected override void OnDetached() {
			if (control != null) {
				control = null;
			}
		}

		private static void OnOpacityChanged(System.Windows.DependencyObject d, System.Windows.DependencyPropertyChangedEventArgs e) {
		}

		public double Opacity {
			get {
				return (double)SingletonHolder3147.dbjj(this, OpacityProperty);
			}
			set {
				SingletonHolder3157.dbjl(this, OpacityProperty, (object)value);
			}
		}

		private static void OnBackgroundVisualChanged(System.Windows.DependencyObject d, System.Windows.DependencyPropertyChangedEventArgs e) {
		}

		public System.Windows.Media.Visual BackgroundVisual {
			get {
				return (System.Windows.Media.Visual)SingletonHolder3147.dbjj(this, BackgroundVisualProperty);
			}
			set {
				SingletonHolder3157.dbjl(this, BackgroundVisualProperty, value);
			}
		}

		static BackgroundEffect() {
			// The default is boxed as the double literal 0d, because the Opacity getter unboxes
			// with a cast to double, and a boxed int would make that cast throw.
			OpacityProperty = SingletonHolder3177.dbjp(StringResourceDecoder.Decrypt("", 58871), SingletonHolder0294.GetTypeFromHandle(typeof(double).TypeHandle), SingletonHolder0294.GetTypeFromHandle(typeof(BackgroundEffect).TypeHandle), SingletonHolder0828.dihy((object)0d, new System.Windows.PropertyChangedCallback(OnOpacityChanged)));
			// Default null, so BackgroundVisual reads as null until a visual is assigned.
			BackgroundVisualProperty = SingletonHolder3177.dbjp(StringResourceDecoder.Decrypt("", 58463), SingletonHolder0294.GetTypeFromHandle(typeof(System.Windows.Media.Visual).TypeHandle), SingletonHolder0294.GetTypeFromHandle(typeof(BackgroundEffect).TypeHandle), SingletonHolder0828.dihy(null, new System.Windows.PropertyChangedCallback(OnBackgroundVisualChanged)));
		}
	}
}
