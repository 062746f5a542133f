/*
 * Defines a GpxV3ExtensionsBase schema with two parameters, both mapped to FieldKind.String
 * columns: a bool named by ToggleColumnNames.IsEnabled and a string named by
 * ToggleColumnNames.ToggleName. Bindings returns one array built per instance, and
 * StringDecryptor.DecryptString produces Identifier again on every read.
 */
using SoldeVik.TelroDor.Internal;

namespace SoldeVik.TelroDor.Internal
{
	internal sealed class ToggleSchema : GpxV3ExtensionsBase
	{
		public override string Identifier
		{
			get
			{
				return StringDecryptor.DecryptString("双攱晟收敁數攁攙攕支攡敕攊攓数攕攎攌攖攆攉攍晟收敒攒攎攎攖收支憓数攖攙攙收攙攓數攔攑攗攌攊攉", 62777);
			}
		}

		public override ParameterBinding[] Bindings
		{
			get
			{
				return this.bindings;
			}
		}

		private readonly ParameterBinding[] bindings = new ParameterBinding[]
		{
			ElementTemplate.CreateParameter<bool>(ToggleSchema.ToggleColumnNames.IsEnabled, ColumnBuilder.Create(StringDecryptor.DecryptString("双攱晟收支攚數攗攓攂攉攆攎攂攕攍攗", 61962), StringDecryptor.DecryptString("双攱晟收支攚數攗攓攂攉攆攎攂攕攍攗支攚攕收攋攉數攝攟攏攘攌攍攔攉攜", 57673), FieldKind.String), StringDecryptor.DecryptString("双攱晟收支攋攉攍敍撮攫敕攅攕攖攈攑攚攕攖憓数攖攙攙收攙攓數攔攑攗攌攊攉", 62822)),
			ElementTemplate.CreateParameter<string>(ToggleSchema.ToggleColumnNames.ToggleName, ColumnBuilder.Create(StringDecryptor.DecryptString("双攱晟收支攚數攗攓攂攉攆攎攂攕攍攗支攚攕收攋攉敒攖攆攕攔敒数攅攕攖攈攑攚攕攖支攚敕攛攏数攕攖攌攓攅攖攕晟收攈攚敍數攆敔", 57743), StringDecryptor.DecryptString("双攱晟收支攚數攗攓攂攉攆攎攂攕攍攗支攚攕收攋攉敒攖攆攕攔敒数攅攕攖攈攑攚攕攖支攚敕攛攏数攕攎攌攖攆攉攍晟收敒攒攎攎攖收支憓数攖攙攙收攙攓數攔攑攗攌攊攉", 60805), FieldKind.String), StringDecryptor.DecryptString("双攱晟收支攋攉攍敍撮攫敕攅攕攖攈攑攚攕攖憓数攖攙攙收攙攓數攔攑攗攌攊攉", 62822))
		};

		/// <summary>
		/// With no static constructor, these initializers may run at any point before the first
		/// field is read. That read happens at the latest when a ToggleSchema instance builds its
		/// bindings.
		/// </summary>
		public static class ToggleColumnNames
		{
			public static readonly string IsEnabled = StringDecryptor.DecryptString("双攱晟收支攚數攗攓攂攉攆攎攂攕攍攗支攋攉攍敍撮攫敕攅攕攖攈攑攚攕攖支攚敕攛攏", 59447);
			public static readonly string ToggleName = StringDecryptor.DecryptString("双攱晟收支攚數攗攓攂攉攆攎攂攕攍攗支攚攕收攋攉敒攖攆攕攔敒数攅攕攖攈攑攚攕攖支攚敕攛攏支攖攙攙收攙攓數攔攑攗攌攊攉支攍敔攏攌攋", 63496);
		}
	}
}
