using SoldeVik.TelroDor.Internal;

namespace SoldeVik.TelroDor
{
	////// Interface to be implemented to allow messages output
	/// 
	[NotInternalized]
	public interface IToolMessages
    {
        void AddMessage(string message);

        void AddWarning(string message);

        void AddError(string message);
    }
}
