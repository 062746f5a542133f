/*
 * Looks up Active Directory attributes for a user by account name. GetUserProperties builds an
 * escaped LDAP filter, searches from the default directory entry, and uses a PropertyFetcher to
 * read the first value of each requested attribute in order. The identity and user-name helpers
 * wrap it to read a single attribute and turn a null result into the default value.
 */
using System;
using System.Linq;
using System.Collections;
using System.DirectoryServices;
using System.Security.Principal;
using System.Text;

namespace SoldeVik.TelroDor.Internal;

internal static class UserPropertyHelper
{
    /// <summary>
    /// Returns one entry per requested name, in the same order, or null when anything in the search
    /// throws.
    /// </summary>
    public static TValue?[]? GetUserProperties<TValue>(string? samAccountName, params string[] propertyNames)
    {
        bool flag = samAccountName.IsNullOrWhiteSpace();
        if (flag)
        {
            throw InternalException.CreateDebug("Failed to specify a user name");
        }
        bool arg_3A_0;
        if (propertyNames == null)
        {
            arg_3A_0 = true;
        }
        else
        {
            bool flag2 = Enumerable.Any(propertyNames);
            arg_3A_0 = !flag2;
        }
        bool flag3 = arg_3A_0;
        if (flag3)
        {
            throw InternalException.Create("Failed to specify properties for retrieval");
        }
        TValue?[]? result;
        try
        {
            // Only the part after the last backslash is used, so "DOMAIN\name" searches for
            // "name", and a name with no backslash is used whole.
            string text = Enumerable.Last(samAccountName!.Split('\\', StringSplitOptions.None));
            using DirectoryEntry directoryEntry = new DirectoryEntry();
            using (
                System.DirectoryServices.DirectorySearcher directorySearcher = new System.DirectoryServices.DirectorySearcher(
                    directoryEntry,
                    "(&(objectCategory=person)(objectClass=user)(sAMAccountName=" + EscapeFilterValue(text) + "))",
                    propertyNames
                )
            )
            {
                PropertyFetcher<TValue> propertyFetcher = new PropertyFetcher<TValue>();
                // If no user matches, FindOne gives null, FetchValue then throws, and the catch
                // below turns that into a null result.
                propertyFetcher.SearchResult = directorySearcher.FindOne();
                result = Enumerable.Select<string, TValue>(
                        propertyNames!,
                        new Func<string, TValue>(propertyFetcher.FetchValue!)
                    )
                    .ToArray<TValue>();
            }
        }
        catch (Exception)
        {
            result = null;
        }
        return result;
    }

    /// <summary>
    /// Replaces filter metacharacters with a backslash and their hex code, so "a*b" becomes "a\2ab"
    /// and the account name cannot change the filter's structure.
    /// </summary>
    private static string EscapeFilterValue(string value)
    {
        StringBuilder builder = new StringBuilder();
        foreach (char character in value)
        {
            switch (character)
            {
                case '\\': builder.Append(@"\5c"); break;
                case '*': builder.Append(@"\2a"); break;
                case '(': builder.Append(@"\28"); break;
                case ')': builder.Append(@"\29"); break;
                case '\0': builder.Append(@"\00"); break;
                default: builder.Append(character); break;
            }
        }
        return builder.ToString();
    }

    public static T1? GetIdentityProperty<T1>(this IIdentity? identity, string propertyName)
    {
        bool flag = identity == null;
        if (flag)
        {
            throw InternalException.CreateDebug("Unexpected identity to be null");
        }
        bool flag2 = propertyName.IsNullOrWhiteSpace();
        if (flag2)
        {
            throw InternalException.CreateDebug("Failed to specify the property name");
        }
        return Enumerable.FirstOrDefault<T1>(
            GetUserProperties<T1>(
                identity!.Name,
                new string[] { propertyName }
            ) ?? Array.Empty<T1>()
        );
    }

    public static string? GetUserAttribute(string? userName)
    {
        bool flag = userName.IsNullOrWhiteSpace();
        if (flag)
        {
            throw InternalException.CreateDebug("Failed to specify a user name");
        }
        // Reads the mailnickname attribute; an empty or failed lookup gives null.
        return Enumerable.FirstOrDefault<string>(
            GetUserProperties<string>(userName, new string[]
            {
                "mailnickname"
            }) ?? Array.Empty<string>()
        );
    }

    public static string? GetIdentityAccountName(this IIdentity identity)
    {
        if (identity == null)
        {
            throw InternalException.CreateDebug("Unexpected identity to be null");
        }

        return GetUserAttribute(identity.Name);
    }

    private sealed class PropertyFetcher<T0>
    {
        public SearchResult? SearchResult;

        /// <summary>
        /// Values not of type T0 are skipped, and the first remaining one is returned, or the
        /// default when none is left.
        /// </summary>
        internal T0? FetchValue(string propertyName)
        {
            return Enumerable.FirstOrDefault<T0>(
                Enumerable.OfType<T0>((IEnumerable)SearchResult!.Properties[propertyName])
            );
        }
    }
}
