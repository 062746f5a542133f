/*
 * Builds seven pages for the identity tool as two input/overlay pairs, each a data-source selector
 * followed by its field selector, then the output, a field pair and a distance selector. Each
 * selector in the two pairs gets its own statistics property through SetChangedBy, so input and
 * overlay changes are recorded separately. SetPages is called once all seven slots are set.
 */
using SoldeVik.TelroDor.Internal;
using SoldeVik.TelroDor.Tools.Identity;
using SoldeVik.TelroDor.Tools.Statistics;

namespace SoldeVik.TelroDor.UI.ViewModels
{
	public sealed class IdentityViewModel : ToolViewModel<IdentityTool>
	{
		public IdentityViewModel(IdentityTool tool, IMapHolder mapSource) : base(tool, mapSource)
		{
			int num = 7;
			ParameterPageViewModel[] array = new ParameterPageViewModel[num];
			ParameterPageViewModel[] array2 = array;
			DataSourceSelectorViewModelEx inputSelector = InstanceHolder0979.CreateDataSourceSelector(ProviderExtensions.GetValue<IDataSourceCollection2>(InstanceHolder0969.GetParameters(tool), StringResourceDecoder.Decrypt("", 61815)), mapSource, null);
			InstanceHolder0989.SetChangedBy(inputSelector, StatisticsPropertyType.InputDataPathChangedBy);
			array2[0] = inputSelector;
			FieldsSelectorViewModel inputFields = InstanceHolder1609.CreateFieldsSelector(ProviderExtensions.GetValue<ISelectedFieldsParameter>(InstanceHolder0969.GetParameters(tool), StringResourceDecoder.Decrypt("", 58633)), false);
			// The input and overlay field selectors get the same two Apply calls but with
			// different created objects (InstanceHolder2318 and InstanceHolder2338 here,
			// InstanceHolder2358 and InstanceHolder2368 for the overlay), so keep the two pairs
			// aligned when editing.
			InstanceHolder2328.Apply(inputFields, InstanceHolder2318.Create());
			InstanceHolder2348.Apply(inputFields, InstanceHolder2338.Create());
			InstanceHolder1479.SetChangedBy(inputFields, StatisticsPropertyType.InputFieldsChangedBy);
			array[1] = inputFields;
			num = 2;
			// The overlay selector is built the same way as the input selector but reads a
			// different parameter key and is tagged with OverlayDataPathChangedBy.
			DataSourceSelectorViewModelEx overlaySelector = InstanceHolder0979.CreateDataSourceSelector(ProviderExtensions.GetValue<IDataSourceCollection2>(InstanceHolder0969.GetParameters(tool), StringResourceDecoder.Decrypt("", 58407)), mapSource, null);
			InstanceHolder0989.SetChangedBy(overlaySelector, StatisticsPropertyType.OverlayDataPathChangedBy);
			array[num] = overlaySelector;
			num = 3;
			FieldsSelectorViewModel overlayFields = InstanceHolder1609.CreateFieldsSelector(ProviderExtensions.GetValue<ISelectedFieldsParameter>(InstanceHolder0969.GetParameters(tool), StringResourceDecoder.Decrypt("", 61536)), false);
			InstanceHolder2328.Apply(overlayFields, InstanceHolder2358.Create());
			InstanceHolder2348.Apply(overlayFields, InstanceHolder2368.Create());
			InstanceHolder1479.SetChangedBy(overlayFields, StatisticsPropertyType.OverlayFieldsChangedBy);
			array[num] = overlayFields;
			// The default output name comes from the tool through GetOutputName rather than from a
			// resource key.
			array[4] = InstanceHolder1029.CreateOutputSelector(ProviderExtensions.GetValue<IDatasetSource>(InstanceHolder0969.GetParameters(tool), StringResourceDecoder.Decrypt("", 57700)), SingletonHolder1505.GetOutputName(tool));
			// The field pair page takes two field parameters, each read under its own key.
			array[5] = InstanceHolder2378.CreateFieldPair(ProviderExtensions.GetValue<FieldParameter>(InstanceHolder0969.GetParameters(tool), StringResourceDecoder.Decrypt("", 57595)), ProviderExtensions.GetValue<FieldParameter>(InstanceHolder0969.GetParameters(tool), StringResourceDecoder.Decrypt("", 60831)));
			num = 6;
			DistanceSelectorViewModel distanceSelector = InstanceHolder1049.CreateDistanceSelector(ProviderExtensions.GetValue<IRangeParameter>(InstanceHolder0969.GetParameters(tool), StringResourceDecoder.Decrypt("", 62107)));
			// The distance selector's state is set to false before it takes the last slot, 6.
			InstanceHolder1059.SetState(distanceSelector, false);
			array[num] = distanceSelector;
			InstanceHolder1019.SetPages(this, array);
		}
	}
}
