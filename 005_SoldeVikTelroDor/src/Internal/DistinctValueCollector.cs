/*
 * Reports whether a field holds any repeated value. Value stays false while each row's value is
 * new and becomes true at the first repeat, after which rows are ignored until Reset.
 */
using System.Collections.Generic;
using ArcGIS.Core.Data;

namespace SoldeVik.TelroDor.Internal;

internal sealed class DistinctValueCollector : FieldAccumulator {
	private bool duplicateFound;

	private readonly HashSet<object> values = new HashSet<object>();

	public DistinctValueCollector(int fieldIndex, int resultIndex) : base(fieldIndex, resultIndex) {
		Value = false;
	}

	public override void Accumulate(Row row)
	{
		if (duplicateFound)
		{
			return;
		}
		object value = row[SourceIndex];
		if (values.Contains(value))
		{
			duplicateFound = true;
			Value = true;
			// The set is not needed once the answer is fixed.
			values.Clear();
			return;
		}
		Value = false;
		values.Add(value);
	}

	public override void Reset()
	{
		base.Reset();
		values.Clear();
		Value = duplicateFound = false;
	}
}
