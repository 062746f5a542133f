/*
 * Named group of tree nodes whose children are rendered through a given renderer and joined with
 * the QuoteProvider separator.
 */
using System.Collections.Generic;
using System.Linq;

namespace SoldeVik.TelroDor.Internal
{
	internal sealed class ItemSet
	{
		public string Title{ get; set; }

		public IEnumerable<TreeNode> Children{ get; set; }

		public string JoinNames(IRenderer renderer)
		{
			return string.Join(QuoteProvider.Get(), Children.Select((TreeNode node) => node.Render(renderer)));
		}
	}
}
