/*
 * Holds field rule presets as static singletons. Naming builds the naming preset for each
 * workspace kind, and the presets differ only in maximum name length. Each one is
 * case-insensitive, reserves the same SQL words and has no reserved names. Each rejects the same
 * characters anywhere in a name, plus digits and underscore at its start. Instance properties have
 * private setters, so presets can only be configured inside this class and are read-only to
 * callers.
 */
using System.Collections.Generic;
using SoldeVik.TelroDor.Objects.Data;

namespace SoldeVik.TelroDor.Internal
{
	internal sealed class FieldRules
	{
		private static readonly IEnumerable<string> wordSet1;

		private static readonly IEnumerable<string> wordSet2;

		private static readonly IEnumerable<string> wordSet3;

		private static readonly IReadOnlyList<char> charSet1;

		private static readonly IReadOnlyList<char> charSet2;

		private static readonly IReadOnlyList<char> charSet3;

		private static readonly IReadOnlyList<char> charSet4;

		private static readonly FieldRules textRules;

		private static readonly FieldRules integerRules;

		private static readonly FieldRules decimalRules;

		private static readonly FieldRules booleanRules;

		private static readonly FieldRules dateRules;

		private static readonly FieldRules binaryRules;

		private static readonly FieldRules guidRules;

		private static readonly FieldRules moneyRules;

		private static readonly FieldRules lookupRules;

		private static readonly FieldRules memoRules;

		private static readonly FieldRules unknownRules;

		public static FieldRules Text2 => textRules;

		public static FieldRules Integer2 => integerRules;

		public static FieldRules Decimal2 => decimalRules;

		public static FieldRules Boolean2 => booleanRules;

		public static FieldRules Date2 => dateRules;

		public static FieldRules Binary2 => binaryRules;

		public static FieldRules Guid2 => guidRules;

		public static FieldRules Money2 => moneyRules;

		public static FieldRules Lookup2 => lookupRules;

		public static FieldRules Memo2 => memoRules;

		public static FieldRules Unknown2 => unknownRules;

		public string Pattern{ get; private set; }

		public int? MinLength{ get; private set; }

		public int? MaxLength{ get; private set; }

		public int? MinPrecision{ get; private set; }

		public int? MaxPrecision{ get; private set; }

		public int? MinScale{ get; private set; }

		public int? MaxScale{ get; private set; }

		public int? MinValue{ get; private set; }

		public int? MaxValue{ get; private set; }

		public int? DefaultLength{ get; private set; }

		public bool AllowsNull{ get; private set; }

		public IEnumerable<char> AllowedChars{ get; private set; }

		public IEnumerable<char> ForbiddenChars{ get; private set; }

		public IEnumerable<string> ReservedWords2{ get; private set; }

		public IEnumerable<string> Prefixes2{ get; private set; }

		public IEnumerable<string> Suffixes2{ get; private set; }

		public IEnumerable<FieldType> ApplicableTypes{ get; private set; }

		// Naming rules of the workspaces a tool writes to (WorkspaceInfoExtensions picks one, FieldNameSanitizer applies it).
		private static readonly char[] nameChars = " `~!@#$%^&*()-+=|\\,<>?/{}.'\"[]:;".ToCharArray();

		/// <summary>
		/// Characters a name may not start with, so a name beginning with 1 or _ matches this set
		/// while one ending in them does not.
		/// </summary>
		private static readonly char[] digitsAndUnderscore = "0123456789_".ToCharArray();

		/// <summary>
		/// Every preset points at this same array, so changing an element changes all presets at
		/// once.
		/// </summary>
		private static readonly string[] sqlWords = { "ADD", "ALTER", "AND", "BETWEEN", "BY", "COLUMN", "CREATE", "DELETE", "DROP", "EXISTS", "FOR", "FROM", "GROUP", "IN", "INSERT", "INTO", "IS", "LIKE", "NOT", "NULL", "OR", "ORDER", "SELECT", "SET", "TABLE", "UPDATE", "VALUES", "WHERE" };

		/// <summary>
		/// These initializers run in textual order after nameChars, digitsAndUnderscore and
		/// sqlWords; moving them above those fields would make Naming capture null arrays.
		/// </summary>
		public static FieldRules ArcGis { get; } = Naming(64);

		/// <summary>
		/// Shapefile allows the shortest names, 10 characters, against 64 for geodatabases and 255
		/// for Excel.
		/// </summary>
		public static FieldRules Shapefile { get; } = Naming(10);

		public static FieldRules Cad { get; } = Naming(31);

		public static FieldRules Sde { get; } = Naming(31);

		public static FieldRules FileGdb { get; } = Naming(64);

		public static FieldRules Coverage { get; } = Naming(16);

		public static FieldRules PersonalGdb { get; } = Naming(64);

		public static FieldRules Excel { get; } = Naming(255);

		public static FieldRules Text { get; } = Naming(64);

		public bool IsCaseInsensitive{ get; private set; }

		public IEnumerable<string> ReservedNames{ get; private set; }

		public IEnumerable<string> SqlReservedWords{ get; private set; }

		public int? MaximumNameLength{ get; private set; }

		/// <summary>
		/// The array returned is the shared static instance, not a copy, so a caller that modifies
		/// it alters every preset.
		/// </summary>
		public char[] InvalidCharacters{ get; private set; }

		public char[] InvalidStartCharacters{ get; private set; }

		/// <summary>
		/// Creates a new instance per call, so each preset is a distinct object even when lengths
		/// match, as with Cad and Sde at 31 or ArcGis and FileGdb at 64.
		/// </summary>
		private static FieldRules Naming(int maximumNameLength) => new FieldRules
		{
			IsCaseInsensitive = true,
			ReservedNames = System.Array.Empty<string>(),
			SqlReservedWords = sqlWords,
			MaximumNameLength = maximumNameLength,
			InvalidCharacters = nameChars,
			InvalidStartCharacters = digitsAndUnderscore
		};
	}
}
