/*
 * Holds an immutable record of one scale-range edit: which bound changed, and its old and new
 * scale values. These are exposed as read-only properties for the map scale manager's change list.
 */
using System.Text;

namespace SoldeVik.TelroDor.UI.ViewModels.MapScaleManager
{
	public sealed class ScaleChange : IMapScaleManagerChange
	{
		#region Private Fields

		private readonly double oldScale;
		private readonly double newScale;
		private readonly ScaleRangeBound bound;

		#endregion Private Fields

		#region Public Constructors

		public ScaleChange(double oldScale, double newScale, ScaleRangeBound bound)
		{
			this.oldScale = oldScale;
			this.newScale = newScale;
			this.bound = bound;
		}

		#endregion Public Constructors

		#region Public Properties

		public double OldScale => oldScale;

		public double NewScale => newScale;

		public ScaleRangeBound Bound => bound;

		#endregion Public Properties

		#region Public Methods

		/// <summary>
		/// Writes bound, old scale and new scale separated by commas; the doubles are formatted
		/// with the current culture.
		/// </summary>
		public override string ToString()
		{
			StringBuilder ret = new StringBuilder();
			ret.Append(Bound);
			ret.Append(", ");
			ret.Append(OldScale);
			ret.Append(", ");
			ret.Append(NewScale);
			ret.Append(")");
			return ret.ToString();
		}

		#endregion Public Methods
	}
}
