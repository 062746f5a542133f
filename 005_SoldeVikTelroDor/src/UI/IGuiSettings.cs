/*
 * Saves and loads settings through a dictionary of string-keyed values supplied by the caller.
 */
using System.Collections.Generic;

namespace SoldeVik.TelroDor.UI
{
    public interface IGuiSettings
    {
        void SaveSettings(IDictionary<string, object> settings);
        void LoadSettings(IDictionary<string, object> settings);
    }
}
