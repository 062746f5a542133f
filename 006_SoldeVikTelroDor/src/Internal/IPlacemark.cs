namespace SoldeVik.TelroDor.Internal
{
    internal interface IPlacemark
    {
        bool Extrude { get; }

        SoldeVik.KML.AltitudeMode AltitudeMode { get; }
    }
}
