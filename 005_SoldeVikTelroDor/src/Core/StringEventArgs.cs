/*
 * Event data that hands one settable path string to event handlers.
 */
namespace SoldeVik.TelroDor.Core;

public class StringEventArgs : System.EventArgs
{
  public string Path { get; set; }
}
