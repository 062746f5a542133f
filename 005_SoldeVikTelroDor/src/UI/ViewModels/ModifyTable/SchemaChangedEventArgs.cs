/*
 * Carries no data; raising the event is itself the signal that the schema changed.
 */
using System;

namespace SoldeVik.TelroDor.UI.ViewModels.ModifyTable
{
    public class SchemaChangedEventArgs : EventArgs { }
}
