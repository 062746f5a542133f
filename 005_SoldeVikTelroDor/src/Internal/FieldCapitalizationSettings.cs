/*
 * Holds, for one column, the chosen capitalization type and a value before and after conversion;
 * it only stores what callers set and does no conversion itself.
 */
using System;
using ArcGIS.Core.Data;
using SoldeVik.TelroDor.Core;
using SoldeVik.TelroDor.Enums;
using SoldeVik.TelroDor.Tools.DataConverters;

namespace SoldeVik.TelroDor.Internal;

internal sealed class FieldCapitalizationSettings {
	private int columnIndex;

	private CapitalizationType capitalization;

	/// <summary>
	/// Both values start as DBNull.Value rather than null, so an unset value reads like a database
	/// null.
	/// </summary>
	private object originalValue = DBNull.Value;

	private object convertedValue = DBNull.Value;

	public FieldCapitalizationSettings()
	{
		// Without an argument the index is -1, which is not a valid column position.
		ColumnIndex = -1;
	}

	public FieldCapitalizationSettings(int columnIndex)
	{
		ColumnIndex = columnIndex;
	}

	public int ColumnIndex
	{
		get
		{
			return columnIndex;
		}
		set
		{
			columnIndex = value;
		}
	}

	public CapitalizationType Capitalization
	{
		get
		{
			return capitalization;
		}
		set
		{
			capitalization = value;
		}
	}

	public object OriginalValue
	{
		get
		{
			return originalValue;
		}
		set
		{
			originalValue = value;
		}
	}

	public object ConvertedValue
	{
		get
		{
			return convertedValue;
		}
		set
		{
			convertedValue = value;
		}
	}
}
