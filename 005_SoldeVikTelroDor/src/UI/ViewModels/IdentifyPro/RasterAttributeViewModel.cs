/*
 * Represents a raster attribute whose stored value cannot be changed through Value; only the two
 * lazily created commands change it, by writing base.Value directly.
 */
using System;
using System.Windows.Input;
using ArcGIS.Desktop.Framework;

namespace SoldeVik.TelroDor.UI.ViewModels.IdentifyPro;
public class RasterAttributeViewModel : AttributeViewModel
{
    public RasterAttributeViewModel(TelroDor.Internal.IFieldInfo attribute, AttributesViewModel parent)
        : base(attribute, parent) { }

    public override object? Value {
        get => base.Value;
        // Assignments are ignored, so a binding cannot overwrite the stored value.
        set { }
    }

    #region Commands


    private ICommand? _loadCommand;
    public ICommand LoadCommand =>
        _loadCommand ??= new TelroDor.Internal.RelayCommand2(_ =>
        {
            // Any exception is logged instead of reaching the command caller.
            try
            {
                var format = TelroDor.Internal.SharedHolder474.ddjd(TelroDor.Internal.Slot051.GetOwnerWindow());
                // A null result leaves the current value unchanged.
                if(format is not null)
                    base.Value = format;
            }
            catch(Exception ex)
            {
                TelroDor.Internal.SingletonHolder0384.LogError(ex, TelroDor.Internal.StringResourceDecoder.Decrypt("", 58258));
            }
        });

    private ICommand? _clearCommand;
    public ICommand ClearCommand =>
        _clearCommand ??= new TelroDor.Internal.RelayCommand2(_ =>
        {
            base.Value = null;
        });
    #endregion
}
