/*
 * Answers whether one field type supports another by asking SharedInstanceHolder358 for the
 * collection tied to the first type and testing whether the second is a member.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using SoldeVik.TelroDor.Objects.Data;

namespace SoldeVik.TelroDor.Internal
{
	internal static class FieldTypeExtensions
	{
		private static readonly Dictionary<FieldType, ReadOnlyCollection<FieldType>> typeLookup = new Dictionary<FieldType, ReadOnlyCollection<FieldType>>(17);

		private static readonly Dictionary<FieldType, ReadOnlyCollection<FieldType>> secondaryTypeLookup = new Dictionary<FieldType, ReadOnlyCollection<FieldType>>(17);

		/// <summary>
		/// Membership is a plain Contains over the returned sequence, so its order and any
		/// duplicates in it do not change the answer.
		/// </summary>
		public static bool Supports(this FieldType fieldType, FieldType other)
		{
			return SharedInstanceHolder358.Invoke(fieldType).Contains(other);
		}
	}
}
