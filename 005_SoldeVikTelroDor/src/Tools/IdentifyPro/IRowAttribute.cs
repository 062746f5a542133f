/*
 * Extends an attribute with field schema, domain and subtype details, plus a writable value with
 * dirty tracking.
 */
using System.Collections.Generic;
using SoldeVik.TelroDor.Internal;
using SoldeVik.TelroDor.Objects.Data;

namespace SoldeVik.TelroDor.Tools.IdentifyPro
{
    public interface IRowAttribute : IAttribute
    {
        string Alias { get; }
        FieldType Type { get; }
        int Length { get; }
        int Precision { get; }
        int Scale { get; }
        bool IsEditable { get; }
        bool IsNullable { get; }
        bool IsRelateKey { get; set; }
        bool HasDomain { get; }
        FieldDomain Domain { get; }
        bool IsSubtype { get; }
        IReadOnlyList<FieldSubtype> Subtypes { get; }
        /// <summary>
        /// The new modifier hides the read-only base Value, so callers that hold an IAttribute can
        /// only read it.
        /// </summary>
        new object Value { get; set; }

        bool IsDirty { get; }
        void Discard();
    }
}
