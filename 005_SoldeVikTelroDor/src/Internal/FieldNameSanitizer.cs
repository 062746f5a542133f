/*
 * Turns field names into names free of two quote characters and of every reserved name. The
 * reserved set starts with the domain names of the given geodatabase and grows only through
 * ReserveName. SanitizeFieldName does not reserve what it returns, so a caller must pass each
 * result to ReserveName before later calls will avoid it.
 */
using ArcGIS.Core.Data;
using System.Collections.Generic;
using System.Linq;

namespace SoldeVik.TelroDor.Internal
{
    internal sealed class FieldNameSanitizer
    {
        private readonly char[] invalidChars =
        {
            '\'',
            '`'
        };
        private readonly HashSet<string> reservedNames = new HashSet<string>();

        public FieldNameSanitizer(Geodatabase geodatabase)
        {
            if (geodatabase != null)
            {
                IReadOnlyList<Domain> domains = geodatabase.GetDomains();

                if (domains != null)
                {
                    foreach (Domain domain in domains)
                    {
                        reservedNames.Add(domain.GetName());
                    }
                }
            }
        }

        public string SanitizeFieldName(string name)
        {
            char[] chars;
            int number;
            string candidate;

            // Each listed character becomes an underscore, so "it's" becomes "it_s".
            if (name.IndexOfAny(invalidChars) >= 0)
            {
                chars = invalidChars;

                foreach (char invalidChar in chars)
                {
                    name = name.Replace(invalidChar, '_');
                }
            }

            // The set uses its default case-sensitive comparer. On a clash the code appends the
            // lowest free number counting up from 1, so with "Name" and "Name1" reserved the
            // result is "Name2".
            if (reservedNames.Contains(name))
            {
                number = 1;
                candidate = $"{name}{number}";

                while (reservedNames.Contains(candidate))
                {
                    number++;
                    candidate = $"{name}{number}";
                }

                name = candidate;
            }

            return name;
        }

        public void ReserveName(string name)
        {
            reservedNames.Add(name);
        }
    }
}
