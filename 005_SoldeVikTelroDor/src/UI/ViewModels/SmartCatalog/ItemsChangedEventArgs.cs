/*
 * Event data that carries the item paths passed to its params constructor.
 */
using System;

namespace SoldeVik.TelroDor.UI.ViewModels.SmartCatalog
{
    public class ItemsChangedEventArgs : EventArgs
    {
        public ItemsChangedEventArgs(params string[] paths)
        {
            Paths = paths;
        }

        public string[] Paths { get; }
    }
}
