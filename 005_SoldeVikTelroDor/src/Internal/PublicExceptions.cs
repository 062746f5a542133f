/*
 * Defines a small exception hierarchy. BaseException derives directly from Exception, and the two
 * sealed internal types inherit from it, so one catch of BaseException handles both.
 * ContextualException can also carry three string tags that describe the failing input.
 */
namespace SoldeVik.TelroDor.Internal
{
  using System;
  using SoldeVik.TelroDor.Internal;

  internal sealed class ContextualException : BaseException
  {
    public ContextualException() : base(StringTelroDor.t6) { }
    public ContextualException(string message) : base(message) { }
    /// <summary>
    /// Only this constructor and the one that takes an inner exception set the tags. The other
    /// constructors leave all three null, so code that reads the tags must handle null.
    /// </summary>
    public ContextualException(string message, string firstTag, string secondTag, string thirdTag) : base(message)
    {
      this.FirstTag = firstTag;
      this.SecondTag = secondTag;
      this.ThirdTag = thirdTag;
    }
    public ContextualException(string message, Exception innerException) : base(message, innerException) { }
    public ContextualException(string message, string firstTag, string secondTag, string thirdTag, Exception innerException) : base(message, innerException)
    {
      this.FirstTag = firstTag;
      this.SecondTag = secondTag;
      this.ThirdTag = thirdTag;
    }
    /// <summary>
    /// The setters are private, so the tags cannot change after construction.
    /// </summary>
    public string FirstTag { get; private set; }
    public string SecondTag { get; private set; }
    public string ThirdTag { get; private set; }
  }

  internal sealed class SimpleException : BaseException
  {
    public SimpleException() { }
    public SimpleException(string message) : base(message) { }
    public SimpleException(string message, Exception innerException) : base(message, innerException) { }
  }

  public class BaseException : Exception
  {
    public BaseException() { }
    public BaseException(string message) : base(message) { }
    public BaseException(string message, Exception innerException) : base(message, innerException) { }
  }
}
