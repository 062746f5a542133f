/*
 * Maps the SetOperation enum onto ArcGIS Pro's SelectionCombinationMethod so a set operation can
 * drive a selection; for example, Difference becomes Subtract, which removes matches from the
 * current selection.
 */
using ArcGIS.Desktop.Mapping;

namespace SoldeVik.TelroDor.Objects
{
	internal static class SetOperationHelper
	{
		public static SelectionCombinationMethod ToCombinationMethod(this SetOperation setOperation)
		{
			switch (setOperation)
			{
				case SetOperation.New: return SelectionCombinationMethod.New;
				case SetOperation.Intersection: return SelectionCombinationMethod.And;
				case SetOperation.Union: return SelectionCombinationMethod.Add;
				case SetOperation.Difference: return SelectionCombinationMethod.Subtract;
				case SetOperation.SymmetricDifference: return SelectionCombinationMethod.XOR;
				// Values outside the five known cases throw instead of falling back to New.
				default: throw new System.ArgumentOutOfRangeException(nameof(setOperation), setOperation, null);
			}
		}
	}
}
