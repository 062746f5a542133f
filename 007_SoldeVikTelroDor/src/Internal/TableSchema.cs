/*
 * Defines a GpxV3ExtensionsBase schema whose Bindings expose seven parameters: three doubles, two
 * strings, a SegmentList and a PostalAddress. Each parameter is keyed by a name from ColumnNames
 * and described by a column from ColumnBuilder.Create plus a trailing string. Every string used
 * comes from StringDecryptor.DecryptString. Unlike the other nested name classes, ColumnNames
 * assigns its values in an explicit static constructor.
 */
using SoldeVik.TelroDor.Internal;

namespace SoldeVik.TelroDor.Internal
{
	internal sealed class TableSchema : GpxV3ExtensionsBase
	{
		public override string Identifier
		{
			get
			{
				// Computed on each access rather than stored, so repeated reads repeat the
				// decoding call.
				return StringDecryptor.DecryptString("撮攳數攒攑攕攉攓攟數攝攏支收敁數攁攙攕收攟攚敕攓攜攑数支支支收敁數攁攙攕收攟攚敕攓攜攑攪攎敒數支数", 58422);
			}
		}

		public override ParameterBinding[] Bindings
		{
			get
			{
				return this.bindings;
			}
		}

		/// <summary>
		/// The first read of ColumnNames here triggers its static constructor, so all seven names
		/// are assigned before any CreateParameter call uses them. Only the three double entries
		/// use FieldKind.Double, while the SegmentList and PostalAddress entries use
		/// FieldKind.String. The array order fixes the order in which Bindings returns the
		/// parameters.
		/// </summary>
		private readonly ParameterBinding[] bindings = new ParameterBinding[]
		{
			ElementTemplate.CreateParameter<double>(TableSchema.ColumnNames.LeftMargin, ColumnBuilder.Create(StringDecryptor.DecryptString("撮攳數攒攑攕攉攓晟數攒攒攖攉攜收攜敒攗", 62014), StringDecryptor.DecryptString("撮攳數攒攑攕攉攓晟數攝攟攏攘攌攍攔攉攜昆數攕攜攒攕攓攔攍攉攗支晟收支支支支支數攟攚攕攍攉攚攎攗收攔攍敒", 58721), FieldKind.Double), StringDecryptor.DecryptString("撮攳數攒攑攕攉攓支攡敕攊攓数攕攎攌攖攆攉攍晟收敒攒攎攎攖收支憓数攖攙攙收攙攓數攔攑攗攌攊攉", 58623)),
			ElementTemplate.CreateParameter<double>(TableSchema.ColumnNames.TopMargin, ColumnBuilder.Create(StringDecryptor.DecryptString("撮攳數攒攑攕攉攓晟數攒攒攖攉攜收攜敒攗", 58566), StringDecryptor.DecryptString("撮攳數攒攑攕攉攓晟數攝攟攏攘攌攍攔攉攜昆數攕攜攒攕攓攔攍攉攗支晟收支支支支支數攟攚攕攍攉攚攎攗收攔攍敒", 60612), FieldKind.Double), StringDecryptor.DecryptString("撮攳數攒攑攕攉攓支攡敕攊攓数攕攎攌攖攆攉攍晟收敒攒攎攎攖收支憓数攖攙攙收攙攓數攔攑攗攌攊攉", 58623)),
			ElementTemplate.CreateParameter<double>(TableSchema.ColumnNames.Zoom, ColumnBuilder.Create(StringDecryptor.DecryptString("撮攳數攒攑攕攉攓晟數攒攒攖攉攜收攜敒攗", 60813), StringDecryptor.DecryptString("撮攳數攒攑攕攉攓晟數攝攟攏攘攌攍攔攉攜昆數攕攜攒攕攓攔攍攉攗支晟收支支支支支數攟攚攕攍攉攚攎攗收攔攍敒", 58521), FieldKind.Double), StringDecryptor.DecryptString("撮攳數攒攑攕攉攓支攡敕攊攓数攕攎攌攖攆攉攍晟收敒攒攎攎攖收支憓数攖攙攙收攙攓數攔攑攗攌攊攉", 58623)),
			ElementTemplate.CreateParameter<string>(TableSchema.ColumnNames.Label, ColumnBuilder.Create(StringDecryptor.DecryptString("撮攳數攒攑攕攉攓晟數攒攒攖攉攜收攜敒攗", 58535), StringDecryptor.DecryptString("撮攳數攒攑攕攉攓晟數攝攟攏攘攌攍攔攉攜昆數攕攜攒攕攓攔攍攉攗支晟收支支支支支數攟攚攕攍攉攚攎攗收攔攍敒", 62875), FieldKind.String), StringDecryptor.DecryptString("撮攳數攒攑攕攉攓支攡敕攊攓数攕攎攌攖攆攉攍晟收敒攒攎攎攖收支憓数攖攙攙收攙攓數攔攑攗攌攊攉", 58623)),
			ElementTemplate.CreateParameter<SegmentList>(TableSchema.ColumnNames.Status, ColumnBuilder.Create(StringDecryptor.DecryptString("撮攳數攒攑攕攉攓晟數攒攒攖攉攜收攜敒攗", 58630), StringDecryptor.DecryptString("撮攳數攒攑攕攉攓晟數攝攟攏攘攌攍攔攉攜昆數攕攜攒攕攓攔攍攉攗支晟收支支支支支數攟攚攕攍攉攚攎攗收攔攍敒", 61315), FieldKind.String), StringDecryptor.DecryptString("撮攳數攒攑攕攉攓支攡敕攊攓数攕攎攌攖攆攉攍晟收敒攒攎攎攖收支憓数攖攙攙收攙攓數攔攑攗攌攊攉", 58623)),
			ElementTemplate.CreateParameter<PostalAddress>(TableSchema.ColumnNames.Owner, ColumnBuilder.Create(StringDecryptor.DecryptString("撮攳數攒攑攕攉攓晟數攒攒攖攉攜收攜敒攗", 58832), StringDecryptor.DecryptString("撮攳數攒攑攕攉攓晟數攝攟攏攘攌攍攔攉攜昆數攕攜攒攕攓攔攍攉攗支晟收支支支支支數攟攚攕攍攉攚攎攗收攔攍敒", 59104), FieldKind.String), StringDecryptor.DecryptString("撮攳數攒攑攕攉攓支攡敕攊攓数攕攎攌攖攆攉攍晟收敒攒攎攎攖收支憓数攖攙攙收攙攓數攔攑攗攌攊攉", 58623)),
			ElementTemplate.CreateParameter<string>(TableSchema.ColumnNames.Notes, ColumnBuilder.Create(StringDecryptor.DecryptString("撮攳數攒攑攕攉攓晟數攒攒攖攉攜收攜敒攗", 62603), StringDecryptor.DecryptString("撮攳數攒攑攕攉攓晟數攝攟攏攘攌攍攔攉攜昆數攕攜攒攕攓攔攍攉攗支晟收支支支支支數攟攚攕攍攉攚攎攗收攔攍敒", 59320), FieldKind.String), StringDecryptor.DecryptString("撮攳數攒攑攕攉攓支攡敕攊攓数攕攎攌攖攆攉攍晟收敒攒攎攎攖收支憓数攖攙攙收攙攓數攔攑攗攌攊攉", 58623))
		};

		public static class ColumnNames
		{
			public static readonly string LeftMargin;
			public static readonly string TopMargin;
			public static readonly string Zoom;
			public static readonly string Label;
			public static readonly string Status;
			public static readonly string Owner;
			public static readonly string Notes;

			/// <summary>
			/// Because this static constructor is explicit, the runtime runs it exactly once, at
			/// the first access to any ColumnNames member, and the fields stay null until then.
			/// They are readonly, so this is the only place they can be set.
			/// </summary>
			static ColumnNames()
			{
				LeftMargin = StringDecryptor.DecryptString("撮攳數攒攑攕攉攓春攈攑攍攌攓支數攳", 62540);
				TopMargin = StringDecryptor.DecryptString("", 61393);
				Zoom = StringDecryptor.DecryptString("", 62711);
				Label = StringDecryptor.DecryptString("", 59456);
				Status = StringDecryptor.DecryptString("", 59538);
				Owner = StringDecryptor.DecryptString("", 59678);
				Notes = StringDecryptor.DecryptString("", 59516);
			}
		}
	}
}
