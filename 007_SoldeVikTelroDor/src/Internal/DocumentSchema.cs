/*
 * Describes a GpxV3ExtensionsBase subtype through an Identifier string and a fixed array of two
 * ParameterBinding entries: one string parameter and one LabelPosition[] parameter. Each binding
 * pairs a name from DocumentColumnNames with a column made by ColumnBuilder.Create and one further
 * string, and all of these strings come from StringDecryptor.DecryptString.
 */
using SoldeVik.TelroDor.Internal;

namespace SoldeVik.TelroDor.Internal
{
	internal sealed class DocumentSchema : GpxV3ExtensionsBase
	{
		public override string Identifier
		{
			get
			{
				// Decoded again on every read, since nothing here caches the result.
				return StringDecryptor.DecryptString("撮攳數攒攑攕攉攓攟數攝攏支收敁數攁攙攕收攟攚敕攓攜攑数支支支收敁數攁攙攕收攟攚敕攓攜攑攪攎敒數支数", 58631);
			}
		}

		public override ParameterBinding[] Bindings
		{
			get
			{
				// Returns the field itself, not a copy, so any change to an element is seen by
				// every later caller on this instance.
				return this.bindings;
			}
		}

		private readonly ParameterBinding[] bindings = new ParameterBinding[]
		{
			ElementTemplate.CreateParameter<string>(DocumentSchema.DocumentColumnNames.DocumentName, ColumnBuilder.Create(StringDecryptor.DecryptString("撮攳數攒攑攕攉攓晟數攒攒攖攉攜收攜敒攗", 60735), StringDecryptor.DecryptString("撮攳數攒攑攕攉攓晟數攝攟攏攘攌攍攔攉攜昆數攕攜攒攕攓攔攍攉攗支晟收支支支支支數攟攚攕攍攉攚攎攗收攔攍敒", 63686), FieldKind.String), StringDecryptor.DecryptString("撮攳數攒攑攕攉攓支攡敕攊攓数攕攎攌攖攆攉攍晟收敒攒攎攎攖收支憓数攖攙攙收攙攓數攔攑攗攌攊攉", 61345)),
			ElementTemplate.CreateParameter<LabelPosition[]>(DocumentSchema.DocumentColumnNames.Attachments, ColumnBuilder.Create(StringDecryptor.DecryptString("撮攳數攒攑攕攉攓晟數攒攒攖攉攜收攜敒攗", 60641), StringDecryptor.DecryptString("撮攳數攒攑攕攉攓晟數攝攟攏攘攌攍攔攉攜昆數攕攜攒攕攓攔攍攉攗支晟收支支支支支數攟攚攕攍攉攚攎攗收攔攍敒", 61900), FieldKind.String), StringDecryptor.DecryptString("撮攳數攒攑攕攉攓支攡敕攊攓数攕攎攌攖攆攉攍晟收敒攒攎攎攖收支憓数攖攙攙收攙攓數攔攑攗攌攊攉", 61345))
		};

		public static class DocumentColumnNames
		{
			public static readonly string DocumentName = StringDecryptor.DecryptString("", 62342);
			public static readonly string Attachments = StringDecryptor.DecryptString("", 57994);
		}
	}
}
