/*
 * Small types for expression handling: a character class enum, column kinds and flags, a tagged
 * value that pairs a kind with a boxed object, and IEvaluable for anything evaluated against a
 * context and arguments.
 */
namespace SoldeVik.TelroDor.Internal
{
	internal enum CharacterClass : byte
	{
		Unknown = 0,
		Whitespace = 1,
		Letter = 2,
		Digit = 3,
		Underscore = 4,
		Dot = 5,
		Comma = 6,
		Plus = 7,
		Minus = 8,
		Asterisk = 9,
		Slash = 10,
		LeftParenthesis = 11,
		RightParenthesis = 12,
		Quote = 13,
		Comparison = 14,
		Other = 15,
		End = 16,
	}

	internal enum ColumnKind
	{
		Unknown = 0,
		Integer = 1,
		Double = 2,
		String = 3,
		Date = 4,
		Boolean = 5,
	}

	/// <summary>
	/// Key, Nullable and ReadOnly each use their own bit (1, 2, 4), so they can be combined, for
	/// example Key | Nullable is 3.
	/// </summary>
	internal enum ColumnFlags
	{
		None = 0,
		Key = 1,
		Nullable = 2,
		ReadOnly = 4,
	}

	internal enum ValueKind
	{
		Null = 0,
		Number = 1,
		Text = 2,
		DateTime = 3,
	}

	internal struct TaggedValue
	{
		public ValueKind Kind;
		public object Value;
	}

	internal enum ReadMode
	{
		Sequential = 1,
		Random = 2,
	}

	internal interface IEvaluable
	{
		long Length { get; }
		bool IsConstant { get; }
		bool IsDeterministic { get; }
		object Evaluate(object context, object[] arguments);
	}

	internal struct Size2
	{
		public int Width;
		public int Height;
	}
}
