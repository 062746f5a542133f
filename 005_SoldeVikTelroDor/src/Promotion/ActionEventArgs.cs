using System;

namespace Promotion
{
    /// <summary>
    /// Provides data for the Action event. 
    /// </summary>
    public class ActionEventArgs : EventArgs
    {

        internal ActionEventArgs(string name)
        {
            Name = name;
        }

        private string _name;
        /// <summary>
        /// Returns the name of the action.
        /// </summary>
        public string Name { get => _name; private set => _name = value; }
    }
}
