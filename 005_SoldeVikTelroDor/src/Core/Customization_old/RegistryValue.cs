/*
 * Pairs a Windows registry value kind with an untyped value.
 */
using System.Xml.Serialization;

#nullable disable
namespace SoldeVik.TelroDor.Core.Customization_old;

public class RegistryValue
{
  public Microsoft.Win32.RegistryValueKind Kind { get; set; }

  public object Value { get; set; }
}
