/*
 * Provides an exception whose default message comes from StringTelroDor.t11, plus two factories
 * that wrap an optional cause under the preset messages t12 or t13.
 */
namespace SoldeVik.TelroDor.Internal
{
  using System;
  using SoldeVik.TelroDor.Internal;

  internal sealed class DefaultException : BaseException
  {
    public DefaultException() : base(StringTelroDor.t11) { }
    public DefaultException(string message) : base(message) { }
    public DefaultException(string message, Exception innerException) : base(message, innerException) { }

    /// <summary>
    /// When called without an argument, the inner exception is null, so the result carries only the
    /// preset message.
    /// </summary>
    public static DefaultException CreateDefault(Exception ex = null)
    {
      return new DefaultException(StringTelroDor.t12, ex);
    }

    public static DefaultException CreateAlternate(Exception ex = null)
    {
      return new DefaultException(StringTelroDor.t13, ex);
    }
  }
}
