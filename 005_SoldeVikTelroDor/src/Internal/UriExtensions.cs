/*
 * Splits a Uri's query string into key/value pairs, and returns an empty sequence when there is no
 * query.
 */
using ArcGIS.Desktop.Mapping;
using System;
using System.Collections.Generic;
using System.Linq;
using ArcGIS.Desktop.Catalog;

namespace SoldeVik.TelroDor.Internal
{
    internal static class UriExtensions
    {
        public static IEnumerable<KeyValuePair<string, string>> GetParameters(this Uri uri)
        {
            string? query = uri.Query;
            if (string.IsNullOrEmpty(query))
            {
                return Enumerable.Empty<KeyValuePair<string, string>>();
            }

            string uri2 = query;
            // If the query begins with the decoded resource string, leading '?' characters are
            // trimmed.
            if (uri2.StartsWith(StringResourceDecoder.Decrypt("\uebe2", 60253)))
            {
                uri2 = uri2.TrimStart('?');
            }
            string[] array = uri2.Split(new char[] { '&' }, StringSplitOptions.RemoveEmptyEntries);

            return array.Select(delegate (string p)
            {
                // The key is the first '=' segment and the value is the last, so "a=1" gives (a,
                // 1), "flag" gives (flag, flag) and "a=1=2" gives (a, 2). Values are not
                // URL-decoded, and the pairs are built only when the result is enumerated.
                string[] array2 = p.Split('=', StringSplitOptions.None);
                return new KeyValuePair<string, string>(array2.First(), array2.Last());
            });
        }
    }
}
