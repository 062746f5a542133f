namespace SoldeVik.TelroDor.Internal
{
    /// <summary>
    /// The GPX extension items each feature type reads and writes (GpxFeatureHelpers lists them per feature type).
    /// </summary>
    internal static class GpxExtensionItems
    {
        public static readonly ExtensionItemBase WayPointItem1 = new TrackPointExtensionDescriptor();
        public static readonly ExtensionItemBase WayPointItem2 = new PointExtensionDescriptor();
        public static readonly ExtensionItemBase WayPointItem3 = new WaypointExtension();
        public static readonly ExtensionItemBase RouteItem1 = new DisplayColorExtensionDescriptor();
        public static readonly ExtensionItemBase RouteItem2 = new BooleanExtensionDescriptor();
        public static readonly ExtensionItemBase RoutePointItem1 = new LabelAttributeSet();
        public static readonly ExtensionItemBase TrackItem1 = new DisplayColorSet();
        public static readonly ExtensionItemBase TrackPointItem1 = new CoordinateSet();
        public static readonly ExtensionItemBase TrackPointItem2 = new DoubleExtensionDescriptor();
        public static readonly ExtensionItemBase TrackPointItem3 = new TrackPointExtensionSchema();
        public static readonly ExtensionItemBase TrackPointItem4 = new TrackPointExtension();
    }
}
