namespace SoldeVik.TelroDor.UI.Common
{
    /// <summary>
    /// Provides event data for events describing changes to the chosen color scheme
    /// </summary>
    public sealed class ColorSchemeChangedEventArgs
    {
        /// <summary>
        /// Constructs a new instance of <see cref="ColorSchemeChangedEventArgs"/>
        /// </summary>
        /// <param name="oldAccent">The previously chosen accent</param>
        /// <param name="newAccent">The newly chosen accent</param>
        public ColorSchemeChangedEventArgs(AccentType oldAccent, AccentType newAccent)
        {
            OldColorScheme = oldAccent;
            NewColorScheme = newAccent;
        }
        /// <summary>
        /// The previously selected accent, if any
        /// </summary>
        public AccentType OldColorScheme { get; }
        /// <summary>
        /// The newly selected accent
        /// </summary>
        public AccentType NewColorScheme { get; }
    }
}
