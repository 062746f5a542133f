/*
 * Contracts for naming, rule validation and paths, plus enums for sorting and validation.
 */
using System;
using System.Collections.Generic;

namespace SoldeVik.TelroDor.Internal
{
	public interface INameProvider
	{
		string GetName(ReportItem item);
	}

	internal interface IRuleValidator
	{
		void Validate(IReadOnlyList<FieldValidation> validations);
	}

	internal enum SortBy
	{
		ByField = 0,
		ByValue = 1,
	}

	internal enum SortDirectionKind
	{
		None = 0,
		Ascending = 1,
		Descending = 2,
	}

	internal interface IPathResolver
	{
		string ResolvePath(string path);
	}

	internal interface IPathProvider : IDisposable
	{
		string GetPath(string? name = null);
	}

	/// <summary>
	/// The low three bits (KindMask 7) hold a single kind as a number. Higher values are separate
	/// bits, so String | Required is 259, and 259 &amp; KindMask gives 3.
	/// </summary>
	[Flags]
	internal enum ValidationFlags
	{
		KindMask = 7,
		None = 0,
		Integer = 1,
		Double = 2,
		String = 3,
		Date = 4,
		Guid = 5,
		Geometry = 6,
		AllowNull = 16,
		AllowEmpty = 32,
		Trim = 64,
		Unique = 128,
		Required = 256,
		ReadOnly = 512,
	}
}
