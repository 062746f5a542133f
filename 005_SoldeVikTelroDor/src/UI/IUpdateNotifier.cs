/*
 * Notify takes ProjectMetadata and synchronously returns an UpdateNotificationResult flags value.
 */
using SoldeVik.TelroDor.Internal;

namespace SoldeVik.TelroDor.UI
{
	public interface IUpdateNotifier
	{
		UpdateNotificationResult Notify(ProjectMetadata updateInfo);
	}
}
