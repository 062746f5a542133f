/*
 * Recursive key-value tree node that delegates its own text form to whatever IRenderer is passed
 * in.
 */
using System.Collections.Generic;

namespace SoldeVik.TelroDor.Internal
{
	internal sealed class TreeNode
	{
		public string Key{ get; set; }

		public string Value{ get; set; }

		public IEnumerable<TreeNode> Children{ get; set; }

		public string Render(IRenderer renderer)
		{
			return renderer.Render(this);
		}
	}
}
