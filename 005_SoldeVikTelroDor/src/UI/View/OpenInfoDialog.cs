/*
 * Delegate that takes a two-level string dictionary, where each outer key maps to an inner
 * key-value map.
 */
using System.Collections.Generic;

namespace SoldeVik.TelroDor.UI.View
{
	public delegate void OpenInfoDialog(IDictionary<string, IDictionary<string, string>> dict);
}
