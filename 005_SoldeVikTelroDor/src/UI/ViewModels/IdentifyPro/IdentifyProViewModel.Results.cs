using System.Linq;
using SoldeVik.TelroDor.Internal;
using SoldeVik.TelroDor.Tools.IdentifyPro;

namespace SoldeVik.TelroDor.UI.ViewModels.IdentifyPro
{
    // The identify results handler that the constructor subscribes: the identified records, grouped under their layer or table
    public sealed partial class IdentifyProViewModel
    {
        private void OnIdentifyCompleted(object sender, ItemsChangedEventArgs2 e)
        {
            if (e.IsNew)
            {
                ClearObjects(false);
            }

            IdentifyObjectViewModel firstAdded = null;
            foreach (var group in (e.Items ?? []).GroupBy(x => x.Source))
            {
                var parent = TocItemsCollection.FirstOrDefault(x => Equals(x.Model, group.Key));
                if (parent == null)
                {
                    parent = new TocItemViewModel(group.Key, null) { SortByName = SortByName };
                    TocItemsCollection.Add(parent);
                }

                ProcessObjects(group, parent, ref firstAdded);
            }

            if (firstAdded != null)
            {
                SelectedItem = firstAdded;
            }
        }

        // Empties the results (and the tool's list of identified records with clearModel)
        private void ClearObjects(bool clearModel)
        {
            SelectedItem = null;
            TocItemsCollection.Clear();
            if (clearModel)
            {
                Model.Clear();
            }
        }
    }
}
