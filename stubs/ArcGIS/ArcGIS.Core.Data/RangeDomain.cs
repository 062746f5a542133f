// Stand-in for the GIS host's SDK: a domain of values between a minimum and a maximum.
namespace ArcGIS.Core.Data {
	public class RangeDomain : Domain {
		public RangeDomain(string name, FieldType fieldType, object minValue, object maxValue, string description = null,
			SplitPolicy splitPolicy = SplitPolicy.DefaultValue, MergePolicy mergePolicy = MergePolicy.DefaultValue) : base(name, fieldType, description, splitPolicy, mergePolicy) {
			MinValue = minValue;
			MaxValue = maxValue;
		}

		public object MinValue { get; }

		public object MaxValue { get; }

		public object GetMinValue() => MinValue;

		public object GetMaxValue() => MaxValue;
	}
}
