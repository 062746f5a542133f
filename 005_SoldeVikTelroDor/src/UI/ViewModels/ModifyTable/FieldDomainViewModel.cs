/*
 * Holds a field's domain property as a DomainDescriptor under FieldPropertyType.Domain; the
 * constructor passes only the field and type to the base and assigns no delegates.
 */
using ArcGIS.Core.Data;
using ArcGIS.Desktop.Core;
using SoldeVik.TelroDor.Objects.Data;
using SoldeVik.TelroDor.Tools.DataConverters;
using SoldeVik.TelroDor.Tools.ModifyTable;
using SoldeVik.TelroDor.UI.Common;

namespace SoldeVik.TelroDor.UI.ViewModels.ModifyTable
{
    public sealed class FieldDomainViewModel : FieldPropertyViewModel<SoldeVik.TelroDor.Internal.DomainDescriptor>
    {
        public FieldDomainViewModel(FieldDescriptorEx field)
            : base(field, FieldPropertyType.Domain)
        {

        }

        public string DomainName { get; private set; }
    }
}
