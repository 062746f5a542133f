/*
 * Maps extension data between flat values and XML elements. An ExtensionItemBase subclass names
 * one element by namespace and tag and lists one ValueConverter per value. BuildElement passes the
 * values in order through each converter's ToXElements to make child elements, and
 * GetAttributeValues reads them back in the same order through FromXElement. TypedValueConverter
 * picks its conversion from its type argument, covering plain values, dates, IXmlSerializable2
 * types and arrays of them, where array items arrive as space-separated text. CategoryExtension is
 * one such serializable type, holding a list of category strings.
 */
using System.Linq;

namespace SoldeVik.TelroDor.Internal {
    internal sealed class CategoryExtension : IXmlSerializable2, IStringSerializable {
        private string[] categoryArray;

        public string[] CategoryArray {
            get {
                return categoryArray;
            }
            set {
                categoryArray = value;
            }
        }

        /// <summary>
        /// Null or empty text leaves CategoryArray as it was, so a reused instance keeps its
        /// earlier categories.
        /// </summary>
        public void Parse(string text) {
            if (!string.IsNullOrEmpty(text)) {
                try {
                    // Empty pieces are dropped, so doubled separators add no blank categories. Any
                    // exception is swallowed and the previous array stays.
                    CategoryArray = text.Split(new string[]{StringResourceDecoder.Decrypt("", 58618)}, System.StringSplitOptions.RemoveEmptyEntries);
                } catch {
                }
            }
        }

        /// <summary>
        /// Returns null, not an empty string, when no categories were ever set, so callers can tell
        /// "unset" from "empty".
        /// </summary>
        public override string ToString() {
            if (CategoryArray == null) {
                return null;
            }
            return string.Join(StringResourceDecoder.Decrypt("", 63500), CategoryArray);
        }

        public System.Xml.Linq.XElement ToXml(System.Xml.Linq.XNamespace ns = null) {
            int i = 0;
            string? s = null;
            // A null namespace falls back to none, so the wrapper and its children are
            // unqualified.
            ns = ns ?? System.Xml.Linq.XNamespace.None;
            System.Xml.Linq.XElement ext = new System.Xml.Linq.XElement(ns + StringResourceDecoder.Decrypt("", 63397));

            if (CategoryArray != null) {
                string[] array = CategoryArray;
                while (i < array.Length) {
                    s = array[i];
                    // Each category becomes its own child element in the same namespace as the
                    // wrapper, in array order.
                    ext.Add(new System.Xml.Linq.XElement(ns + StringResourceDecoder.Decrypt("", 57998), s));
                    i++;
                }
            }
            return ext;
        }

        public void FromXml(System.Xml.Linq.XElement e) {
            if (e != null) {
                CategoryExtension extension = this;
                string name = StringResourceDecoder.Decrypt("", 60210);
                // Children are matched by local name only, so any namespace is accepted. If none
                // match, the array becomes empty rather than staying unchanged. A null element
                // leaves it unchanged.
                extension.CategoryArray = e.Elements().Where((System.Xml.Linq.XElement o) => o.Name.LocalName == name).Select((System.Xml.Linq.XElement o) => o.Value).ToArray();
            }
        }
    }

    /// <summary>
    /// Subclasses describe one extension element: its namespace, tag and the ordered converters for
    /// its values.
    /// </summary>
    internal abstract class ExtensionItemBase {
        public abstract string NamespaceUri {
            get;
        }

        public abstract string Prefix {
            get;
        }

        public abstract string Alias {
            get;
        }

        public abstract string Tag {
            get;
        }

        public abstract ValueConverter[] Attributes {
            get;
        }

        /// <summary>
        /// contentValues must have at least as many entries as Attributes, since index num is used
        /// for both. Fewer entries throw.
        /// </summary>
        internal System.Xml.Linq.XElement BuildElement(object?[] contentValues) {
            int num = 0;
            System.Xml.Linq.XElement result = new System.Xml.Linq.XElement((System.Xml.Linq.XNamespace)NamespaceUri + Tag);
            for (; num < Attributes.Length; num++) {
                ValueConverter converter = Attributes[num];
                if (contentValues[num] != null) {
                    // Null values and empty strings produce no child at all, so they are omitted
                    // rather than written as empty elements.
                    if (!(contentValues[num] is string) || !string.IsNullOrEmpty((string)contentValues[num])) {
                        result.Add(converter.ToXElements(contentValues[num]));
                    }
                }
            }
            return result;
        }

        internal bool HasElement(System.Xml.Linq.XElement e) {
            bool flag = e != null;
            if (!flag) {
                return false;
            }
            // Only a direct child matching both namespace and tag counts, and it must have child
            // elements itself. An empty extension element reports false.
            System.Xml.Linq.XElement element = e.Elements().FirstOrDefault(elm => elm.Name.NamespaceName == NamespaceUri && elm.Name.LocalName == Tag);
            return element != null && element.HasElements;
        }

        /// <summary>
        /// e must not be null, because Elements is called on it unchecked. No matching child yields
        /// null rather than an empty array.
        /// </summary>
        internal object?[] GetAttributeValues(System.Xml.Linq.XElement e) {
            System.Xml.Linq.XElement element = e.Elements().FirstOrDefault(elm => elm.Name.NamespaceName == NamespaceUri && elm.Name.LocalName == Tag);
            if (element == null) {
                return null;
            }
            // The result lines up index for index with Attributes, the same order BuildElement
            // expects, so its output can be fed back in.
            return Attributes.Select((ValueConverter t) => t.FromXElement(element)).ToArray();
        }

        /// <summary>
        /// category becomes the namespace of the converter's output elements.
        /// </summary>
        protected static ValueConverter CreateConverter<T>(string label, AttributeDescriptor descriptor, string? category) {
            return new TypedValueConverter<T> {
                Label = label,
                category = category,
                Field = descriptor
            };
        }
    }

    internal abstract class ValueConverter : LayerInfo {
        public string? Label {
            get;
            set;
        }

        public abstract System.Xml.Linq.XElement[] ToXElements(object? value);

        public abstract object? FromXElement(System.Xml.Linq.XElement element);
    }

    /// <summary>
    /// The type argument T fixes the conversion branch. The static Type fields are per closed
    /// generic type and filled by the static constructor.
    /// </summary>
    internal sealed class TypedValueConverter<T> : ValueConverter {
        // The namespace of the elements the value is written as.
        public string? category;

        private static readonly System.Type BoolType;

        private static readonly System.Type DoubleType;

        private static readonly System.Type IntType;

        private static readonly System.Type StringType;

        private static readonly System.Type DateTimeType;

        private static readonly System.Type SerializableType;

        public override System.Xml.Linq.XElement[] ToXElements(object? content) {
            // A null category becomes the empty namespace, which means no namespace.
            System.Xml.Linq.XNamespace ns = category ?? string.Empty;
            System.Type type = typeof(T);
            if (type.IsArray) {
                System.Collections.Generic.List<System.Xml.Linq.XElement> list = new System.Collections.Generic.List<System.Xml.Linq.XElement>();
                System.Type itemType = type.GetElementType();
                // content must be a string here. Splitting keeps empty tokens, so "a  b" gives
                // three tokens, including an empty one. Each token becomes an item of the array's
                // element type, which needs a parameterless constructor. Tokens that fail are
                // skipped silently.
                string[] array = ((string)content).Split(' ', System.StringSplitOptions.None);
                foreach (string text in array) {
                    try {
                        IXmlSerializable2 item = (IXmlSerializable2)System.Activator.CreateInstance(itemType);
                        if (item is IStringSerializable) {
                            ((IStringSerializable)item).Parse(text);
                        }
                        // Item elements are named by the item's own ToXml, yet FromXElement reads
                        // array items by Label, so the two names must agree for values to read
                        // back.
                        list.Add(item.ToXml(ns));
                    } catch {
                    }
                }
                return list.ToArray();
            }
            // The whole content string is parsed into a single item. Any failure returns an empty
            // array, which BuildElement adds as nothing.
            if (type.GetInterfaces().Contains(TypedValueConverter<T>.SerializableType)) {
                try {
                    IXmlSerializable2 item = (IXmlSerializable2)System.Activator.CreateInstance(type);
                    if (item is IStringSerializable) {
                        ((IStringSerializable)item).Parse((string)content);
                    }
                    return new System.Xml.Linq.XElement[1] {
                        item.ToXml(ns)
                    };
                } catch {
                    return new System.Xml.Linq.XElement[0];
                }
            }
            if (type == TypedValueConverter<T>.DateTimeType) {
                // content must be a boxed DateTime. It is formatted with a fixed pattern and a
                // suffix appended.
                System.DateTime dateTime = (System.DateTime)content;
                return new System.Xml.Linq.XElement[1] {
                    new System.Xml.Linq.XElement(ns + Label, dateTime.ToString(StringResourceDecoder.Decrypt("", 60358)) + StringResourceDecoder.Decrypt("", 59993))
                };
            }
            // Any other value is written as the element's text under the Label name.
            return new System.Xml.Linq.XElement[1] {
                new System.Xml.Linq.XElement(ns + Label, content)
            };
        }

        public override object? FromXElement(System.Xml.Linq.XElement content) {
            if (content == null) {
                return null;
            }
            System.Type type = typeof(T);
            // The child is found by local name only, ignoring namespace. It may be null, and each
            // branch below then returns null or a default.
            System.Xml.Linq.XElement child = content.Elements().FirstOrDefault((System.Xml.Linq.XElement o) => o.Name.LocalName == Label);
            if (type == TypedValueConverter<T>.StringType) {
                return child?.Value;
            }
            if (type == TypedValueConverter<T>.IntType) {
                // XElement's explicit conversion gives null for a missing child but throws on text
                // that isn't a valid number.
                return (int?)child;
            }
            if (type == TypedValueConverter<T>.DoubleType) {
                return (double?)child;
            }
            if (type == TypedValueConverter<T>.BoolType) {
                // Returns one of two fixed strings rather than a bool. A missing child and a false
                // value both give the first string.
                if ((bool?)child != true) {
                    return StringResourceDecoder.Decrypt("", 62095);
                }
                return StringResourceDecoder.Decrypt("", 58530);
            }
            if (type == TypedValueConverter<T>.DateTimeType) {
                return (System.DateTime?)child;
            }
            if (type.IsArray)
            {
                System.Type itemType = type.GetElementType();
                // Unlike the other branches, this collects every child named Label, reads each
                // into a fresh item and joins the items' string forms with a separator.
                string[] value = content.Elements().Where((System.Xml.Linq.XElement n) => n.Name.LocalName == Label).Select((System.Xml.Linq.XElement n) => {
                    IXmlSerializable2 item = (IXmlSerializable2)System.Activator.CreateInstance(itemType);
                    item.FromXml(n);
                    return item;
                }).Select((IXmlSerializable2 n) => n.ToString()).ToArray();
                return string.Join(StringResourceDecoder.Decrypt("", 57697), value);
            }
            // Checked after the array branch, so arrays of serializable items never reach here.
            if (type.GetInterfaces().Contains(TypedValueConverter<T>.SerializableType))
            {
                IXmlSerializable2 item = (IXmlSerializable2)System.Activator.CreateInstance(type);
                item.FromXml(child);
                return item.ToString();
            }
            return null;
        }

        static TypedValueConverter() {
            TypedValueConverter<T>.BoolType = typeof(bool);
            TypedValueConverter<T>.IntType = typeof(int);
            TypedValueConverter<T>.DoubleType = typeof(double);
            TypedValueConverter<T>.SerializableType = typeof(IXmlSerializable2);
            TypedValueConverter<T>.DateTimeType = typeof(System.DateTime);
            TypedValueConverter<T>.StringType = typeof(string);
        }
    }

    /// <summary>
    /// Supplies the namespace, prefix and alias shared by its subclasses, leaving Tag and
    /// Attributes to them.
    /// </summary>
    internal abstract class GpxExtensionsV2Base : ExtensionItemBase {
        protected const string GpxPrefix = "gpxx2";

        protected const string GpxNamespace = "http://www.garmin.com/xmlschemas/GpxExtensions/v2";

        public override string Alias => StringResourceDecoder.Decrypt("", 63334);

        public override string NamespaceUri => StringResourceDecoder.Decrypt("", 62916);

        public override string Prefix => StringResourceDecoder.Decrypt("", 57532);
    }
}
