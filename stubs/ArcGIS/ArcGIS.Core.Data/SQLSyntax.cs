// Stand-in for the GIS host's SDK: the SQL syntax of a geodatabase: a qualified table name split into database, owner and table; the
// characters a name may not hold (every printable ASCII character but letters, digits and the underscore).
using System;
using System.Linq;

namespace ArcGIS.Core.Data {
	public class SQLSyntax {
		internal SQLSyntax() {
		}

		public Tuple<string, string, string> ParseTableName(string fullyQualifiedTableName) {
			var parts = fullyQualifiedTableName.Split('.');
			string Part(int fromEnd) => parts.Length >= fromEnd ? parts[parts.Length - fromEnd] : string.Empty;
			return Tuple.Create(parts.Length >= 3 ? string.Join(".", parts, 0, parts.Length - 2) : string.Empty, Part(2), Part(1));
		}

		public string GetInvalidCharacters() =>
			new string(Enumerable.Range(' ', '~' - ' ' + 1).Select(code => (char)code).Where(c => !char.IsLetterOrDigit(c) && c != '_').ToArray());
	}
}
