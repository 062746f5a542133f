/*
 * Checks field descriptors against a field type profile and returns one FieldValidation per field,
 * holding the first error found and a repaired name. Each name passes through reserved-word,
 * start-character, invalid-character, length and duplicate checks in turn. Every accepted name
 * joins a shared set of used names, so no later field can reuse it. A second pass covers only the
 * fields after the first existingFieldCount: it groups them by original name to mark new fields,
 * type changes, reserved names and duplicates. An optional rule validator sees the finished list
 * last.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using SoldeVik.Core.Data.Fields;
using SoldeVik.TelroDor.Objects.Data;
using SoldeVik.TelroDor.Fields;

namespace SoldeVik.TelroDor.Internal;

internal static class FieldNameValidator
{
    private const string Separator = "_";

    public static IEnumerable<FieldValidation> Validate(
        IReadOnlyList<FieldDescriptor> fields,
        FieldTypeProfile profile,
        FieldTypeProfile sourceProfile = null,
        int existingFieldCount = 0,
        IRuleValidator validator = null,
        Options options = null)
    {
        ArgumentGuard.NotNull(fields, nameof(fields));
        ArgumentGuard.NotNull(profile, nameof(profile));
        if (options == null)
        {
            options = new Options();
        }

        // The profile's case sensitivity decides how every name set below compares names.
        var comparer = profile.IsCaseSensitive ? StringComparer.Ordinal : StringComparer.OrdinalIgnoreCase;
        var reservedNames = profile.ReservedFieldNames.Concat(options.ReservedNames).ToHashSet(comparer);
        var reservedWords = profile.ReservedWords.ToHashSet(comparer);
        var result = new List<FieldValidation>();
        // Reserved names and words are seeded as already used, so a field named like one is
        // treated as a duplicate and renamed.
        var usedNames = reservedNames.Concat(reservedWords).ToHashSet(comparer);
        var profileMaxLength = profile.MaxFieldNameLength;
        // With no profile limit, the length is int.MaxValue, so names are never cut.
        var maxLength = profileMaxLength.GetValueOrDefault(int.MaxValue);

        var invalidCharacters = profile.InvalidCharacters ?? Array.Empty<char>();
        var invalidCharacterRegex = !invalidCharacters.Any()
            ? null
            : new Regex(string.Concat("[", string.Join(string.Empty, invalidCharacters.Select(c =>
            {
                // Inside a character class, ']' and '-' have meaning but Regex.Escape leaves them
                // alone, so they are escaped by hand.
                if (c == ']' || c == '-')
                {
                    return string.Concat("\\", c.ToString());
                }

                return Regex.Escape(c.ToString());
            })), "]"), RegexOptions.IgnoreCase);

        var invalidStartCharacters = profile.InvalidStartCharacters ?? Array.Empty<char>();
        var invalidStartRegex = !invalidStartCharacters.Any()
            ? null
            : new Regex(string.Concat("^[", string.Join(string.Empty, invalidStartCharacters.Select(c =>
            {
                if (c == ']' || c == '-')
                {
                    return string.Concat("\\", c.ToString());
                }

                return Regex.Escape(c.ToString());
            })), "]"), RegexOptions.IgnoreCase);

        foreach (var field in fields)
        {
            var validation = new FieldValidation();
            validation.Field = field;
            var name = (field.Name ?? string.Empty).Trim();

            if (reservedWords.Contains(name))
            {
                validation.SetError(FieldValidationErrorType.SqlReservedWord);
            }

            if (invalidStartRegex != null && invalidStartRegex.IsMatch(name))
            {
                validation.SetError(FieldValidationErrorType.InvalidCharacter);
                // Prefixing gives the name a valid first character; the invalid-character check
                // below still runs on the prefixed name.
                name = string.Concat("Field", name);
            }

            if (invalidCharacterRegex != null && invalidCharacterRegex.IsMatch(name))
            {
                validation.SetError(FieldValidationErrorType.InvalidCharacter);
                name = invalidCharacterRegex.Replace(name, "");
            }

            var nameLength = maxLength;
            var shapefileMaxLength = FieldTypeProfile.FileSystem.MaxFieldNameLength;
            // At the file system profile's limit, a name with non-ASCII characters is measured in
            // bytes, two per character above 127. With a limit of 10, "ÅÅÅÅÅÅ" reaches 10 bytes
            // after five characters and breaks on the sixth, so nameLength is 5.
            if (nameLength == shapefileMaxLength && name.Take(nameLength).Any(c => c > 127))
            {
                nameLength = 0;
                var byteCount = 0;
                for (var index = 0; index < name.Length; index++)
                {
                    if (name[index] > 127)
                    {
                        byteCount += 2;
                    }
                    else
                    {
                        byteCount++;
                    }

                    if (byteCount > maxLength)
                    {
                        break;
                    }

                    nameLength++;
                }
            }

            // A name emptied by trimming or by stripping characters is flagged here; SetError
            // keeps an earlier error if one was set.
            if (string.IsNullOrEmpty(name))
            {
                validation.SetError(FieldValidationErrorType.InvalidNameLength);
                name = "";
            }

            if (name.Length > nameLength)
            {
                validation.SetError(FieldValidationErrorType.InvalidNameLength);
                name = name.Substring(0, nameLength);
            }

            if (usedNames.Contains(name))
            {
                validation.SetError(FieldValidationErrorType.DuplicatedName);
                name = MakeUniqueName(name, usedNames, nameLength, comparer);
            }

            // The repaired name is recorded so later fields in the list collide with it.
            usedNames.Add(name);
            validation.ValidFieldName = name;
            result.Add(validation);
        }

        // The first existingFieldCount entries stand for fields that already exist; only the rest
        // are grouped and matched against them.
        var existingFields = fields.Take(existingFieldCount).ToList();
        // Grouping uses the original, unrepaired name, upper-cased, so duplicates are found
        // without regard to case, whatever the profile says.
        foreach (var group in result.Skip(existingFieldCount).GroupBy(v => v.Field.Name?.ToUpperInvariant()))
        {
            var existingField = existingFields.FirstOrDefault(f =>
                string.Equals(f.Name, group.Key, StringComparison.InvariantCultureIgnoreCase));
            var isReserved = reservedNames.Any(n =>
                string.Compare(n, group.Key, StringComparison.InvariantCultureIgnoreCase) == 0);
            var isDuplicated = group.Skip(1).Any();

            foreach (var validation in group)
            {
                validation.IsNew = existingField == null;
                if (existingField != null)
                {
                    validation.ExistingField = existingField;
                    var newType = validation.Field.Type;
                    var existingType = existingField.Type;
                    // A differing type counts as changed only when Options.TypeCompatibility
                    // rejects the pair.
                    validation.IsTypeChanged = newType != existingType && !options.TypeCompatibility(newType, existingType);
                }

                if (isReserved)
                {
                    validation.SetError(FieldValidationErrorType.SqlReservedWord);
                }

                if (isDuplicated)
                {
                    // Plain assignment, unlike SetError, replaces any earlier error with
                    // DuplicatedName.
                    validation.Error = FieldValidationErrorType.DuplicatedName;
                }
            }
        }

        if (validator != null)
        {
            validator.Validate(result);
        }

        return result;
    }

    /// <summary>
    /// Only the first error sticks: once the validation is no longer valid, later calls change
    /// nothing.
    /// </summary>
    private static void SetError(
        this FieldValidation validation,
        FieldValidationErrorType errorType)
    {
        if (validation.IsValid)
            validation.Error = errorType;
    }

    /// <summary>
    /// A trailing "_N" carries on numbering from N+1; for example, "Name_2" gives base "Name" and
    /// tries "Name_3". A name ending in '_' first tries the base plus "1", so "Name_" tries
    /// "Name1", then "Name_1". An underscore at index 0 is not read as a separator.
    /// </summary>
    public static string MakeUniqueName(
        string name,
        IEnumerable<string> existingNames,
        int maxLength = int.MaxValue,
        IEqualityComparer<string> comparer = null)
    {
        var result = name.Trim();
        var baseName = result;
        var counter = 1;
        var separatorIndex = result.LastIndexOf('_');
        var endsWithSeparator = separatorIndex == result.Length - 1;
        if (separatorIndex > 0)
        {
            var number = 0;
            if (endsWithSeparator || int.TryParse(result.Substring(separatorIndex + 1), out number))
            {
                baseName = baseName.Substring(0, separatorIndex);
                counter = number + 1;
            }
        }

        if (endsWithSeparator && !baseName.EndsWith('_') && counter == 1)
        {
            result = $"{baseName}{counter}";
        }

        // The new name is not added to this set; callers record it themselves.
        var names = existingNames.ToHashSet(comparer);
        while (names.Contains(result))
        {
            var suffix = $"{Separator}{counter}";
            // The base is cut so base plus suffix fits maxLength: with a limit of 10, "LongFieldX"
            // and "_1" give excess 2 and "LongFiel_1".
            var excess = baseName.Length + suffix.Length - maxLength;
            if (excess > 0)
            {
                baseName = baseName.Substring(0, baseName.Length - excess);
            }

            result = baseName + suffix;
            counter++;
        }

        return result;
    }

    public sealed class Options
    {
        public IEnumerable<string> ReservedNames { get; set; }

        public Func<FieldType, FieldType, bool> TypeCompatibility { get; set; }

        /// <summary>
        /// By default nothing extra is reserved and type compatibility uses ParameterValidator's
        /// rule.
        /// </summary>
        public Options()
        {
            ReservedNames = Array.Empty<string>();
            TypeCompatibility = ParameterValidator.AreFieldTypesCompatible;
        }
    }
}
