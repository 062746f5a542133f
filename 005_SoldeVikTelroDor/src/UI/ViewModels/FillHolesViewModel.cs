/*
 * Assembles four parameter pages for the fill-holes tool in a fixed order: input source, output, a
 * numeric value paired with a spatial reference, and an ID field. The pages are stored by index
 * and passed to SetPages once all four slots are set.
 */
using SoldeVik.TelroDor.Core;
using SoldeVik.TelroDor.Internal;
using SoldeVik.TelroDor.Tools.FillHoles;
using SoldeVik.TelroDor.Tools.Statistics;

namespace SoldeVik.TelroDor.UI.ViewModels
{
	public sealed class FillHolesViewModel : ToolViewModel<FillHolesTool>
	{
		public FillHolesViewModel(FillHolesTool tool, IMapHolder mapSource) : base(tool, mapSource)
		{
			int num = 4;
			ParameterPageViewModel[] array = new ParameterPageViewModel[num];
			ParameterPageViewModel[] array2 = array;
			DataSourceSelectorViewModelEx inputSelector = InstanceHolder0979.CreateDataSourceSelector(ProviderExtensions.GetValue<IDataSourceCollection2>(InstanceHolder0969.GetParameters(tool), StringResourceDecoder.Decrypt("", 62110)), mapSource, null);
			InstanceHolder0989.SetChangedBy(inputSelector, StatisticsPropertyType.InputDataPathChangedBy);
			array2[0] = inputSelector;
			// The default output name comes from the tool through GetOutputName rather than from a
			// resource key, so it can vary with the tool.
			array[1] = InstanceHolder1029.CreateOutputSelector(ProviderExtensions.GetValue<IDatasetSource>(InstanceHolder0969.GetParameters(tool), StringResourceDecoder.Decrypt("", 58785)), SingletonHolder1505.GetOutputName(tool));
			array[2] = InstanceHolder2109.CreateNumericSelector(mapSource, ProviderExtensions.GetValue<NumericParameter>(InstanceHolder0969.GetParameters(tool), StringResourceDecoder.Decrypt("", 61701)), ProviderExtensions.GetValue<SpatialReferenceParameter>(InstanceHolder0969.GetParameters(tool), StringResourceDecoder.Decrypt("", 58924)));
			// num is reused as the slot index, so the ID field page lands in the last slot, 3.
			num = 3;
			FieldParameter val = ProviderExtensions.GetValue<FieldParameter>(InstanceHolder0969.GetParameters(tool), StringResourceDecoder.Decrypt("", 63278));
			Core.Customization_old.IdField val2 = InstanceHolder2119.GetIdField(tool);
			string val3;
			// When the tool has no ID field, null is passed as the name instead of calling
			// GetFieldName, so CreateIdField receives null in that case.
			if (val2 == null)
			{
				val3 = null;
			}
			else
			{
				val3 = InstanceHolder1089.GetFieldName(val2);
			}
			array[num] = InstanceHolder1099.CreateIdField(val, val3);
			InstanceHolder1019.SetPages(this, array);
		}
	}
}
