/*
 * Looks up a field descriptor by name and type, trying an exact case-insensitive name match first
 * and then the part of each stored name after its first dot. Returns null when the list is null or
 * nothing matches.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SoldeVik.TelroDor.Objects.Data;
using SoldeVik.TelroDor.UI.ViewModels;

namespace SoldeVik.TelroDor.Internal
{
    internal static class FieldLookup
    {
        public static FieldDescriptorViewModel FindField(string? name, FieldType type, IList<FieldDescriptorViewModel> fields = null) 
        {
            if (fields == null)
                return null;

            // The exact match runs first, so it wins over any match found by stripping a prefix.
            var field = fields.FirstOrDefault(f => string.Equals(name, f.Name.Value, StringComparison.OrdinalIgnoreCase)
                && f.Type.Value == type);

            if (field == null)
                field = fields.FirstOrDefault(f =>
                {
                    var fieldName = f.Name.Value;
                    if (!string.IsNullOrEmpty(fieldName))
                    {
                        // Only the first dot is cut, so "a.b.c" compares as "b.c".
                        var dotIndex = fieldName.IndexOf('.');
                        if (dotIndex >= 0)
                            fieldName = fieldName.Substring(dotIndex + 1);
                    }
                    return string.Equals(name, fieldName, StringComparison.OrdinalIgnoreCase)
                        && f.Type.Value == type;
                });

            return field;
        }
    }
}
