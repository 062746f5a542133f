using System.Windows;

namespace SoldeVik.TelroDor.Internal;

internal static class SingletonHolder0828
{
    public static PropertyMetadata dihy(object defaultValue, PropertyChangedCallback callback) => new PropertyMetadata(defaultValue, callback);
}
