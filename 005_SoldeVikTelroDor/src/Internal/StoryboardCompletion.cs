/*
 * Builds WPF storyboard animations from property expressions, runs callbacks when storyboards
 * complete, and supplies attached properties and value converters for bindings. The target helpers
 * set a timeline's target and property path and return the same timeline so calls can be chained.
 * AnimateProperty picks a double, color or discrete object animation by the value type. It
 * resolves the target object by compiling the owner part of the expression, caches that delegate
 * in a shared dictionary, and adds the timeline to the storyboard. AttachCompletion wires a
 * Completed handler that removes itself, and the Begin helpers attach it before starting. The
 * converters map booleans, integers and collections to visibility or booleans, and a string
 * parameter can invert the result.
 */
namespace SoldeVik.TelroDor.Internal
{
  #pragma warning disable 1591, 1573
  /// <summary>
  /// Extension methods that can be chained while building a storyboard, plus helpers that start it
  /// with a completion callback.
  /// </summary>
  internal static class AnimationExtensions
  {
    /// <summary>
    /// Holds the storyboard, the delegate subscribed to its Completed event and the callback, so
    /// the handler can remove exactly the delegate instance that was added.
    /// </summary>
    internal sealed class StoryboardCompletion
    {
      public System.Windows.Media.Animation.Storyboard Storyboard;

      public System.EventHandler Handler;

      public System.Action Callback;

      /// <summary>
      /// Detaches before invoking the callback, so each attachment runs its callback at most once,
      /// even if the storyboard is begun again or the callback throws.
      /// </summary>
      internal void OnStoryboardCompleted(object sender, System.EventArgs e)
      {
        Storyboard.Completed -= Handler;
        Callback.Invoke();
      }

      // Constructors
      public StoryboardCompletion()
      {
      }
    }

    /// <summary>
    /// Maps the owner part of a property expression to a compiled delegate that evaluates it. The
    /// expression node itself is the key, so a compiled accessor is reused only when that same node
    /// is passed again. SetTargetExpression and AnimateProperty both use it.
    /// </summary>
    private static readonly System.Collections.Generic.Dictionary<System.Linq.Expressions.Expression, System.Func<System.Windows.DependencyObject>> accessorCache = new System.Collections.Generic.Dictionary<System.Linq.Expressions.Expression, System.Func<System.Windows.DependencyObject>>();

    /// <summary>
    /// Targets the timeline by name. The name is resolved in a name scope when the storyboard
    /// begins, not during this call. The return value is the same timeline typed as TTimeline,
    /// which keeps the concrete animation type for chaining.
    /// </summary>
    public static TTimeline SetTargetNamed<TTimeline>(this TTimeline timeline, string targetName, string propertyPath) where TTimeline : System.Windows.Media.Animation.Timeline
    {
      if (timeline == null)
        throw new System.ArgumentNullException(StringResourceDecoder.Decrypt("", 58524));
      if (targetName == null)
        throw new System.ArgumentNullException(StringResourceDecoder.Decrypt("", 57493));
      if (propertyPath == null)
        throw new System.ArgumentNullException(StringResourceDecoder.Decrypt("", 62407));
      System.Windows.Media.Animation.Storyboard.SetTargetName(timeline, targetName);
      System.Windows.Media.Animation.Storyboard.SetTargetProperty(timeline, new System.Windows.PropertyPath(propertyPath));
      return timeline;
    }

    /// <summary>
    /// Targets a concrete object rather than a name, with the property given as a path string that
    /// is parsed by PropertyPath. All three arguments are checked before anything is set.
    /// </summary>
    public static TTimeline SetTargetObject<TTimeline>(this TTimeline timeline, System.Windows.DependencyObject target, string propertyPath) where TTimeline : System.Windows.Media.Animation.Timeline
    {
      if (timeline == null)
        throw new System.ArgumentNullException(StringResourceDecoder.Decrypt("", 58819));
      if (target == null)
        throw new System.ArgumentNullException(StringResourceDecoder.Decrypt("", 57543));
      if (propertyPath == null)
        throw new System.ArgumentNullException(StringResourceDecoder.Decrypt("", 61391));
      System.Windows.Media.Animation.Storyboard.SetTarget(timeline, target);
      System.Windows.Media.Animation.Storyboard.SetTargetProperty(timeline, new System.Windows.PropertyPath(propertyPath));
      return timeline;
    }

    /// <summary>
    /// Passes the DependencyProperty object itself as the path, so no string has to be parsed to
    /// find the property.
    /// </summary>
    public static TTimeline SetTargetDependencyProperty<TTimeline>(this TTimeline timeline, System.Windows.DependencyObject target, System.Windows.DependencyProperty property) where TTimeline : System.Windows.Media.Animation.Timeline
    {
      if (timeline == null)
        throw new System.ArgumentNullException(StringResourceDecoder.Decrypt("", 62588));
      if (target == null)
        throw new System.ArgumentNullException(StringResourceDecoder.Decrypt("", 57459));
      if (property == null)
        throw new System.ArgumentNullException(StringResourceDecoder.Decrypt("", 61081));
      System.Windows.Media.Animation.Storyboard.SetTarget(timeline, target);
      System.Windows.Media.Animation.Storyboard.SetTargetProperty(timeline, new System.Windows.PropertyPath(property));
      return timeline;
    }

    /// <summary>
    /// Finds the target object and property name from an expression such as () =&gt;
    /// element.Opacity, without a separate target argument.
    /// </summary>
    public static TTimeline SetTargetExpression<TTimeline, TProperty>(this TTimeline timeline, System.Linq.Expressions.Expression<System.Func<TProperty>> property) where TTimeline : System.Windows.Media.Animation.Timeline
    {
      if (timeline == null)
        throw new System.ArgumentNullException(StringResourceDecoder.Decrypt("", 63503));
      if (property == null)
        throw new System.ArgumentNullException(StringResourceDecoder.Decrypt("", 61218));

      // Accepts a bare member access or one wrapped in a unary node, such as a conversion of the
      // property value to TProperty.
      System.Linq.Expressions.MemberExpression member = property.Body as System.Linq.Expressions.MemberExpression;
      if (member == null)
        member = property.Body is System.Linq.Expressions.UnaryExpression ? ((System.Linq.Expressions.UnaryExpression)property.Body).Operand as System.Linq.Expressions.MemberExpression : null;
      // Fields and methods are rejected; only a property access can become a property path.
      if (member == null || !(member.Member is System.Reflection.PropertyInfo))
        throw new System.ArgumentException(StringResourceDecoder.Decrypt("", 61677));
      // The owner's static type must derive from DependencyObject. IsSubclassOf is false for
      // DependencyObject itself.
      if (!member.Expression.Type.IsSubclassOf(typeof(System.Windows.DependencyObject)))
        throw new System.ArgumentException(StringResourceDecoder.Decrypt("", 61995));
      if (!accessorCache.ContainsKey(member.Expression))
        accessorCache.Add(member.Expression, System.Linq.Expressions.Expression.Lambda<System.Func<System.Windows.DependencyObject>>(member.Expression).Compile());

      // The owner is evaluated now, so the timeline is bound to the object the expression yields
      // during this call, not when the storyboard runs.
      System.Windows.Media.Animation.Storyboard.SetTarget(timeline, accessorCache[member.Expression].Invoke());
      // Only the member name becomes the path, and it is resolved against the target object.
      System.Windows.Media.Animation.Storyboard.SetTargetProperty(timeline, new System.Windows.PropertyPath(member.Member.Name));
      return timeline;
    }

    /// <summary>
    /// Converts seconds to a TimeSpan (0.25 becomes 250 ms) and passes every other argument to
    /// AnimateProperty unchanged.
    /// </summary>
    public static System.Windows.Media.Animation.Storyboard AnimatePropertySeconds<T>(this System.Windows.Media.Animation.Storyboard storyboard, System.Linq.Expressions.Expression<System.Func<T>> property, T to, double seconds, System.Windows.Media.Animation.EasingFunctionBase easingFunction = null, System.Nullable<System.TimeSpan> beginTime = null)
    {
      return AnimateProperty<T>(storyboard, property, to, System.TimeSpan.FromSeconds(seconds), easingFunction, beginTime);
    }

    /// <summary>
    /// Builds one timeline for the property in the expression, animating it to the given value, and
    /// appends it to the storyboard.
    /// </summary>
    public static System.Windows.Media.Animation.Storyboard AnimateProperty<T>(this System.Windows.Media.Animation.Storyboard storyboard, System.Linq.Expressions.Expression<System.Func<T>> property, T to, System.TimeSpan duration, System.Windows.Media.Animation.EasingFunctionBase easingFunction = null, System.Nullable<System.TimeSpan> beginTime = null)
    {
      if (storyboard == null)
        throw new System.ArgumentNullException(StringResourceDecoder.Decrypt("", 62398));
      if (property == null)
        throw new System.ArgumentNullException(StringResourceDecoder.Decrypt("", 62942));

      System.Linq.Expressions.Expression body = property.Body;
      T from = default(T);
      // If the body is an assignment node, its right side is compiled and run once to get the
      // start value, and its left side becomes the target. Otherwise no From is set, and the
      // animation starts from the property's current value.
      System.Linq.Expressions.BinaryExpression assignment = body as System.Linq.Expressions.BinaryExpression;
      if (assignment != null && assignment.NodeType == System.Linq.Expressions.ExpressionType.Assign)
      {
        from = System.Linq.Expressions.Expression.Lambda<System.Func<T>>(assignment.Right).Compile().Invoke();
        body = assignment.Left;
      }

      System.Windows.Media.Animation.Timeline timeline;
      // Float and decimal values are converted to double and animated through a DoubleAnimation,
      // so the animation produces double values.
      if (typeof(T) == typeof(double) || typeof(T) == typeof(float) || typeof(T) == typeof(decimal))
      {
        System.Windows.Media.Animation.DoubleAnimation doubleAnimation = new System.Windows.Media.Animation.DoubleAnimation();
        doubleAnimation.BeginTime = beginTime;
        doubleAnimation.To = new System.Nullable<double>(System.Convert.ToDouble((object)to));
        doubleAnimation.Duration = new System.Windows.Duration(duration);
        doubleAnimation.EasingFunction = easingFunction;
        timeline = doubleAnimation;
        if (assignment != null)
          doubleAnimation.From = new System.Nullable<double>(System.Convert.ToDouble((object)from));
      }
      else if (typeof(T) == typeof(System.Windows.Media.Color))
      {
        System.Windows.Media.Animation.ColorAnimation colorAnimation = new System.Windows.Media.Animation.ColorAnimation();
        colorAnimation.BeginTime = beginTime;
        colorAnimation.To = (System.Nullable<System.Windows.Media.Color>)System.Convert.ChangeType((object)to, typeof(System.Windows.Media.Color));
        colorAnimation.Duration = new System.Windows.Duration(duration);
        colorAnimation.EasingFunction = easingFunction;
        timeline = colorAnimation;
        if (assignment != null)
          colorAnimation.From = (System.Nullable<System.Windows.Media.Color>)System.Convert.ChangeType((object)from, typeof(System.Windows.Media.Color));
      }
      else
      {
        // Other types get a discrete keyframe animation, which jumps to the value instead of
        // interpolating. Such an animation has no use for an easing function, so one is rejected.
        if (easingFunction != null)
          throw new System.NotSupportedException(StringResourceDecoder.Decrypt("", 62070));
        System.Windows.Media.Animation.DiscreteObjectKeyFrame keyFrame = new System.Windows.Media.Animation.DiscreteObjectKeyFrame();
        // The switch happens at beginTime if one is given, otherwise at the end of the duration.
        // With no beginTime and 2 seconds, the value changes at 2 s. This animation gets neither a
        // BeginTime nor a Duration of its own.
        keyFrame.KeyTime = System.Windows.Media.Animation.KeyTime.FromTimeSpan(beginTime.GetValueOrDefault(duration));
        keyFrame.Value = (object)to;
        System.Windows.Media.Animation.ObjectAnimationUsingKeyFrames objectAnimation = new System.Windows.Media.Animation.ObjectAnimationUsingKeyFrames();
        objectAnimation.KeyFrames.Add(keyFrame);
        timeline = objectAnimation;
      }

      // Runs the same member checks as SetTargetExpression, applied to the left side when the body
      // was an assignment.
      System.Linq.Expressions.MemberExpression member = body as System.Linq.Expressions.MemberExpression;
      if (!(body is System.Linq.Expressions.MemberExpression))
        member = body is System.Linq.Expressions.UnaryExpression ? ((System.Linq.Expressions.UnaryExpression)body).Operand as System.Linq.Expressions.MemberExpression : null;
      if (member == null || !(member.Member is System.Reflection.PropertyInfo))
        throw new System.ArgumentException(StringResourceDecoder.Decrypt("", 61471));
      if (!member.Expression.Type.IsSubclassOf(typeof(System.Windows.DependencyObject)))
        throw new System.ArgumentException(StringResourceDecoder.Decrypt("", 57825));
      if (!accessorCache.ContainsKey(member.Expression))
        accessorCache.Add(member.Expression, System.Linq.Expressions.Expression.Lambda<System.Func<System.Windows.DependencyObject>>(member.Expression).Compile());

      // Evaluates the cached accessor now, so the target is fixed to the object returned during
      // this call.
      System.Windows.DependencyObject target = accessorCache[member.Expression].Invoke();
      System.Windows.Media.Animation.Storyboard.SetTarget(timeline, target);
      // Looks for a public static field on the target's runtime type, inherited ones included,
      // whose name is built by formatting the property name. If the field is found, its value
      // serves as the path object. Otherwise the property name string is the path.
      System.Reflection.FieldInfo propertyField = target.GetType().GetField(string.Format(StringResourceDecoder.Decrypt("", 61027), member.Member.Name), System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.FlattenHierarchy);
      System.Windows.Media.Animation.Storyboard.SetTargetProperty(timeline, propertyField != null ? new System.Windows.PropertyPath(propertyField.GetValue(target)) : new System.Windows.PropertyPath(member.Member.Name));
      // Appends the timeline and returns the storyboard, so several AnimateProperty calls chain
      // into one storyboard.
      storyboard.Children.Add(timeline);
      return storyboard;
    }

    /// <summary>
    /// Each call subscribes a new handler, so attaching twice runs both callbacks on the next
    /// completion. The fields are filled before the null checks, but nothing is subscribed unless
    /// both checks pass.
    /// </summary>
    public static System.Windows.Media.Animation.Storyboard AttachCompletion(this System.Windows.Media.Animation.Storyboard storyboard, System.Action callback)
    {
      StoryboardCompletion completion = new StoryboardCompletion();
      completion.Storyboard = storyboard;
      completion.Callback = callback;
      if (completion.Storyboard == null)
        throw new System.ArgumentNullException(StringResourceDecoder.Decrypt("", 62177));
      if (completion.Callback == null)
        throw new System.ArgumentNullException(StringResourceDecoder.Decrypt("", 57910));
      completion.Handler = null;
      // The delegate is stored before subscribing, so OnStoryboardCompleted later removes this
      // same instance.
      completion.Handler = new System.EventHandler(completion.OnStoryboardCompleted);
      completion.Storyboard.Completed += completion.Handler;
      return completion.Storyboard;
    }

    /// <summary>
    /// Subscribes before Begin, so the handler is already in place when the storyboard starts. Its
    /// own null checks fail before any subscription is made.
    /// </summary>
    public static System.Windows.Media.Animation.Storyboard BeginWithAction(this System.Windows.Media.Animation.Storyboard storyboard, System.Action callback)
    {
      if (storyboard == null)
        throw new System.ArgumentNullException(StringResourceDecoder.Decrypt("", 59429));
      if (callback == null)
        throw new System.ArgumentNullException(StringResourceDecoder.Decrypt("", 57664));
      AttachCompletion(storyboard, callback);
      storyboard.Begin();
      return storyboard;
    }

    /// <summary>
    /// Begins the storyboard in the context of element, which supplies the name scope for targets
    /// set by name. With isControllable true, the storyboard can later be paused or stopped through
    /// that element.
    /// </summary>
    public static System.Windows.Media.Animation.Storyboard BeginWithElement(this System.Windows.Media.Animation.Storyboard storyboard, System.Windows.FrameworkElement element, System.Action callback, bool isControllable = true)
    {
      if (storyboard == null)
        throw new System.ArgumentNullException(StringResourceDecoder.Decrypt("", 61019));
      if (callback == null)
        throw new System.ArgumentNullException(StringResourceDecoder.Decrypt("", 58924));
      AttachCompletion(storyboard, callback);
      storyboard.Begin(element, isControllable);
      return storyboard;
    }
  }
  #pragma warning disable 1591, 1573
  /// <summary>
  /// Owns two attached properties, one holding an IHitTester and one holding a ValueToken, and both
  /// default to null. The Get wrappers cast the stored value back to the declared type.
  /// </summary>
  internal sealed class AttachedValues : System.Windows.DependencyObject
  {
    public static readonly System.Windows.DependencyProperty ValueAttachedProperty;

    public static readonly System.Windows.DependencyProperty TokenAttachedProperty;

    private static void OnValueAttachedChanged(object sender, System.Windows.DependencyPropertyChangedEventArgs e)
    {
    }

    public static void SetValueAttached(System.Windows.DependencyObject element, IHitTester value)
    {
      element.SetValue(ValueAttachedProperty, value);
    }

    public static IHitTester GetValueAttached(System.Windows.DependencyObject element)
    {
      return (IHitTester)element.GetValue(ValueAttachedProperty);
    }

    public static void SetTokenAttached(System.Windows.DependencyObject element, ValueToken value)
    {
      element.SetValue(TokenAttachedProperty, value);
    }

    public static ValueToken GetTokenAttached(System.Windows.DependencyObject element)
    {
      return (ValueToken)element.GetValue(TokenAttachedProperty);
    }

    // Constructors
    static AttachedValues()
    {
      // Registration runs in the static constructor, so both fields are set before any wrapper on
      // this class reads them.
      ValueAttachedProperty = System.Windows.DependencyProperty.RegisterAttached(StringResourceDecoder.Decrypt("", 58600), typeof(IHitTester), typeof(AttachedValues), new System.Windows.PropertyMetadata(null, new System.Windows.PropertyChangedCallback(OnValueAttachedChanged)));
      TokenAttachedProperty = System.Windows.DependencyProperty.RegisterAttached(StringResourceDecoder.Decrypt("", 63304), typeof(ValueToken), typeof(AttachedValues), new System.Windows.PropertyMetadata((object)null));
    }
  }

  /// <summary>
  /// Has no members, so instances differ only by identity, and a token compares equal only to
  /// itself.
  /// </summary>
  internal sealed class ValueToken
  {
    // Constructors
    public ValueToken()
    {
    }
  }

  /// <summary>
  /// Registers one attached property that holds a ValueToken and defaults to null. It is a separate
  /// property from AttachedValues' token property, so a value set through one is not read through
  /// the other.
  /// </summary>
  internal sealed class TokenHost : System.Windows.DependencyObject
  {
    public static readonly System.Windows.DependencyProperty TokenHostProperty;

    public static void SetToken(System.Windows.DependencyObject element, ValueToken value)
    {
      element.SetValue(TokenHostProperty, value);
    }

    public static ValueToken GetToken(System.Windows.DependencyObject element)
    {
      return (ValueToken)element.GetValue(TokenHostProperty);
    }

    // Constructors
    static TokenHost()
    {
      TokenHostProperty = System.Windows.DependencyProperty.RegisterAttached(StringResourceDecoder.Decrypt("", 58446), typeof(ValueToken), typeof(TokenHost), new System.Windows.PropertyMetadata((object)null));
    }
  }

  /// <summary>
  /// Maps true and false to two configurable visibilities, and a parameter of "True" swaps them.
  /// </summary>
  internal sealed class BoolToVisibilityConverter : ConverterBase<bool, System.Windows.Visibility>
  {
    private System.Nullable<System.Windows.Visibility> trueVisibility;

    private System.Nullable<System.Windows.Visibility> falseVisibility;

    public System.Windows.Visibility TrueVisibility
    {
      get
      {
        // An unset TrueVisibility falls back to default(Visibility), which is Visible.
        return trueVisibility.GetValueOrDefault();
      }
      set
      {
        trueVisibility = new System.Nullable<System.Windows.Visibility>(value);
      }
    }

    public System.Windows.Visibility FalseVisibility
    {
      get
      {
        // An unset FalseVisibility falls back to Collapsed.
        return falseVisibility.GetValueOrDefault(System.Windows.Visibility.Collapsed);
      }
      set
      {
        falseVisibility = new System.Nullable<System.Windows.Visibility>(value);
      }
    }

    protected override System.Windows.Visibility Convert(bool value, string parameter)
    {
      // A parameter that does not parse as a boolean leaves invert false, because TryParse writes
      // false when it fails.
      bool invert = false;
      if (parameter != null)
        bool.TryParse(parameter, out invert);
      // XOR flips the input when invert is true: value true with parameter "True" yields
      // FalseVisibility.
      return value ^ invert ? TrueVisibility : FalseVisibility;
    }

    protected override bool ConvertBack(System.Windows.Visibility value, string parameter)
    {
      bool invert = false;
      if (parameter != null)
        bool.TryParse(parameter, out invert);
      // When both visibilities are set to the same value, this first test wins and true is
      // returned. A visibility that matches neither, such as Hidden under the defaults, reaches
      // the throw.
      if ((value == TrueVisibility && !invert) || (value == FalseVisibility && invert))
        return true;
      if ((value == FalseVisibility && !invert) || (value == TrueVisibility && invert))
        return false;
      throw new System.InvalidOperationException(StringResourceDecoder.Decrypt("", 60028));
    }
  }

  internal sealed class EnumerableNotEmptyConverter : ConverterBase<System.Collections.IEnumerable, bool>
  {
    protected override bool Convert(System.Collections.IEnumerable value, string parameter)
    {
      // OfType skips null elements, so a null collection and a collection holding only nulls both
      // give false, while [null, 1] gives true.
      return value != null && System.Linq.Enumerable.Any<object>(System.Linq.Enumerable.OfType<object>(value));
    }
  }

  internal sealed class IntToBoolConverter : ConverterBase<int, bool>
  {
    protected override bool Convert(int value, string parameter)
    {
      // The != comparison binds tighter than ^, so the parameter match inverts the result. Value 3
      // with no match gives true, with a match false, and a negative value counts as non-zero.
      return value != 0 ^ string.Equals(parameter, StringResourceDecoder.Decrypt("", 62998));
    }
  }

  internal sealed class IntToVisibilityConverter : ConverterBase<int, System.Windows.Visibility>
  {
    protected override System.Windows.Visibility Convert(int value, string parameter)
    {
      // Value 5 with no parameter match gives Visible, and 0 gives Collapsed. A matching parameter
      // swaps these, and a null parameter never matches.
      if (!(value == 0 ^ string.Equals(parameter, StringResourceDecoder.Decrypt("", 59330))))
        return System.Windows.Visibility.Visible;
      else
        return System.Windows.Visibility.Collapsed;
    }
  }
}
