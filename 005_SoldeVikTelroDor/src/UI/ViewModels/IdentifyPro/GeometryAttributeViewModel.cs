/*
 * Wraps an IInfoItem for display by passing its name, visibility, value and display text through
 * from the model; ToString yields "Name:Value", which the copy commands put on the clipboard.
 */
using SoldeVik.TelroDor.Internal;

namespace SoldeVik.TelroDor.UI.ViewModels.IdentifyPro
{
    public class GeometryAttributeViewModel : BaseValidationViewModel<IInfoItem>
    {
        public GeometryAttributeViewModel(IInfoItem attribute)
        {
            this.Model = attribute;
        }
        
        public string Name => this.Model.Name;
        public bool IsVisible => this.Model.IsVisible;
        
        public virtual object Value => this.Model.Value;
        public string ValueAsText => this.Model.GetDisplayText();
        public override string ToString() => this.Name + ":" + $"{this.Value}";
    }
}
