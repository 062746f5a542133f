// Stand-in for the GIS host's SDK: what the host's own editing module offers the add-ins (its pages' state, unsaved edits, saving or
// dropping them). The host's editing module is not rebuilt: no module of the stand-in implements it, so FindModule hands back none.
using System.Threading.Tasks;

namespace ArcGIS.Desktop.Internal.Editing {
	public interface IInternalEditingModule {
		bool IsCreateFeaturesPageActive { get; }

		bool IsEditPageActive { get; }

		bool HasEdits { get; }

		Task ConfirmSaveEditsAsync(object owner);

		Task CancelEditsAsync(object owner);

		Task SetCreateFeaturesPageActiveAsync(bool isActive);
	}
}
