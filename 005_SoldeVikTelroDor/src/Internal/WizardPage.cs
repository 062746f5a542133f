/*
 * Exceptions that record the name of a parameter, plus one with no state of its own. Both
 * parameter exceptions check that the name is not null before storing it through helper setters,
 * so only their parameterless constructors leave Parameter null. ParameterException funnels its
 * constructors into the three-argument one, and it builds Message from the base message and the
 * stored name each time Message is read.
 */
namespace SoldeVik.TelroDor.Internal {
    internal sealed class NullArgumentException: ExceptionBase {
        private string _parameter;
        
        public NullArgumentException() {}
        
        public NullArgumentException(string parameter) {
            ArgumentGuard.NotNull(parameter, StringResourceDecoder.Decrypt("", 59658));
            SelfInstanceHolder429.SetParameter(this, parameter);
        }
        
        public NullArgumentException(string parameter, string message): base(message) {
            ArgumentGuard.NotNull(parameter, StringResourceDecoder.Decrypt("", 57384));
            SelfInstanceHolder429.SetParameter(this, parameter);
        }
        
        public NullArgumentException(string parameter, string message, System.Exception innerException): base(message, innerException) {
            ArgumentGuard.NotNull(parameter, StringResourceDecoder.Decrypt("", 59649));
            SelfInstanceHolder429.SetParameter(this, parameter);
        }
        
        public string Parameter {
            get => _parameter;
            internal set => _parameter = value;
        }
    }
    
    internal sealed class ParameterException: ExceptionBase {
        private string _parameter;
        
        public ParameterException(): base(SelfInstanceHolder434.GetDefaultMessage()) {}
        
        public ParameterException(string parameter): this(parameter, SelfInstanceHolder434.GetDefaultMessage()) {}
        
        public ParameterException(string parameter, string message): this(parameter, message, null) {}
        
        public ParameterException(string parameter, string message, System.Exception innerException): base(message, innerException) {
            ArgumentGuard.NotNull(parameter, StringResourceDecoder.Decrypt("", 61391));
            SelfInstanceHolder435.SetParameter(this, parameter);
        }
        
        public string Parameter {
            get => _parameter;
            internal set => _parameter = value;
        }
        
        /// <summary>
        /// Computed on each read. When the check on the stored name returns true, the base message
        /// is returned as is; otherwise the base message, a separator and the name are joined. A
        /// later change to Parameter therefore shows up in the next read.
        /// </summary>
        public override string Message {
            get {
                string message = base.Message;
                if (SingletonHolder2215.cnwv(SelfInstanceHolder436.GetParameter(this))) {
                    return message;
                }
                return SingletonHolder1305.Join2(message, SingletonHolder1805.GetSeparator(), SelfInstanceHolder436.GetParameter(this));
            }
        }
    }
}

namespace SoldeVik.TelroDor.Exceptions {
    [SoldeVik.TelroDor.Internal.NotInternalized()]
    public class UserCancelException: SoldeVik.TelroDor.Internal.ExceptionBase {
        public UserCancelException() {}
    }
}
