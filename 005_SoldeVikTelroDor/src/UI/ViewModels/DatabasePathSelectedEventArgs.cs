/*
 * Carries the database path chosen by the user to the handlers of an event.
 */
using System;

namespace SoldeVik.TelroDor.UI.ViewModels
{
    public class DatabasePathSelectedEventArgs : EventArgs
    {
        private readonly string _path;

        public DatabasePathSelectedEventArgs(string path)
        {
            _path = path;
        }

        public string DatabasePath => _path;
    }
}
