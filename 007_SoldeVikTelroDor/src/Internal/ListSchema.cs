/*
 * Declares one string parameter for a GpxV3ExtensionsBase schema, named by
 * ListColumnNames.ListItemName and mapped to a FieldKind.String column built by
 * ColumnBuilder.Create.
 */
using SoldeVik.TelroDor.Internal;

namespace SoldeVik.TelroDor.Internal
{
	internal sealed class ListSchema : GpxV3ExtensionsBase
	{
		public override string Identifier
		{
			get
			{
				return StringDecryptor.DecryptString("撮攳數攒攑攕攉攓攟數攝攏支收敁數攁攙攕收攟攚敕攓攜攑数支支支收敁數攁攙攕收攟攚敕攓攜攑攪攎敒數支数", 60986);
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
		/// Built once per ListSchema instance at construction, and reading ListColumnNames here
		/// runs that class's static field initializers first.
		/// </summary>
		private readonly ParameterBinding[] bindings = new ParameterBinding[]
		{
			ElementTemplate.CreateParameter<string>(ListSchema.ListColumnNames.ListItemName, ColumnBuilder.Create(StringDecryptor.DecryptString("撮攳數攒攑攕攉攓晟數攒攒攖攉攜收攜敒攗", 60439), StringDecryptor.DecryptString("撮攳數攒攑攕攉攓晟數攝攟攏攘攌攍攔攉攜昆數攕攜攒攕攓攔攍攉攗支晟收支支支支支數攟攚攕攍攉攚攎攗收攔攍敒", 60834), FieldKind.String), StringDecryptor.DecryptString("撮攳數攒攑攕攉攓支攡敕攊攓数攕攎攌攖攆攉攍晟收敒攒攎攎攖收支憓数攖攙攙收攙攓數攔攑攗攌攊攉", 61540))
		};

		public static class ListColumnNames
		{
			public static readonly string ListItemName = StringDecryptor.DecryptString("", 63177);
		}
	}
}
