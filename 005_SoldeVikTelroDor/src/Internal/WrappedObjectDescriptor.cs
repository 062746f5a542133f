using System;
using System.ComponentModel;
using System.Linq;

namespace SoldeVik.TelroDor.Internal
{
  internal sealed class WrappedObjectDescriptor<T> : IPropertyBag, ICustomTypeDescriptor,
    INotifyPropertyChanged, IItemChangeNotifier, IProgressNotifier where T : class
  {
    private const char PathSeparator = '.';

    protected PropertyDescriptorCollection Properties = new PropertyDescriptorCollection(null);

    /// <summary>
    /// Gets or sets the wrapped instance.
    /// </summary>
    public T Instance { get; protected set; }

    /// <summary>
    /// Gets or sets the wrapped instance as an object.
    /// </summary>
    public object Component { get => Instance; set => Instance = value as T; }

    /// <summary>
    /// Initializes a new instance of the <see cref="WrappedObjectDescriptor{T}"/> class.
    /// </summary>
    /// <param name="value">The value.</param>
    /// <param name="properties">The properties.</param>
    public WrappedObjectDescriptor(T value, PropertyDescriptorCollection properties)
    {
      Instance = value;
      Properties = properties;

      if (Properties == null)
        return;

      foreach (var property in Properties.OfType<PropertyDescriptor>())
      {
        property.AddValueChanged(this, Handler);

        var notifier = property as IItemChangeNotifier;
        if (notifier != null)
          notifier.ChildChanged += OnChildChanged;
        if (property is IProgressNotifier progress)
          progress.ChildStateChanged += OnChildStateChanged;

        var nestedDefinition = typeof(NestedObjectDescriptor<>);
        var descriptorType = property.GetType();
        if (!IsOfGenericDefinition(descriptorType, nestedDefinition))
        {
          if (descriptorType.BaseType == null)
            continue;

          if (!IsOfGenericDefinition(descriptorType.BaseType, nestedDefinition))
            continue;
        }

        if (!(property.GetValue(property) is IPropertyBag nested))
          continue;

        nested.PropertyChanged += delegate(object _, PropertyChangedEventArgs args)
        {
          RaisePropertyChanged(string.Format("", property.Name, args.PropertyName));
        };
        nested.ChildChanged += OnNestedChildChanged;
      }
    }

    private void Handler(object sender, EventArgs e)
    {
      var args = e as PropertyChangedEventArgs;
      if (args == null)
        return;

      var value = this[args.PropertyName];
      SetComponentValue(Component, args.PropertyName, value);
      RaisePropertyChanged(args.PropertyName);
    }

    /// <summary>
    /// Returns the collection of standard attributes for this object.
    /// </summary>
    /// <returns>The <see cref="T:System.ComponentModel.AttributeCollection" />. This
    /// can return <see langword="null" />.</returns>
    public AttributeCollection GetAttributes() => TypeDescriptor.GetAttributes(this, true);

    /// <summary>
    /// Gets the name of the class for this instance of a component.
    /// This method returns the name of the type.
    /// </summary>
    /// <returns>The name of the class for the specified component, or <see langword="null" />
    /// if the class does not have a name.</returns>
    public string GetClassName() => TypeDescriptor.GetClassName(this, true);

    /// <summary>
    /// Gets the name for this instance of a component from the <see cref="T:System.ComponentModel.TypeConverter" />.
    /// </summary>
    /// <returns>
    /// The string for the converted name of the component, or <see langword="null" /> if the
    /// component does not have a name.
    /// </returns>
    public string GetComponentName() => TypeDescriptor.GetComponentName(this, true);

    /// <summary>
    /// Gets a converter for class.
    /// </summary>
    /// <returns>
    /// A <see cref="TypeConverter" /> that is the converter for this object, or <see langword="null" />
    /// if there is no <see cref="TypeConverter" /> for this object.
    /// </returns>
    public TypeConverter GetConverter() => TypeDescriptor.GetConverter(this, true);

    /// <summary>
    /// Gets the default event for a class.
    /// </summary>
    /// <returns>
    /// An <see cref="EventDescriptor" /> that represents the default event for this object, or
    /// <see langword="null" />
    /// if this object does not have events.
    /// </returns>
    public EventDescriptor GetDefaultEvent() => TypeDescriptor.GetDefaultEvent(this, true);

    /// <summary>
    /// Gets the default property for a class.
    /// </summary>
    /// <returns>
    /// A <see cref="PropertyDescriptor" /> that represents the default property for this object,
    /// or <see langword="null" />
    /// if this object does not have properties.
    /// </returns>
    public PropertyDescriptor GetDefaultProperty() => TypeDescriptor.GetDefaultProperty(this, true);

    /// <summary>
    /// Gets the editor for a class.
    /// </summary>
    /// <param name="editorBaseType">A <see langword="Type" /> that represents the editor for this object.</param>
    /// <returns>
    /// An <see cref="T:System.Object" /> of the specified type that is the editor for this object,
    /// or <see langword="null" />
    /// if the editor cannot be found.
    /// </returns>
    public object GetEditor(Type editorBaseType) => TypeDescriptor.GetEditor(this, editorBaseType, true);

    /// <summary>
    /// Gets the events for a class.
    /// </summary>
    /// <returns>
    /// An <see cref="EventDescriptorCollection" /> that represents the events for this component
    /// instance.
    /// </returns>
    public EventDescriptorCollection GetEvents() => TypeDescriptor.GetEvents(this, true);

    /// <summary>
    /// Gets the events for a class using a specified attribute as a filter.
    /// </summary>
    /// <param name="attributes">An array of type <see cref="Attribute" /> that is
    /// used as a filter.</param>
    /// <returns>
    /// An <see cref="EventDescriptorCollection" /> that represents the filtered events for this
    /// component instance.
    /// </returns>
    public EventDescriptorCollection GetEvents(Attribute[] attributes) =>
      TypeDescriptor.GetEvents(this, attributes, true);

    /// <summary>
    /// Returns a <see cref="PropertyDescriptorCollection" /> that represents the properties
    /// of this object.
    /// </summary>
    public PropertyDescriptorCollection GetProperties() => Properties;

    /// <summary>
    /// Gets the properties for this instance of a component.
    /// </summary>
    public PropertyDescriptorCollection GetProperties(Attribute[] attributes) => Properties;

    /// <summary>
    /// Gets an object that contains a property of the specified type.
    /// </summary>
    /// <param name="pd">A <see cref="PropertyDescriptor" /> of the type that is
    /// contained in the component.</param>
    /// <returns>
    /// An <see cref="object" /> of the specified type that contains a property.
    /// </returns>
    public object GetPropertyOwner(PropertyDescriptor pd) => this;

    /// <summary>
    /// Gets or sets the <see cref="object"/> with the specified property name.
    /// </summary>
    /// <value>
    /// The <see cref="object"/>.
    /// </value>
    /// <param name="propertyName">Name of the property.</param>
    public object this[string propertyName]
    {
      get => GetValue(propertyName);
      set
      {
        SetValue(propertyName, value);
        SetComponentValue(Component, propertyName, value);
        RaisePropertyChanged(propertyName);
      }
    }

    /// <summary>
    /// Resets the resettable properties and repeats this for nested objects.
    /// </summary>
    public void SubscribeToProperties()
    {
      foreach (PropertyDescriptor property in Properties)
      {
        if (property.CanResetValue(this))
          property.ResetValue(this);

        var nestedDefinition = typeof(NestedObjectDescriptor<>);
        var descriptorType = property.GetType();
        if (!IsOfGenericDefinition(descriptorType, nestedDefinition))
        {
          if (descriptorType.BaseType == null)
            continue;

          if (!IsOfGenericDefinition(descriptorType.BaseType, nestedDefinition))
            continue;
        }

        if (property.GetValue(this) is IPropertyBag nested)
          nested.SubscribeToProperties();
      }
    }

    private object GetValue(string propertyName)
    {
      var parts = propertyName.Split(new[] { PathSeparator }, 2);
      var name = parts[0];
      var descriptor = Properties.Find(name, true);
      var value = descriptor != null ? descriptor.GetValue(null) : null;
      var nested = value as IPropertyBag;

      if (parts.Length > 1 && value != null)
        return nested != null ? nested[parts[1]] : null;

      return nested != null ? nested.Component : value;
    }

    private void SetValue(string propertyName, object value)
    {
      var parts = propertyName.Split(new[] { PathSeparator }, 2);
      var name = parts[0];
      var descriptor = Properties.Find(name, true);
      if (descriptor == null)
        throw new InvalidOperationException("");

      var nested = descriptor.GetValue(null) as IPropertyBag;

      if (parts.Length > 1)
      {
        if (nested != null)
          nested[parts[1]] = value;
        return;
      }

      if (nested != null)
        nested.Component = value;
      else
        descriptor.SetValue(null, value);
    }

    /// <summary>
    /// Occurs when a property value changes.
    /// </summary>
    public event PropertyChangedEventHandler PropertyChanged;

    protected void RaisePropertyChanged(string propertyName) =>
      PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));

    /// <summary>
    /// Occurs when a child reports a change.
    /// </summary>
    public event EventHandler<ErrorEventArgs> ChildChanged;

    protected void RaiseChildChanged(ErrorEventArgs e) =>
      ChildChanged?.Invoke(this, e);

    /// <summary>
    /// Occurs when a child reports a change of state.
    /// </summary>
    public event EventHandler<ErrorEventArgs2> ChildStateChanged;

    protected void RaiseChildStateChanged(ErrorEventArgs2 e)
    {
      var handler = ChildStateChanged;
      if (handler == null)
        throw new InvalidOperationException("");

      handler(this, e);
    }

    private void OnChildChanged(object sender, ErrorEventArgs e)
    {
      RaiseChildChanged(e);
    }

    private void OnChildStateChanged(object sender, ErrorEventArgs2 e)
    {
      RaiseChildStateChanged(e);
    }

    private void OnNestedChildChanged(object sender, ErrorEventArgs e)
    {
      RaiseChildChanged(e);
    }

    private static bool IsOfGenericDefinition(Type type, Type definition) =>
      type.IsGenericType && type.GetGenericTypeDefinition() == definition;

    private static void SetComponentValue(object component, string propertyName, object value)
    {
      component?.GetType().GetProperty(propertyName)?.SetValue(component, value);
    }
  }
}
