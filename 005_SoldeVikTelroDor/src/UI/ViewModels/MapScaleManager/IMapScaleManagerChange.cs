namespace SoldeVik.TelroDor.UI.ViewModels.MapScaleManager
{
	/// <summary>
	/// A change made in the map scale manager and not yet saved to the map (a scale bound, or a layer's changed children).
	/// </summary>
	public interface IMapScaleManagerChange
	{
	}

	/// <summary>
	/// A change to <typeparamref name="T"/>, named in the window's menu of unsaved changes.
	/// </summary>
	public interface IMapScaleManagerChange<out T> : IMapScaleManagerChange
	{
		string TitleInMenu { get; }
	}
}
