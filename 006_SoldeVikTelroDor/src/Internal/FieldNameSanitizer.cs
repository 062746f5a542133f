/*
 * Checks and rewrites a list of field names against a rule set, producing one result per
 * descriptor in input order, each with a proposed new name and the first error found. Each name is
 * trimmed, checked for SQL reserved words, has bad characters replaced, is cut to the length limit
 * and made unique against reserved words and every name accepted before it. A second pass compares
 * the descriptors after the first fieldCountLimit with those leading ones by name, marking new
 * fields, type matches and repeated names. The optional applier then receives the results.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;

using SoldeVik.Core.Data.Fields;
using SoldeVik.TelroDor.Objects.Data;

namespace SoldeVik.TelroDor.Internal;

internal static class FieldNameSanitizer
{
	private const string UnderscoreString = "_";

	public static IEnumerable<FieldValidationResult> SanitizeFields(
		IReadOnlyList<FieldDescriptor> descriptors,
		FieldRules rules,
		FieldRules? referenceRules  = null,
		int   fieldCountLimit       = 0,
		IBatchApplier? applier      = null,
		FieldMatchOptions? options  = null)
	{
		ArgumentNullException.ThrowIfNull(descriptors);
		ArgumentNullException.ThrowIfNull(rules);

		options ??= new FieldMatchOptions();

		var    comparer          = rules.IsCaseInsensitive ? StringComparer.OrdinalIgnoreCase : StringComparer.Ordinal;
		// Reserved names from both the rules and the options; used for collision checks and for
		// the IsFieldExistInScope flag.
		var    reservedNames     = new HashSet<string>(rules.ReservedNames.Concat(options.ReservedWords), comparer);
		var    sqlReservedWords  = new HashSet<string>(rules.SqlReservedWords, comparer);
		var    results           = new List<FieldValidationResult>();
		// Grows as names are accepted, so each later field is kept distinct from reserved words
		// and from every earlier new name.
		var    lookup            = new HashSet<string>(reservedNames.Concat(sqlReservedWords), comparer);
		int    maximumLength     = rules.MaximumNameLength.GetValueOrDefault(int.MaxValue);
		var    invalidNameChars  = rules.InvalidCharacters ?? Array.Empty<char>();
		// Builds one character class from the invalid characters; ']' and '-' get a backslash and
		// others go through Regex.Escape, so none of them closes the class or forms a range.
		var    badCharsRegex     = invalidNameChars.Any()
			? new Regex($"[{string.Join(string.Empty, invalidNameChars.Select(x => x is ']' or '-' ? @"\" + x : Regex.Escape(x.ToString())))}]", RegexOptions.IgnoreCase) : null;
		var    startingChars     = rules.InvalidStartCharacters ?? Array.Empty<char>();
		var    badFirstCharsRegex = startingChars.Any()
			? new Regex($"^[{string.Join(string.Empty, startingChars.Select(x => x is ']' or '-' ? @"\" + x : Regex.Escape(x.ToString())))}]", RegexOptions.IgnoreCase) : null;

		foreach (var field in descriptors)
		{
			var result = new FieldValidationResult();
			result.Field = field;
			var name = (field.Name ?? string.Empty).Trim();

			// check if name is part of reserved words
			if (sqlReservedWords.Contains(name))
			{
				result.SetHasError(FieldValidationErrorType.SqlReservedWord);
			}

			// ensure valid first char
			if (badFirstCharsRegex is not null && badFirstCharsRegex.IsMatch(name))
			{
				result.SetHasError(FieldValidationErrorType.InvalidCharacter);
				// Prefixing keeps the original character; if that character is also in the invalid
				// set, the next step replaces it.
				name = $"RZ{name}";
			}

			// replace bad characters
			if (badCharsRegex is not null && badCharsRegex.IsMatch(name))
			{
				result.SetHasError(FieldValidationErrorType.InvalidCharacter);
				name = badCharsRegex.Replace(name, "RZ");
			}

			// maximum allowed field name length
			int fieldNameMaxLength = maximumLength;

			// Only under the file geodatabase limit, and only when a non-ASCII character lies
			// within the first limit characters, the allowed count is recomputed with non-ASCII
			// characters costing 2; a limit L with every character non-ASCII allows L/2
			// characters, rounded down.
			if (fieldNameMaxLength == FieldRules.FileGdb.MaximumNameLength &&
				name.Take(fieldNameMaxLength).Any(c => c > 127))
			{
				// characters outside of ASCII count twice
				fieldNameMaxLength = 0;
				int resultantNameLength = 0;
				string fieldName = name;
				for (int i = 0; i < fieldName.Length; i++)
				{
					if (fieldName[i] > 127)
					{
						resultantNameLength += 2;
					}
					else
					{
						resultantNameLength += 1;
					}

					if (resultantNameLength > maximumLength) break;
					fieldNameMaxLength++;
				}
			}

			// A blank name, for example one made only of spaces, is replaced by the
			// FieldLengthInvalid resource text.
			if (string.IsNullOrWhiteSpace(name))
			{
				result.SetHasError(FieldValidationErrorType.InvalidNameLength);
				name = Resources.FieldLengthInvalid;
			}
			// ensure that the name is not longer than the maximum length
			if (name.Length > fieldNameMaxLength)
			{
				result.SetHasError(FieldValidationErrorType.InvalidNameLength);
				// Truncation comes before the uniqueness check so MakeUniqueName receives the same
				// limit and keeps its suffix within it.
				name = name.Substring(0, fieldNameMaxLength);
			}

			// update field name to prevent any duplicates
			if (lookup.Contains(name))
			{
				result.SetHasError(FieldValidationErrorType.DuplicatedName);
				name = MakeUniqueName(name, lookup, fieldNameMaxLength, comparer);
			}

			lookup.Add(name);
			result.NewName = name;
			results.Add(result);
		}

		// the first n-number of fields are the existing ones to match against
		var top = descriptors.Take(fieldCountLimit).ToList();

		// Groups by the original name upper-cased, not NewName, so two inputs differing only in
		// case are both marked duplicated and invalid.
		foreach (var grp in results.Skip(fieldCountLimit).GroupBy(r => r.Field.Name.ToUpperInvariant()))
		{
			var oldReference = top.FirstOrDefault(r => string.Equals(r.Name, grp.Key, StringComparison.InvariantCultureIgnoreCase));
			var fieldExistsInReferenceObject = reservedNames.Any(word => string.Compare(word, grp.Key, StringComparison.InvariantCultureIgnoreCase) == 0);
			var hasDuplicate = grp.Skip(1).Any();

			foreach (var item in grp)
			{
				item.IsNewField = oldReference == null;
				if (oldReference != null)
				{
					item.OtherField = oldReference;
					var newFieldType = item.Field.Type;
					var oldFieldType = oldReference.Type;
					if (options.TypeComparer(newFieldType, oldFieldType))
					{
						item.IsTypeCompatible = true;
					}
					if (newFieldType == oldFieldType)
					{
						item.IsSameType = true;
					}
				}
				if (fieldExistsInReferenceObject)
				{
					item.IsFieldExistInScope = true;
				}
				if (hasDuplicate)
				{
					item.ErrorType = FieldValidationErrorType.DuplicatedName;
					item.IsInvalid = true;
				}
			}
		}

		applier?.Apply(results);

		return results;
	}

	private static void SetHasError(this FieldValidationResult item, FieldValidationErrorType type)
	{
		// Sets the type only while the item reports IsValid, so the first error recorded wins.
		if (item.IsValid)
		{
			item.ErrorType = type;
		}
	}

	/// <summary>
	/// Returns a name absent from lookup, continuing any numeric suffix: "Name_3" tries "Name_4",
	/// while "Name" tries "Name_1", then "Name_2" while taken. A trailing underscore, as in
	/// "Name_", first tries "Name1".
	/// </summary>
	public static string MakeUniqueName(string name, IEnumerable<string> lookup, int maxLength = int.MaxValue, IEqualityComparer<string>? comparer = null)
	{
		var result             = name.Trim();
		var baseName           = result;
		var counter            = 1;
		var index              = result.LastIndexOf('_');
		var endsWithUnderscore = index == result.Length - 1;

		if (index > 0)
		{
			var number = 0;
			if (endsWithUnderscore || int.TryParse(result.Substring(index + 1), out number))
			{
				baseName = baseName.Substring(0, index);
				counter  = number + 1;
			}
		}

		if (endsWithUnderscore && !baseName.EndsWith('_') && counter == 1)
		{
			result = $"{baseName}{counter}";
		}

		var existing = lookup.ToHashSet(comparer);

		while (existing.Contains(result))
		{
			var suffix   = $"_{counter}";
			// Trims the base so base plus suffix fits maxLength: base "ABCDEFGH", suffix "_1" and
			// limit 8 give overflow 2 and "ABCDEF_1".
			var overflow = baseName.Length + suffix.Length - maxLength;

			if (overflow > 0)
			{
				baseName = baseName.Substring(0, baseName.Length - overflow);
			}

			result = baseName + suffix;
			counter++;
		}

		return result;
	}

	public sealed class FieldMatchOptions
	{
		public IEnumerable<string> ReservedWords { get; set; } = Array.Empty<string>();

		/// <summary>
		/// Called as (new type, existing type) to set IsTypeCompatible.
		/// </summary>
		public Func<FieldType, FieldType, bool> TypeComparer { get; set; } = FieldTypeExtensions.Supports;
	}
}
