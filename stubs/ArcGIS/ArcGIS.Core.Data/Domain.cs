// Stand-in for the GIS host's SDK: the base of an attribute domain: its name, field type, description and split and merge policies.
namespace ArcGIS.Core.Data {
	public abstract class Domain {
		private readonly string _description;

		private readonly SplitPolicy _splitPolicy;
		private readonly MergePolicy _mergePolicy;

		protected Domain(string name, FieldType fieldType, string description = null, SplitPolicy splitPolicy = SplitPolicy.DefaultValue, MergePolicy mergePolicy = MergePolicy.DefaultValue) {
			Name = name;
			FieldType = fieldType;
			_description = description;
			_splitPolicy = splitPolicy;
			_mergePolicy = mergePolicy;
		}

		public SplitPolicy GetSplitPolicy() => _splitPolicy;

		public MergePolicy GetMergePolicy() => _mergePolicy;

		public string GetDescription() => _description;

		public string Name { get; }

		public FieldType FieldType { get; }

		public string GetName() => Name;

		public FieldType GetFieldType() => FieldType;
	}
}
