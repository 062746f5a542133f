using SoldeVik.Algorithms.Core.Objects;
namespace SoldeVik.TelroDor.Internal
{
    internal static class SingletonHolder4364
    {
        public static RasterTile xqm(ItemSerializer serializer) => serializer.Deserialize();
    }
}
