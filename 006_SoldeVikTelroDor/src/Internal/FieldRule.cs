/*
 * Plain settable record for one field: name, alias, type, optional minimum and maximum bounds, and
 * messages keyed by arbitrary objects.
 */
using System.Collections.Generic;
using SoldeVik.TelroDor.Objects.Data;

namespace SoldeVik.TelroDor.Internal
{
	internal sealed class FieldRule
	{
		public string Name{ get; set; }

		public string Alias{ get; set; }

		public FieldType FieldType{ get; set; }

		public object Minimum{ get; set; }

		public object Maximum{ get; set; }

		public Dictionary<object, string> Messages{ get; set; }
	}
}
