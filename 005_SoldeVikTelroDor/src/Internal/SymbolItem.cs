/*
 * Pairs a built symbol result with its caption and owning Style. Each value is set once in the
 * constructor and cannot change afterward.
 */
namespace SoldeVik.TelroDor.Internal;

internal sealed class SymbolItem
{
  internal SymbolItem(CimSymbolBuilder.SymbolResult symbol, string caption, Style owner)
  {
    Symbol = symbol;
    Caption = caption;
    Owner = owner;
  }

  internal CimSymbolBuilder.SymbolResult Symbol { get; private set; }

  internal string Caption { get; private set; }

  internal Style Owner { get; private set; }
}
