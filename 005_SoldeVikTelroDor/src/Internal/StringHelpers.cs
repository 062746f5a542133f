/*
 * Helpers for resource lookups and URI building. Localize and GetResource read from
 * ResourceManagerProvider3's manager, while LocalizeWith uses a manager the caller passes in.
 * GetLocalizedKey and GetLocalizedResource build a key from an optional section, the object's Name
 * and an optional suffix. EnsureSeparator joins the parts, adding a separator only where a part
 * lacks one. CreateUri assembles an absolute URI from fixed pieces, an escaped value and the
 * caller's text.
 */
using System;
using System.Diagnostics;
using System.Resources;

namespace SoldeVik.TelroDor.Internal
{
    internal static class StringHelpers
    {
        public static string Localize(string name)
        {
            // ResourceManager.GetString returns null when the key is absent in every culture it
            // falls back to.
            return ResourceManagerProvider3.GetResourceManager().GetString(name, System.Globalization.CultureInfo.CurrentCulture);
        }

        public static string LocalizeWith(string name, ResourceManager rm)
        {
            return rm.GetString(name, System.Globalization.CultureInfo.CurrentCulture);
        }
        public static T GetResource<T>(string name)
        {
            // The cast throws when the stored object is of another type. It also throws when the
            // key is missing and T is a value type.
            return (T)ResourceManagerProvider3.GetResourceManager().GetObject(name);
        }

        public static string GetLocalizedKey(this INamed rg, string section = null, string sufix = null)
        {
            // string.Concat treats null as empty, so an omitted section or suffix adds nothing.
            // For example, section "Tools", Name "Buffer" and suffix "Desc" give "Tools",
            // separator, "Buffer", separator, "Desc".
            return Localize(string.Concat(
                section != null ? section.EnsureSeparator(section.Length - 1, StringResourceDecoder.Decrypt("", 62422)) : null,
                rg.Name,
                sufix != null ? sufix.EnsureSeparator(0, StringResourceDecoder.Decrypt("", 62422)) : null));
        }
        public static T GetLocalizedResource<T>(this INamed rg, string section = null, string sufix = null)
        {
            // This uses the same key scheme as GetLocalizedKey but with its own separator, and it
            // returns an object instead of a string.
            return GetResource<T>(string.Concat(
                section != null ? section.EnsureSeparator(section.Length - 1, StringResourceDecoder.Decrypt("", 58884)) : null,
                rg.Name,
                sufix != null ? sufix.EnsureSeparator(0, StringResourceDecoder.Decrypt("", 58884)) : null));
        }

        /// <summary>The text with the separator at the given end (index 0: the start, else the end), added where it lacks it.</summary>
        public static string EnsureSeparator(this string text, int index, string separator)
        {
            // Both checks are ordinal, so culture never changes whether the separator counts as
            // present.
            if (index == 0)
                return text.StartsWith(separator, StringComparison.Ordinal) ? text : separator + text;
            return text.EndsWith(separator, StringComparison.Ordinal) ? text : text + separator;
        }

        public static Uri CreateUri(string substring, int lenghtIfStringLonger = 32)
        {
            // The debug choice follows whether a debugger is attached at the moment of the call.
            return CreateUriWithParams(substring , Debugger.IsAttached,  lenghtIfStringLonger);
        }
        public static Uri CreateUriWithParams(string substring, bool inDebug, int lenghtIfStringLonger = 32)
        {
            // The pieces are concatenated in this order. Only the value from
            // SingletonHolder1815.cntt(Slot217.coys()) is escaped, while substring is inserted as
            // given.
            string[] param =
            [
                StringResourceDecoder.Decrypt("", 57687),
                Slot218.Escape(SingletonHolder1815.cntt(Slot217.coys())),
                StringResourceDecoder.Decrypt("", 58984),
                inDebug ? StringResourceDecoder.Decrypt("", 61197) : StringResourceDecoder.Decrypt("", 59376),
                $"{StringResourceDecoder.Decrypt("^", 62681)}{lenghtIfStringLonger}",
                StringResourceDecoder.Decrypt("才", 62681),
                substring,
                StringResourceDecoder.Decrypt("物", 63638),
            ];
            // With UriKind.Absolute the constructor throws UriFormatException if the joined text
            // is not an absolute URI.
            return new Uri( string.Concat(param), UriKind.Absolute );
        }
    }
}
