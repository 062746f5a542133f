/*
 * Describes a named, possibly hidden value that can be formatted synchronously or asynchronously.
 */
using System.Threading.Tasks;

namespace SoldeVik.TelroDor.Tools.IdentifyPro
{
    public interface IAttribute
    {
        string Name { get; }
        object Value { get; }
        bool IsVisible { get; }
        string GetFormattedValue();
        Task<string> GetFormattedValueAsync();
    }
}
