namespace SoldeVik.TelroDor.UI.ViewModels.MapScaleManager
{
    /// <summary>
    /// Map scale service interface. Identifies a scale and provides a conversion methods.
    /// </summary>
    public interface IScale
    {
        double ConvertToScaleBase(double value);

        double ConvertFromScaleBase(double value);

        double GetRelativePosition(double value, double minimum, double maximum);

        double GetValueByRelativePosition(double position, double minimum, double maximum);

    }

    /// <summary>
    /// Map scale service interface. Provides a set of scale properties.
    /// </summary>
    public interface IScaleRange
    {
        event System.EventHandler ScaleChanged;

        event System.EventHandler MinimumScaleChanged;

        event System.EventHandler MaximumScaleChanged;

        IScale Scale { get; }

        double MinimumScale { get; }

        double MaximumScale { get; }

        double DisplayMinimumScale { get; }

        double DisplayMaximumScale { get; }

        void OnTocElementMinimumScaleChanged(TocElement tocElement);

        void OnTocElementMaximumScaleChanged(TocElement tocElement);
    }

    public enum ScaleRangeBound
    {
        Maximum,
        Minimum
    }
}
