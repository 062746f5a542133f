// Stand-in for the GIS host's SDK: a domain of coded values: code and name pairs, held in order.
using System.Collections.Generic;

namespace ArcGIS.Core.Data {
	public class CodedValueDomain : Domain {
		private readonly SortedList<object, string> _codedValuePairs;

		public CodedValueDomain(string name, FieldType fieldType, IEnumerable<KeyValuePair<object, string>> codedValuePairs, string description = null,
			SplitPolicy splitPolicy = SplitPolicy.DefaultValue, MergePolicy mergePolicy = MergePolicy.DefaultValue) : base(name, fieldType, description, splitPolicy, mergePolicy) {
			_codedValuePairs = new SortedList<object, string>();
			foreach(var pair in codedValuePairs)
				_codedValuePairs.Add(pair.Key, pair.Value);
		}

		public SortedList<object, string> GetCodedValuePairs() => _codedValuePairs;

		public int GetCount() => _codedValuePairs.Count;

		public string GetName(object code) => _codedValuePairs.TryGetValue(code, out var name) ? name : null;
	}
}
