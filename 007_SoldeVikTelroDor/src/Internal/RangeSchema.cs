/*
 * Defines a GpxV3ExtensionsBase schema with two double parameters, MinValue and MaxValue in that
 * order, each mapped to a FieldKind.Double column. The Identifier and every column argument are
 * produced by StringDecryptor.DecryptString from a string and an integer key.
 */
using SoldeVik.TelroDor.Internal;

namespace SoldeVik.TelroDor.Internal
{
	internal sealed class RangeSchema : GpxV3ExtensionsBase
	{
		public override string Identifier
		{
			get
			{
				return StringDecryptor.DecryptString("撮攳數攒攑攕攉攓攟數攝攏支收敁數攁攙攕收攟攚敕攓攜攑数支支支收敁數攁攙攕收攟攚敕攓攜攑攪攎敒數支数", 61141);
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
		/// The array order is the order in which Bindings exposes the two parameters. Each entry
		/// sets its generic type and its FieldKind separately.
		/// </summary>
		private readonly ParameterBinding[] bindings = new ParameterBinding[]
		{
			ElementTemplate.CreateParameter<double>(RangeSchema.RangeColumnNames.MinValue, ColumnBuilder.Create(StringDecryptor.DecryptString("撮攳數攒攑攕攉攓晟數攒攒攖攉攜收攜敒攗", 58292), StringDecryptor.DecryptString("撮攳數攒攑攕攉攓晟數攝攟攏攘攌攍攔攉攜昆數攕攜攒攕攓攔攍攉攗支晟收支支支支支數攟攚攕攍攉攚攎攗收攔攍敒", 58644), FieldKind.Double), StringDecryptor.DecryptString("撮攳數攒攑攕攉攓支攡敕攊攓数攕攎攌攖攆攉攍晟收敒攒攎攎攖收支憓数攖攙攙收攙攓數攔攑攗攌攊攉", 62212)),
			ElementTemplate.CreateParameter<double>(RangeSchema.RangeColumnNames.MaxValue, ColumnBuilder.Create(StringDecryptor.DecryptString("撮攳數攒攑攕攉攓晟數攒攒攖攉攜收攜敒攗", 62003), StringDecryptor.DecryptString("撮攳數攒攑攕攉攓晟數攝攟攏攘攌攍攔攉攜昆數攕攜攒攕攓攔攍攉攗支晟收支支支支支數攟攚攕攍攉攚攎攗收攔攍敒", 62965), FieldKind.Double), StringDecryptor.DecryptString("撮攳數攒攑攕攉攓支攡敕攊攓数攕攎攌攖攆攉攍晟收敒攒攎攎攖收支憓数攖攙攙收攙攓數攔攑攗攌攊攉", 62212))
		};

		public static class RangeColumnNames
		{
			public static readonly string MinValue = StringDecryptor.DecryptString("", 61766);
			public static readonly string MaxValue = StringDecryptor.DecryptString("", 59123);
		}
	}
}
