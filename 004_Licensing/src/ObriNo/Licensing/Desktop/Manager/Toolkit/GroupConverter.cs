namespace ObriNo.Licensing.Desktop.Manager.Toolkit
{
    using System.Collections.Generic;
    using System.Windows;
    using System.Windows.Data;

    public sealed partial class GroupConverter : List<IValueConverter>, IValueConverter
    {
    }
}
