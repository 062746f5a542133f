/*
 * Typed lookup of parameters by name, the contract for a parameter holding a set of struct items
 * with descriptions and labels, and a description object that reports changes to its editing
 * types. GetValue checks both arguments for null and casts whatever the collection returns for the
 * name. ParameterDescription starts with New and Existing editing both allowed and descriptions
 * shown. It raises PropertyChanged only from the EditingTypes setter, using the name held in
 * PropertyNames.
 */
namespace SoldeVik.TelroDor.Internal {
    internal static class ProviderExtensions {
        public static T GetValue<T>(this IParameterCollection collection, string name) where T: IParameter {
            if (collection == null) {
                throw StaticInstanceHolder220.CreateNullException(StringResourceDecoder.Decrypt("", 63470));
            }
            if (name == null) {
                throw StaticInstanceHolder220.CreateNullException(StringResourceDecoder.Decrypt("", 58740));
            }
            // An item that is not a T makes this cast throw InvalidCastException.
            return (T)InstanceHolder1359.GetItem(collection, name);
        }
    }
    
    /// <summary>
    /// T must be a value type; Descriptions and Lookup map each such value to its description and
    /// to its string.
    /// </summary>
    public interface IParameterSet<T>: IParameter, IParameterEvents, System.IDisposable where T: struct {
        System.Collections.Generic.IEnumerable<T> Items {
            get;
        }
        
        System.Collections.Generic.IDictionary<T, SoldeVik.TelroDor.Parameters.ParameterDescription> Descriptions {
            get;
            set;
        }
        
        System.Collections.Generic.IReadOnlyDictionary<T, string> Lookup {
            get;
            set;
        }
        
        System.Collections.Generic.IEnumerable<string> Labels {
            get;
            set;
        }
        
        public static class FieldNames {
            
            public static readonly string Names;
            
            public static readonly string Descriptions;
            
            public static readonly string Values;
        }
    }
}

namespace SoldeVik.TelroDor.Parameters {
    public sealed class ParameterDescription: System.ComponentModel.INotifyPropertyChanged {
        private XtParameterEditingType _editingType;
        
        private bool _showDescription = true;
        
        public ParameterDescription() {
            _editingType = XtParameterEditingType.Existing | XtParameterEditingType.New;
        }
        
        public string DisplayName {
            get;
            set;
        }
        
        public string Description {
            get;
            set;
        }
        
        public bool ShowDescriptions {
            get => _showDescription;
            set => _showDescription = value;
        }
        
        public string DefaultFieldName {
            get;
            set;
        }
        
        public SoldeVik.TelroDor.Objects.Data.FieldType FieldType {
            get;
            set;
        }
        
        public bool IsFieldTypeHardSpecified {
            get;
            set;
        }
        
        public XtParameterEditingType EditingTypes {
            get => _editingType;
            set {
                // Readonly may not be combined with New or Existing. Readonly alone or
                // New|Existing is accepted, while Readonly|New throws before the field changes, so
                // the old value stays in place.
                if (SoldeVik.TelroDor.Internal.SingletonHolder3535.HasFlag(value, XtParameterEditingType.Readonly)
                    && (SoldeVik.TelroDor.Internal.SingletonHolder3535.HasFlag(value, XtParameterEditingType.New)
                        || SoldeVik.TelroDor.Internal.SingletonHolder3535.HasFlag(value, XtParameterEditingType.Existing))) {
                    throw SoldeVik.TelroDor.Internal.SingletonHolder2776.CreateArgumentException(SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 58162), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 62955));
                }
                _editingType = value;
                // Raised on every assignment that passes the check, even when the value is
                // unchanged.
                SoldeVik.TelroDor.Internal.SelfInstanceHolder449.RaisePropertyChanged(this, PropertyNames.EditingTypes);
            }
        }
        
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        
        public void OnPropertyChanged(string propertyName = "") {
            // Copying the delegate first means a subscriber that unsubscribes on another thread,
            // between the null check and the call, cannot cause a NullReferenceException.
            System.ComponentModel.PropertyChangedEventHandler handler = PropertyChanged;
            if (handler == null) {
                return;
            }
            SoldeVik.TelroDor.Internal.InstanceHolder2507.Invoke(handler, this, SoldeVik.TelroDor.Internal.InstanceHolder2497.CreateEventArgs(propertyName));
        }
        
        public static class PropertyNames {
            
            public static readonly string EditingTypes;
            
            static PropertyNames() {
                // Taking the name from the lambda keeps it in step if the property is renamed.
                EditingTypes = SoldeVik.TelroDor.Internal.ReflectionNameHelper.GetMemberNameWithArg<ParameterDescription, XtParameterEditingType>(x => x.EditingTypes);
            }
        }
    }
}
