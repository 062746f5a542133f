using System.ComponentModel;
using System.Linq;
using SoldeVik.TelroDor.Configurator.LicenseValidation;
using SoldeVik.TelroDor.Configurator.PropertyValidation;

namespace SoldeVik.TelroDor.Configurator
{
    /// <summary>
    /// Dynamic Object Wrapper used as a data binding source that uses reflection for dynamic grids that allows PropertyValidation.
    /// </summary>
    /// <typeparam name="T">The class type for the DynamicObject wrapper.</typeparam>
    /// <seealso cref="XTools.TelroDor.Configurator.IDynamicObject" />
    public partial class DynamicObject<T> : INotifyPropertyChanged, ICustomTypeDescriptor, IDynamicObject, IPropertyValidationError, ILicenseValidationError where T : class
    {
        /// <summary>
        /// Backing field for instance.
        /// </summary>
        private T _wrappedTypedObject;

        /// <summary>
        /// The wrapped (typed) object.
        /// </summary>
        public T WrappedTypedObject
        {
            get => _wrappedTypedObject;
            protected set => _wrappedTypedObject = value;
        }

        /// <summary>
        /// The wrapped object.
        /// </summary>
        public object WrappedObject
        {
            get => WrappedTypedObject;
            set => WrappedTypedObject = value as T;
        }

        /// <summary>
        /// The dynamic property descriptors.
        /// </summary>
        protected PropertyDescriptorCollection PropertyDescriptors = new PropertyDescriptorCollection(null);

        private const char PropertyNameDelimeter = '.';

        /// <summary>
        /// Initializes a new instance of the <see cref="DynamicObject{T}"/> class.
        /// </summary>
        /// <param name="wrappedObject">The wrapped object.</param>
        /// <param name="propertyDescriptors">The property descriptors.</param>
        public DynamicObject(T wrappedObject, PropertyDescriptorCollection propertyDescriptors)
        {
            WrappedTypedObject = wrappedObject;
            PropertyDescriptors = propertyDescriptors;
            // make sure the PropertyChanged event fires
            if (PropertyDescriptors != null)
            {
                foreach (var propertyDescriptor in PropertyDescriptors.OfType<PropertyDescriptor>())
                {
                    propertyDescriptor.AddValueChanged(this, GetDynamicObjectEvent);

                    if (propertyDescriptor is IPropertyValidationError propertyValidationError)
                        propertyValidationError.PropertyValidationError += OnDescriptorValidationError;

                    if (propertyDescriptor is ILicenseValidationError licenseValidationError)
                        licenseValidationError.LicenseValidationError += OnLicenseValidationError;

                    var editorItemType = typeof(BaseStructuredPropertyEditorItem<>);
                    var propertyType = propertyDescriptor.PropertyType;
                    if (!propertyType.IsGenericTypeOf(editorItemType)
                        && (propertyType.BaseType == null || !propertyType.BaseType.IsGenericTypeOf(editorItemType)))
                    {
                        continue;
                    }
                    if (propertyDescriptor.GetValue(this) is IDynamicObject baseProperty)
                    {
                        baseProperty.PropertyChanged +=
                            (o, eventArgs) => OnPropertyChanged(propertyDescriptor.GetName() + '.' +
                                                                eventArgs.PropertyName);
                        baseProperty.PropertyValidationError += OnValidationError;
                    }
                }
            }
        }

        /// <summary>
        /// Gets a collection of attributes for the specified component.
        /// </summary>
        /// <returns>An <see cref="T:System.ComponentModel.AttributeCollection" /> containing the attributes for the object.</returns>
        public AttributeCollection GetAttributes()
        {
            return TypeDescriptor.GetAttributes(this, true);
        }

        /// <summary>
        /// Gets the class name of this object, or null if the class does not support this feature.
        /// </summary>
        /// <returns>The class name of the object, or null if the class does not support this feature.</returns>
        public string GetClassName()
        {
            return TypeDescriptor.GetClassName(this, true);
        }

        /// <summary>
        /// Gets the name of this object, or null if the object does not support this feature.
        /// </summary>
        /// <returns>The name of the object, or null if the object does not support this feature.</returns>
        public string GetComponentName()
        {
            return TypeDescriptor.GetComponentName(this, true);
        }

        /// <summary>
        /// Gets the type converter for this object, or null if the object does not support this featur..
        /// </summary>
        /// <returns>A <see cref="T:System.ComponentModel.TypeConverter" /> that is the converter for this object, or null if there is no <see cref="T:System.ComponentModel.TypeConverter" /> for this object.</returns>
        public TypeConverter GetConverter()
        {
            return TypeDescriptor.GetConverter(this, true);
        }

        /// <summary>
        /// Gets the default event for this object.
        /// </summary>
        /// <returns>The default <see cref="T:System.ComponentModel.EventDescriptor" /> for this object, or null if there are no events on this object.</returns>
        public EventDescriptor GetDefaultEvent()
        {
            return TypeDescriptor.GetDefaultEvent(this, true);
        }

        /// <summary>
        /// Gets the default property for this object.
        /// </summary>
        /// <returns>A <see cref="T:System.ComponentModel.PropertyDescriptor" /> that represents the default property for this object, or null if there are no properties on this object.</returns>
        public PropertyDescriptor GetDefaultProperty()
        {
            return TypeDescriptor.GetDefaultProperty(this, true);
        }

        /// <summary>
        /// Gets a type converter of the specified type for this object.
        /// </summary>
        /// <param name="editorBaseType">The base type of editor for this object.</param>
        /// <returns>An <see cref="T:System.Object" /> of the specified type that represents the editor for this object.</returns>
        public object GetEditor(System.Type editorBaseType)
        {
            return TypeDescriptor.GetEditor(this, editorBaseType, true);
        }

        /// <summary>
        /// Gets the events for this instance of a component using the default attribute array.
        /// </summary>
        /// <returns>An <see cref="T:System.ComponentModel.EventDescriptorCollection" /> that represents the events for this component instance.</returns>
        public EventDescriptorCollection GetEvents()
        {
            return TypeDescriptor.GetEvents(this, true);
        }

        /// <summary>
        /// Gets the events for this instance of a component.
        /// </summary>
        /// <param name="attributes">An array of type <see cref="T:System.Attribute" /> that is used as a filter.</param>
        /// <returns>An <see cref="T:System.ComponentModel.EventDescriptorCollection" /> that represents the filtered events for this component instance.</returns>
        public EventDescriptorCollection GetEvents(System.Attribute[] attributes)
        {
            return TypeDescriptor.GetEvents(this, attributes, true);
        }

        /// <summary>
        /// Gets the properties for this instance.
        /// </summary>
        /// <returns>The properties for this instance</returns>
        public PropertyDescriptorCollection GetProperties()
        {
            return PropertyDescriptors;
        }

        /// <summary>
        /// Gets the properties for this instance of a component using the attribute array as a filter.
        /// </summary>
        /// <param name="attributes">An array of type <see cref="T:System.Attribute" /> that is used as a filter.</param>
        /// <returns>The properties for this instance</returns>
        public PropertyDescriptorCollection GetProperties(System.Attribute[] attributes)
        {
            return PropertyDescriptors;
        }

        /// <summary>
        /// Returns an object that contains the property described by the specified property descriptor.
        /// </summary>
        /// <param name="pd">A <see cref="T:System.ComponentModel.PropertyDescriptor" /> that represents the property whose owner is to be found.</param>
        /// <returns>An <see cref="T:System.Object" /> that represents the owner of the specified property.</returns>
        public object GetPropertyOwner(PropertyDescriptor pd)
        {
            return this;
        }

        /// <summary>
        /// Gets or sets the <see cref="object"/> with the specified property name.
        /// </summary>
        public object this[string propertyName]
        {
            get { return GetPropertyValue(propertyName); }
            set
            {
                SetPropertyValue(propertyName, value);
                WrappedObject.TrySetPropertyValue(propertyName, value);
                OnPropertyChanged(propertyName);
            }
        }

        /// <summary>
        /// Sets all default values based on <see cref="DefaultValueAttribute" />.
        /// </summary>
        public void SetDefaults()
        {
            foreach (PropertyDescriptor descriptor in PropertyDescriptors)
            {
                var item = descriptor;
                if (item.CanResetValue(this))
                    item.ResetValue(this);
                var editorItemType = typeof(BaseStructuredPropertyEditorItem<>);
                var propertyType = item.PropertyType;
                if (!propertyType.IsGenericTypeOf(editorItemType)
                    && (propertyType.BaseType == null || !propertyType.BaseType.IsGenericTypeOf(editorItemType)))
                {
                    continue;
                }
                if (item.GetValue(this) is IDynamicObject baseProperty)
                {
                    baseProperty.SetDefaults();
                }
            }
        }

        /// <summary>
        /// Gets the property value.
        /// </summary>
        /// <param name="propertyName">Name of the property.</param>
        /// <returns>The description property value if it exists. Null if nothing is found.</returns>
        private object GetPropertyValue(string propertyName)
        {
            var arr = propertyName.Split(new[] { PropertyNameDelimeter }, 2);
            var propertyValue = PropertyDescriptors.Find(arr[0], true)?.GetValue(this);
            if (!(propertyValue is IDynamicObject currentObject))
                return arr.Length > 1 ? null : propertyValue;
            if (arr.Length > 1)
                return currentObject[arr[1]];

            return currentObject.WrappedObject;
        }

        /// <summary>
        /// Occurs when a property value changes.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Raises the <see cref="E:PropertyChanged" /> event.
        /// </summary>
        /// <param name="propertyName">Name of the property.</param>
        protected virtual void OnPropertyChanged(string propertyName)
        {
            var handler = PropertyChanged;

            handler?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        /// <summary>
        /// Occurs when [property validation error].
        /// </summary>
        public event System.EventHandler<ValidationErrorEventArgs> PropertyValidationError;


        protected virtual void OnPropertyValidationError(ValidationErrorEventArgs validationErrorEventArgs)
        {
            var handler = PropertyValidationError;
            handler?.Invoke(this, validationErrorEventArgs);
        }

        /// <summary>
        /// Occurs when [license validation error].
        /// </summary>
        public event System.EventHandler<LicenceValidationErrorEventArgs> LicenseValidationError;

        protected virtual void OnLicenseValidationError(LicenceValidationErrorEventArgs validationErrorEventArgs)
        {
            var handler = LicenseValidationError;
            if (handler != null)
                handler(this, validationErrorEventArgs);
            else
                throw new System.InvalidOperationException();
        }

        private void OnDescriptorValidationError(object o, ValidationErrorEventArgs validationErrorEventArgs)
        {
            OnPropertyValidationError(validationErrorEventArgs);
        }

        private void OnLicenseValidationError(object o, LicenceValidationErrorEventArgs validationErrorEventArgs)
        {
            OnLicenseValidationError(validationErrorEventArgs);
        }

        private void OnValidationError(object o, ValidationErrorEventArgs validationErrorEventArgs)
        {
            OnPropertyValidationError(validationErrorEventArgs);
        }

        private void GetDynamicObjectEvent(object sender, System.EventArgs e)
        {
            if (e is PropertyChangedEventArgs eventArgs)
            {
                var propertyValue = this[eventArgs.PropertyName];
                WrappedObject.TrySetPropertyValue(eventArgs.PropertyName, propertyValue);
                OnPropertyChanged(eventArgs.PropertyName);
            }
        }
    }
}
