/*
 * A parameter list that can be indexed by position, through IList, or by parameter name.
 */
using System.Collections;
using System.Collections.Generic;

namespace SoldeVik.TelroDor.Internal
{
    /// <summary>
    /// A list of parameters.
    /// </summary>
    public interface IParameterCollection : IList<IParameter>, ICollection<IParameter>, IEnumerable<IParameter>, IEnumerable
    {
        IParameter this[string paramName] { get; }
    }
}
