/*
 * Describes an item by name, validity, selectability, editability, geometry type and attachment
 * support, plus dataset details fetched asynchronously as a read-only string map.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using SoldeVik.TelroDor.Objects.Geometry;

namespace SoldeVik.TelroDor.Tools.IdentifyPro
{
    public interface ITocItem
    {
        string Name { get; }
        bool IsValid { get; }
        bool IsSelectable { get; }
        bool IsEditable { get; }
        GeometryType GeometryType { get; }
        bool SupportsAttachments { get; }

        Task<IReadOnlyDictionary<string, string>> GetDatasetInfo();

        object Tag { get; }
    }
}
