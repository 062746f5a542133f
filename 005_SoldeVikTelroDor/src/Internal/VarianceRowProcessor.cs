/*
 * Reports the sample standard deviation by taking the square root of the running variance after
 * every row; values 2 and 4 give √2 ≈ 1.414.
 */
using System;
using ArcGIS.Core.Data;
using SoldeVik.TelroDor.Enums;

namespace SoldeVik.TelroDor.Internal;

internal sealed class VarianceRowProcessor : RunningVariance {
	public VarianceRowProcessor(int fieldIndex, int resultIndex) : base(fieldIndex, resultIndex) {
	}

	public override void Accumulate(Row row)
	{
		base.Accumulate(row);
		Value = Math.Sqrt(Convert.ToDouble(Value));
	}
}
