/*
 * Turns an ItemSet into a target, a title and rendered content, then hands them to one of two
 * actions, chosen by whether the process runs as administrator.
 */
using System.Security.Principal;

namespace SoldeVik.TelroDor.Internal
{
	internal sealed class ElevationGuard
	{
		public void ProcessRequest(ItemSet itemSet)
		{
			if (itemSet == null)
			{
				return;
			}
			string target = StringDecoder.Decode("", 59395);
			string title = itemSet.Title;
			string content = itemSet.JoinNames(SharedInstanceHolder323.Invoke());
			if (IsAdministrator())
			{
				SharedInstanceHolder327.Invoke(target, title, content);
				return;
			}
			// When not elevated, the second action runs only if the first returns false.
			if (!SharedInstanceHolder326.Invoke(target, title, content))
			{
				SharedInstanceHolder327.Invoke(target, title, content);
			}
		}

		private static bool IsAdministrator()
		{
			return new WindowsPrincipal(WindowsIdentity.GetCurrent()).IsInRole(WindowsBuiltInRole.Administrator);
		}
	}
}
