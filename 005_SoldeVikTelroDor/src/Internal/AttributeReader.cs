/*
 * Picks reflection members by exact type equality, and models type names as a small class
 * hierarchy. SignatureBinder filters candidate fields, methods and properties in array order and
 * returns the first match, or null. TypeReference and its TypeSpecification subclasses build a
 * display name by taking the element type's name and appending a suffix: "[,]" for arrays, "&" for
 * by-ref, "*" for pointers, or a bracketed list of generic arguments. Array and generic suffixes,
 * and TypeReference's assembly-qualified name, are computed once and cached. TypeNameBase packs a
 * table id and a row id into the single Attributes integer.
 */
namespace SoldeVik.TelroDor.Internal
{
    /// <summary>
    /// A binder that matches only on exact type equality and never on widening or assignability.
    /// The isGeneric flag decides which methods are considered: only generic method definitions
    /// when it is true, only non-generic methods when it is false.
    /// </summary>
    internal sealed class SignatureBinder : System.Reflection.Binder
    {
        /// <summary>
        /// The required return type for SelectMethod; null means any return type is accepted.
        /// </summary>
        private System.Type returnType;
        /// <summary>
        /// The type arguments that SelectMethod uses to close generic method definitions before
        /// checking their signatures.
        /// </summary>
        private System.Type[] genericArguments;
        /// <summary>
        /// True only when genericArguments is non-null and non-empty, so binders built by the first
        /// two constructors match only non-generic methods.
        /// </summary>
        private bool isGeneric;
        public SignatureBinder()
        {
        }
        public SignatureBinder(System.Type returnType)
        {
            this.returnType = returnType;
        }
        public SignatureBinder(System.Type returnType, System.Type[] genericArguments)
        {
            this.returnType = returnType;
            this.genericArguments = genericArguments;
            // An empty array counts as non-generic: new SignatureBinder(typeof(int), new Type[0])
            // behaves exactly like new SignatureBinder(typeof(int)).
            isGeneric = genericArguments != null && genericArguments.Length != 0;
        }
        /// <summary>
        /// Returns the first field whose declared type equals value's runtime type exactly, so an
        /// object-typed field does not match a string value. value must be non-null because GetType
        /// is called on it.
        /// </summary>
        public override System.Reflection.FieldInfo BindToField(System.Reflection.BindingFlags bindingAttr, System.Reflection.FieldInfo[] match, object value, System.Globalization.CultureInfo culture)
        {
            for (int index = 0; index < match.Length; index++)
            {
                System.Reflection.FieldInfo field = match[index];
                if (field.FieldType.Equals(value.GetType()))
                {
                    return field;
                }
            }
            return null;
        }
        /// <summary>
        /// Accepts the first candidate whose genericness matches and whose parameters fit args
        /// according to ArgumentsMatch. state is always null and ReorderArgumentArray does nothing,
        /// so names and argument order are never used. Unlike SelectMethod, a generic match is
        /// returned as the open definition, not closed with genericArguments.
        /// </summary>
        public override System.Reflection.MethodBase BindToMethod(System.Reflection.BindingFlags bindingAttr, System.Reflection.MethodBase[] match, ref object[] args, System.Reflection.ParameterModifier[] modifiers, System.Globalization.CultureInfo culture, string[] names, out object state)
        {
            state = null;
            for (int index = 0; index < match.Length; index++)
            {
                System.Reflection.MethodBase method = match[index];
                if (isGeneric != method.IsGenericMethodDefinition)
                {
                    continue;
                }
                if (ArgumentsMatch(method.GetParameters(), args))
                {
                    return method;
                }
            }
            return null;
        }
        /// <summary>
        /// Only InvalidCastException becomes null; other failures from Convert.ChangeType, such as
        /// FormatException or OverflowException, propagate to the caller.
        /// </summary>
        public override object ChangeType(object value, System.Type type, System.Globalization.CultureInfo culture)
        {
            try
            {
                return System.Convert.ChangeType(value, type);
            }
            catch (System.InvalidCastException)
            {
                return null;
            }
        }
        public override void ReorderArgumentArray(ref object[] args, object state)
        {
        }
        /// <summary>
        /// Candidates are filtered in order: genericness, then generic arity equal to
        /// genericArguments.Length, then closing the method, then the return type, then exact
        /// parameter types. A candidate that fails any step is skipped.
        /// </summary>
        public override System.Reflection.MethodBase SelectMethod(System.Reflection.BindingFlags bindingAttr, System.Reflection.MethodBase[] match, System.Type[] types, System.Reflection.ParameterModifier[] modifiers)
        {
            for (int index = 0; index < match.Length; index++)
            {
                System.Reflection.MethodBase method = match[index];
                if (isGeneric != method.IsGenericMethodDefinition)
                {
                    continue;
                }
                if (isGeneric && method.GetGenericArguments().Length != genericArguments.Length)
                {
                    continue;
                }
                if (method is System.Reflection.MethodInfo methodInfo)
                {
                    if (isGeneric)
                    {
                        try
                        {
                            // Closing the method first means the later checks see concrete types.
                            // For example, T Echo<T>(T) closed with int has return type int and
                            // parameter type int, so types must be {int}. If MakeGenericMethod
                            // throws, for instance on a violated constraint, the candidate is
                            // skipped instead of failing the whole lookup.
                            method = methodInfo = methodInfo.MakeGenericMethod(genericArguments);
                        }
                        catch (System.Exception)
                        {
                            continue;
                        }
                    }
                    // The cast to object makes this a reference null test that bypasses Type's
                    // overloaded operators. Constructors are not MethodInfo, so they skip the
                    // return-type check entirely.
                    if ((object)returnType != null && !methodInfo.ReturnType.Equals(returnType))
                    {
                        continue;
                    }
                }
                // types must be non-null, since ParametersMatch reads its Length.
                if (ParametersMatch(method.GetParameters(), types))
                {
                    return method;
                }
            }
            return null;
        }
        /// <summary>
        /// Both the property type and every index parameter type must match exactly. For an
        /// ordinary non-indexed property, indexes must be an empty array, because ParametersMatch
        /// reads indexes.Length.
        /// </summary>
        public override System.Reflection.PropertyInfo SelectProperty(System.Reflection.BindingFlags bindingAttr, System.Reflection.PropertyInfo[] match, System.Type returnType, System.Type[] indexes, System.Reflection.ParameterModifier[] modifiers)
        {
            for (int index = 0; index < match.Length; index++)
            {
                System.Reflection.PropertyInfo property = match[index];
                if (property.PropertyType.Equals(returnType) && ParametersMatch(property.GetIndexParameters(), indexes))
                {
                    return property;
                }
            }
            return null;
        }
        /// <summary>
        /// The argument count must equal the parameter count, so optional parameters and params
        /// arrays are never satisfied by fewer or more arguments.
        /// </summary>
        private bool ArgumentsMatch(System.Reflection.ParameterInfo[] parameters, object[] args)
        {
            if (parameters.Length != args.Length)
            {
                return false;
            }
            for (int index = 0; index < parameters.Length; index++)
            {
                // A null argument fits any reference-type or Nullable<T> parameter, but not a
                // plain value type such as int. A non-null argument needs a runtime type exactly
                // equal to the parameter type.
                if (args[index] == null ? (parameters[index].ParameterType.IsValueType && System.Nullable.GetUnderlyingType(parameters[index].ParameterType) == null) : !parameters[index].ParameterType.Equals(args[index].GetType()))
                {
                    return false;
                }
            }
            return true;
        }
        private static bool ParametersMatch(System.Reflection.ParameterInfo[] parameters, System.Type[] types)
        {
            if (parameters.Length != types.Length)
            {
                return false;
            }
            // The lengths are already known to be equal, so the index is valid in both arrays.
            for (int index = 0; index < parameters.Length; index++)
            {
                if (!parameters[index].ParameterType.Equals(types[index]))
                {
                    return false;
                }
            }
            return true;
        }
    }
    /// <summary>
    /// An array of a given rank whose Name is the element name followed by a comma-separated rank
    /// suffix.
    /// </summary>
    internal sealed class MultiDimensionalArrayType : TypeSpecification
    {
        /// <summary>
        /// Set only in the constructor; no setter exists, so the cached suffix cannot go stale.
        /// </summary>
        private int rank;
        private string rankSuffix;
        public int Rank
        {
            get
            {
                return rank;
            }
        }
        public override ColumnKind Kind
        {
            get
            {
                return ColumnKind.Array;
            }
        }
        public override bool IsMultiDimensionalArray
        {
            get
            {
                return true;
            }
        }
        public MultiDimensionalArrayType(TypeReference elementType, int rank) : base(elementType)
        {
            this.rank = rank;
        }
        public override string Name
        {
            get
            {
                // For example, element name "System.Int32" with rank 2 gives "System.Int32[,]".
                return string.Concat(base.Name, GetRankSuffix());
            }
        }
        /// <summary>
        /// Builds "[" plus rank minus one commas plus "]" and caches the result on the first call.
        /// Rank 3 gives "[,,]"; rank 1, and also rank 0 or a negative rank, gives "[]".
        /// </summary>
        private string GetRankSuffix()
        {
            if (rankSuffix == null)
            {
                System.Text.StringBuilder builder = new System.Text.StringBuilder();
                builder.Append("[");
                for (int index = 1; index < rank; index++)
                {
                    builder.Append(",");
                }
                builder.Append("]");
                rankSuffix = builder.ToString();
            }
            return rankSuffix;
        }
    }
    /// <summary>
    /// A type reference that also carries a constant value and a size; IsConstant is its only true
    /// flag.
    /// </summary>
    internal sealed class LiteralType : TypeReference
    {
        private object value;
        private int size;
        public object Value
        {
            get
            {
                return value;
            }
            set
            {
                this.value = value;
            }
        }
        public int Size
        {
            get
            {
                return size;
            }
            set
            {
                size = value;
            }
        }
        public override ColumnKind Kind
        {
            get
            {
                return ColumnKind.Literal;
            }
        }
        public override bool IsConstant
        {
            get
            {
                return true;
            }
        }
        public LiteralType(string name) : base(name)
        {
        }
    }
    internal sealed class GenericInstanceType : TypeSpecification
    {
        private string argumentsSuffix;
        /// <summary>
        /// A public field, so it can be assigned at any time. The suffix, however, is cached on the
        /// first Name read, so assignments made after that read do not change Name.
        /// </summary>
        public TypeReference[] TypeArguments;
        public override ColumnKind Kind
        {
            get
            {
                return ColumnKind.GenericInstance;
            }
        }
        public override bool IsGenericInstance
        {
            get
            {
                return true;
            }
        }
        public bool HasTypeArguments
        {
            get
            {
                return TypeArguments != null && TypeArguments.Length != 0;
            }
        }
        public GenericInstanceType(TypeReference elementType) : base(elementType)
        {
        }
        public override string Name
        {
            get
            {
                return string.Concat(base.Name, GetArgumentsSuffix());
            }
        }
        private string GetArgumentsSuffix()
        {
            if (argumentsSuffix == null)
            {
                // With no type arguments the suffix is "" and Name equals the element's name. With
                // arguments A (assembly X) and B (no assembly), the suffix is "[[A, X],[B]]".
                argumentsSuffix = HasTypeArguments ? FormatGenericArguments(TypeArguments) : "";
            }
            return argumentsSuffix;
        }
    }
    internal sealed class ByRefType : TypeSpecification
    {
        public override ColumnKind Kind
        {
            get
            {
                return ColumnKind.ByRef;
            }
        }
        public override bool IsByRef
        {
            get
            {
                return true;
            }
        }
        public ByRefType(TypeReference elementType) : base(elementType)
        {
        }
        public override string Name
        {
            get
            {
                // For example, element "Foo" gives "Foo&". A null element name concatenates as
                // empty, giving just "&".
                return string.Concat(base.Name, "&");
            }
        }
    }
    internal sealed class PointerType : TypeSpecification
    {
        public PointerType(TypeReference elementType) : base(elementType)
        {
        }
        public override ColumnKind Kind
        {
            get
            {
                return ColumnKind.Pointer;
            }
        }
        public override bool IsPointer
        {
            get
            {
                return true;
            }
        }
        public override string Name
        {
            get
            {
                // For example, element "Foo" gives "Foo*", built freshly on each read.
                return string.Concat(base.Name, "*");
            }
        }
    }
    /// <summary>
    /// Base class for types derived from an element type. Name and Assembly are read through
    /// ElementType rather than stored here, and subclasses append their own suffix to Name.
    /// </summary>
    internal abstract class TypeSpecification : TypeReference
    {
        private TypeReference elementType;
        public TypeReference ElementType
        {
            get
            {
                return elementType;
            }
            set
            {
                elementType = value;
            }
        }
        public override string Name
        {
            get
            {
                // Returns null when there is no element type.
                return ElementType?.Name;
            }
        }
        public override bool IsTypeSpecification
        {
            get
            {
                return true;
            }
        }
        /// <summary>
        /// Not cached, unlike TypeReference.AssemblyQualifiedName, so it reflects later changes to
        /// the element's name or assembly.
        /// </summary>
        public override string AssemblyQualifiedName
        {
            get
            {
                if (Assembly == null)
                {
                    return Name;
                }
                return Name + ", " + Assembly.Name;
            }
        }
        public override AssemblyNameInfo Assembly
        {
            get
            {
                return ElementType?.Assembly;
            }
            set
            {
                // Writes through to the element type, so the assembly is shared with it.
                // ElementType must be non-null here.
                ElementType.Assembly = value;
            }
        }
        internal TypeSpecification(TypeReference elementType)
        {
            ElementType = elementType;
        }
    }
    /// <summary>
    /// Identifies a generic parameter by its position. Its name comes from the parameterless
    /// TypeNameBase constructor, so it stays "" unless set.
    /// </summary>
    internal sealed class GenericParameterType : TypeReference
    {
        private int index;
        public int Index
        {
            get
            {
                return index;
            }
            set
            {
                index = value;
            }
        }
        public GenericParameterType(int index)
        {
            Index = index;
        }
        public override bool IsGenericParameter
        {
            get
            {
                return true;
            }
        }
    }
    internal class TypeReference : TypeNameBase
    {
        private AssemblyNameInfo assembly;
        /// <summary>
        /// Cache for AssemblyQualifiedName, filled on the first read.
        /// </summary>
        private string assemblyQualifiedName;
        public TypeReference[] GenericArguments;
        public virtual ColumnKind Kind
        {
            get
            {
                return ColumnKind.Default;
            }
        }
        public bool HasGenericArguments
        {
            get
            {
                return GenericArguments != null && GenericArguments.Length != 0;
            }
        }
        public virtual bool IsTypeSpecification
        {
            get
            {
                return false;
            }
        }
        public virtual bool IsMultiDimensionalArray
        {
            get
            {
                return false;
            }
        }
        public virtual bool IsGenericInstance
        {
            get
            {
                return false;
            }
        }
        public virtual bool IsByRef
        {
            get
            {
                return false;
            }
        }
        public virtual bool IsConstant
        {
            get
            {
                return false;
            }
        }
        public virtual bool IsPointer
        {
            get
            {
                return false;
            }
        }
        public virtual bool IsGenericParameter
        {
            get
            {
                return false;
            }
        }
        public virtual AssemblyNameInfo Assembly
        {
            get
            {
                return assembly;
            }
            set
            {
                assembly = value;
            }
        }
        public override string Name
        {
            get
            {
                return base.Name;
            }
        }
        public virtual string AssemblyQualifiedName
        {
            get
            {
                // Computed once from base.Name and Assembly, then reused; setting Name or Assembly
                // after the first read does not update it. Using base.Name bypasses overrides of
                // Name.
                if (assemblyQualifiedName == null)
                {
                    if (Assembly == null)
                    {
                        assemblyQualifiedName = base.Name;
                    }
                    else
                    {
                        assemblyQualifiedName = base.Name + ", " + Assembly.Name;
                    }
                }
                return assemblyQualifiedName;
            }
        }
        public TypeReference()
        {
        }
        public TypeReference(string name) : base(name)
        {
        }
        /// <summary>
        /// Each argument is wrapped in its own brackets and separated by commas, and the whole list
        /// is wrapped once more. A null argument yields "[]" in its slot; for example, {A, null}
        /// gives "[[A],[]]". An empty array gives "[]".
        /// </summary>
        protected string FormatGenericArguments(TypeReference[] arguments)
        {
            System.Text.StringBuilder builder = new System.Text.StringBuilder();
            builder.Append("[");
            for (int index = 0; index < arguments.Length; index++)
            {
                TypeReference argument = arguments[index];
                if (index > 0)
                {
                    builder.Append(",");
                }
                builder.Append("[");
                if (argument != null)
                {
                    builder.Append(argument.AssemblyQualifiedName);
                }
                builder.Append("]");
            }
            builder.Append("]");
            return builder.ToString();
        }
    }
    /// <summary>
    /// Holds an assembly name that can be set only through the constructor.
    /// </summary>
    internal sealed class AssemblyNameInfo
    {
        private string name;
        public string Name
        {
            get
            {
                return name;
            }
        }
        public AssemblyNameInfo(string name)
        {
            this.name = name;
        }
    }
    /// <summary>
    /// A mutable record of positions, depth, count and a type, with public fields and no behavior.
    /// </summary>
    internal sealed class ParseFrame
    {
        public ColumnFlags owner;
        public int Position;
        public int Start;
        public int End;
        public int Depth;
        public TypeReference Type;
        public int Count;
        public ParseFrame()
        {
        }
    }
    internal class MethodSignature : TypeNameBase
    {
        public ReadMode Flags;
        public TypeReference[] ParameterTypes;
        public TypeReference[] Modifiers;
        public TypeReference ReturnType;
        /// <summary>
        /// Each flag property reads or changes only its own bit in Flags, leaving the other bits
        /// untouched.
        /// </summary>
        public bool HasThis
        {
            get
            {
                return (Flags & ReadMode.HasThis) == ReadMode.HasThis;
            }
            set
            {
                if (value)
                {
                    Flags |= ReadMode.HasThis;
                    return;
                }
                Flags &= ~ReadMode.HasThis;
            }
        }
        public bool ExplicitThis
        {
            get
            {
                return (Flags & ReadMode.ExplicitThis) == ReadMode.ExplicitThis;
            }
            set
            {
                if (value)
                {
                    Flags |= ReadMode.ExplicitThis;
                    return;
                }
                Flags &= ~ReadMode.ExplicitThis;
            }
        }
        public MethodSignature(string name) : base(name)
        {
        }
    }
    internal class TypeNameBase
    {
        private string name;
        public TypeReference DeclaringType;
        private int attributes;
        public int Attributes
        {
            get
            {
                return attributes;
            }
            set
            {
                attributes = value;
            }
        }
        /// <summary>
        /// The top 8 bits of Attributes hold the table id. For example, 0x02000005 gives TableId 2.
        /// Because the shift is arithmetic, a negative Attributes gives a negative TableId.
        /// </summary>
        public int TableId
        {
            get
            {
                return Attributes >> 24;
            }
        }
        public int RowId
        {
            get
            {
                // 16777215 is 0xFFFFFF, the low 24 bits. For example, 0x02000005 gives RowId 5.
                return Attributes & 16777215;
            }
        }
        public virtual string Name
        {
            get
            {
                return name;
            }
            set
            {
                name = value;
            }
        }
        public TypeNameBase()
        {
            // Defaults the name to "" rather than null, so a bare instance has an empty Name.
            name = "";
        }
        public TypeNameBase(string name)
        {
            this.name = name;
        }
    }
    internal sealed class AssemblyNameData
    {
        private string name;
        private byte[] publicKey;
        private bool hasPublicKey;
        private string culture;
        private byte contentType;
        public string Name
        {
            get
            {
                return name;
            }
            set
            {
                name = value;
            }
        }
        public byte[] PublicKey
        {
            get
            {
                return publicKey;
            }
            set
            {
                publicKey = value;
            }
        }
        /// <summary>
        /// Stored independently of PublicKey; nothing here keeps the flag and the key consistent.
        /// </summary>
        public bool HasPublicKey
        {
            get
            {
                return hasPublicKey;
            }
            set
            {
                hasPublicKey = value;
            }
        }
        public bool HasContentType
        {
            // Derived rather than stored: true for any nonzero ContentType.
            get
            {
                return ContentType != 0;
            }
        }
        public string Culture
        {
            get
            {
                return culture;
            }
            set
            {
                culture = value;
            }
        }
        public byte ContentType
        {
            get
            {
                return contentType;
            }
            set
            {
                contentType = value;
            }
        }
        public AssemblyNameData()
        {
        }
    }
}
