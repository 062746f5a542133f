using System;
using System.Windows.Input;
using ArcGIS.Desktop.Framework;

namespace SoldeVik.TelroDor.UI.ViewModels.IdentifyPro;
public class RasterAttributeViewModel : AttributeViewModel
{
    public RasterAttributeViewModel(TelroDor.Internal.IFieldInfo attribute, AttributesViewModel parent)
        : base(attribute, parent) { }

    public override object? Value {
        get => TelroDor.Internal.SharedHolder460.ddib(this);
        set { }
    }

    #region Commands


    private ICommand? _loadCommand;
    public ICommand LoadCommand =>
        _loadCommand ??= new RelayCommand(() =>
        {
            try
            {
                var format = TelroDor.Internal.SharedHolder474.ddjd(TelroDor.Internal.Slot051.coly());
                if(format is not null)
                    TelroDor.Internal.SharedHolder461.ddid(this, format);
            }
            catch(Exception ex)
            {
                TelroDor.Internal.SingletonHolder0384.cnit(ex, TelroDor.Internal.StringResourceDecoder.Decrypt("", 58258));
            }
        });

    private ICommand? _clearCommand;
    public ICommand ClearCommand =>
        _clearCommand ??= new RelayCommand(() =>
        {
            TelroDor.Internal.SharedHolder461.ddid(this, null);
        });
    #endregion
}
