/*
 * Marker attribute with no members, allowed only on properties.
 */
using System;

namespace SoldeVik.TelroDor.Internal
{
    [AttributeUsage(AttributeTargets.Property)]
    internal sealed class NotifiedPropertyAttribute : Attribute
    {
    }
}
