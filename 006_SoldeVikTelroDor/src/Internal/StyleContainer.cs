/*
 * Carries a single RenderOptions reference, which stays null until RenderSettings is assigned.
 */
namespace SoldeVik.TelroDor.Internal
{
	internal sealed class StyleContainer
	{
		private RenderOptions renderSettings;
		public RenderOptions RenderSettings
		{
			get
			{
				return this.renderSettings;
			}
			set
			{
				this.renderSettings = value;
			}
		}
		public StyleContainer()
		{
		}
	}
}
