using System;
using System.Reflection;

namespace SoldeVik.TelroDor.Internal
{
    /// <summary>
    /// Defines the extender relations for a .NET type extension system.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Interface, AllowMultiple = true, Inherited = true)]
    internal sealed class ExtenderAttribute : Attribute
    {
        private Type targetType;
        private TypeInfo targetTypeInfo;

        public ExtenderAttribute(Type type)
        {
            if (type == null)
                throw new ArgumentNullException(StringResourceDecoder.Decrypt("", 60100));
            TargetTypeInfo = type.GetTypeInfo();
            if (!TargetTypeInfo.IsClass)
                throw new ArgumentException(StringResourceDecoder.Decrypt("", 58758), StringResourceDecoder.Decrypt("", 60100));
            TargetType = type;
        }

        /// <summary>
        /// The extender type from which this attribute was declared.
        /// </summary>
        public Type TargetType
        {
            get => targetType;
            private set => targetType = value;
        }

        /// <summary>
        /// The extender type reflection details from which this attribute was declared.
        /// </summary>
        public TypeInfo TargetTypeInfo
        {
            get => targetTypeInfo;
            private set => targetTypeInfo = value;
        }
    }
}
