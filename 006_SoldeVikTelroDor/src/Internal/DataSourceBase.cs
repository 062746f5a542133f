/*
 * Base for sources that asynchronously produce a list of TreeNode roots.
 */
using System.Collections.Generic;
using System.Threading.Tasks;

namespace SoldeVik.TelroDor.Internal
{
	internal abstract class DataSourceBase
	{
		protected readonly string marker = StringDecoder.Decode("", 61673);

		public abstract Task<List<TreeNode>> GetNodesAsync();
	}
}
