/*
 * Wraps a TocElement as a single map scale manager change. The element's own Changes collection is
 * reported as one multi-line entry.
 */
using System;
using System.Linq;
using System.Text;

namespace SoldeVik.TelroDor.UI.ViewModels.MapScaleManager
{
	public sealed class TocElementChange : IMapScaleManagerChange
	{

		#region Private Fields

		private readonly TocElement tocElement;

		#endregion Private Fields

		#region Public Constructors

		public TocElementChange(TocElement tocElement)
		{
			// Rejecting null here lets ToString dereference TocElement without checks.
			if (tocElement == null)
				throw new ArgumentNullException("tocElement");
			this.tocElement = tocElement;
		}

		#endregion Public Constructors

		#region Public Properties

		public TocElement TocElement => tocElement;

		#endregion Public Properties

		#region Public Methods

		public override string ToString()
		{
			string separator = Environment.NewLine;
			// Each nested change goes on its own line. An empty Changes yields only the header
			// line, followed by a trailing newline.
			string changes = string.Join(separator, TocElement.Changes.Select(change => change.ToString()));

			StringBuilder ret = new StringBuilder();
			ret.Append("TocElementChange(");
			ret.Append(TocElement.DisplayName);
			ret.Append(", ");
			ret.Append(Environment.NewLine);
			ret.Append(changes);
			return ret.ToString();
		}

		#endregion Public Methods
	}
}
