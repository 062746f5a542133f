/*
 * A string key that compares without regard to case, and an XML-serializable descriptor of a
 * dataset type with a map of subtype values. The descriptor keeps the map in a dictionary for code
 * and hands it to XmlSerializer as an array of key/value pairs. Reading SubtypesArray copies the
 * dictionary out, and assigning it replaces the dictionary as a whole. The constructor sets Type
 * to Any, so a deserialized descriptor with no Type element keeps Any.
 */
namespace SoldeVik.TelroDor.Internal {
    internal struct CaseInsensitiveKey: System.IEquatable<CaseInsensitiveKey> {
        private readonly string _text;
        
        public CaseInsensitiveKey(string text) {
            _text = text;
        }
        
        public readonly string Text => _text;
        
        public bool Equals(CaseInsensitiveKey other) => Slot253.StringEquals(SelfInstanceHolder438.GetText(ref this), SelfInstanceHolder438.GetText(ref other), System.StringComparison.OrdinalIgnoreCase);
        
        /// <summary>
        /// Null text hashes like an empty string, so a default-constructed key can still be hashed.
        /// </summary>
        public override int GetHashCode() {
            string text = SelfInstanceHolder438.GetText(ref this);
            if (text == null) {
                text = string.Empty;
            }
            return StaticInstanceHolder267.ComputeHash(text);
        }
        
        public override string ToString() => SelfInstanceHolder438.GetText(ref this);
    }
}

namespace SoldeVik.TelroDor.Parameters {
    [SoldeVik.TelroDor.Internal.NotInternalized()]
    public sealed class DataSourceDescriptor {
        private System.Collections.Generic.Dictionary<DataSourceSubtype, object> _subtypes = SoldeVik.TelroDor.Internal.SelfInstanceHolder439.CreateDictionary();
        
        public DataSourceDescriptor() {
            SoldeVik.TelroDor.Internal.SelfInstanceHolder440.SetType(this, XtDatasetType.Any);
        }
        
        public System.Collections.Generic.IDictionary<DataSourceSubtype, object> Subtypes => _subtypes;
        
        [System.Xml.Serialization.XmlElement("Type")]
        public XtDatasetType Type {
            get;
            set;
        }
        
        [System.Xml.Serialization.XmlArray("SubtypesArray")]
        [System.Xml.Serialization.XmlArrayItem("Subtype")]
        public DataSourceDescriptor.Subtype[] SubtypesArray {
            // Builds a fresh array on every read, so editing the returned array or its items
            // leaves the dictionary unchanged.
            get {
                return System.Linq.Enumerable.ToArray(System.Linq.Enumerable.Select(_subtypes, (System.Collections.Generic.KeyValuePair<DataSourceSubtype, object> x) => {
                    DataSourceDescriptor.Subtype subtype = SoldeVik.TelroDor.Internal.SelfInstanceHolder442.CreateSubtype();
                    SoldeVik.TelroDor.Internal.SelfInstanceHolder444.SetKey(subtype, SoldeVik.TelroDor.Internal.SelfInstanceHolder443.GetKey(ref x));
                    SoldeVik.TelroDor.Internal.SelfInstanceHolder446.SetValue(subtype, SoldeVik.TelroDor.Internal.SelfInstanceHolder445.GetValue(ref x));
                    return subtype;
                }));
            }
            set {
                // A null assignment is ignored and the current entries are kept.
                if (value == null) {
                    return;
                }
                // Replaces the dictionary instead of filling it, so a reference taken earlier from
                // Subtypes keeps the old entries. Duplicate keys in the array make ToDictionary
                // throw ArgumentException.
                _subtypes = System.Linq.Enumerable.ToDictionary<DataSourceDescriptor.Subtype, DataSourceSubtype, object>(value,
                    (DataSourceDescriptor.Subtype x) => SoldeVik.TelroDor.Internal.SelfInstanceHolder447.GetKey(x),
                    (DataSourceDescriptor.Subtype x) => SoldeVik.TelroDor.Internal.SelfInstanceHolder448.GetValue(x));
            }
        }
        
        [SoldeVik.TelroDor.Internal.NotInternalized()]
        public sealed class Subtype {
            
            [System.Xml.Serialization.XmlElement("Key")]
            public DataSourceSubtype Key {
                get;
                set;
            }
            
            /// <summary>
            /// XmlSerializer picks the element by runtime type: an int is written as Value and a
            /// string as StringValue, so 5 becomes a Value element. A value of any other type
            /// cannot be serialized.
            /// </summary>
            [System.Xml.Serialization.XmlElement("Value", Type = typeof(int))]
            [System.Xml.Serialization.XmlElement("StringValue", Type = typeof(string))]
            public object Value {
                get;
                set;
            }
        }
    }
}
