using System.Collections.Generic;

namespace SoldeVik.TelroDor.UI.View
{
	public interface IAutoCompleteSuggestionProvider
	{
		/// <summary>
		/// Retrieves the collection of suggestions based on the user input.
		/// </summary>
		/// <param name="input">The text inputted by the user.</param>
		/// <param name="maxCount">The maximum number of suggestions.</param>
		/// <returns>The collection of suggestion items.</returns>
		IEnumerable<string> GetSuggestions(string input, int maxCount);
	}
}
