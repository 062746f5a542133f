/*
 * Field domain descriptions: a base class with name, description and field type, one subclass
 * holding a minimum and maximum, and another mapping stored values to display strings.
 */
using System.Collections.Generic;
using SoldeVik.TelroDor.Objects.Data;

namespace SoldeVik.TelroDor.Internal
{
    public abstract class FieldDomain
    {
        public string Name { get; set; }
        public string Description { get; set; }
        public FieldType FieldType { get; set; }
    }

    internal sealed class FeatureLayer2 : FieldDomain
    {
        public object MinValue { get; set; }
        public object MaxValue { get; set; }
    }

    internal sealed class CodedValueDomain3 : FieldDomain
    {
        /// <summary>
        /// Keys use default object equality, so a boxed int 1 and a boxed long 1 count as different
        /// codes.
        /// </summary>
        public Dictionary<object, string> CodedValues { get; set; }
    }
}
