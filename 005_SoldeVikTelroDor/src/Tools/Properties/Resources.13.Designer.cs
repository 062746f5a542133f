using SoldeVik.TelroDor.Internal;

namespace SoldeVik.TelroDor.Tools.Properties
{
    internal sealed partial class Resources
    {
        public static string LocalizedText017 => SingletonHolder3635.GetString(ResourceManagerProvider3.GetResourceManager(), StringResourceDecoder.Decrypt("", 59843), resourceCulture);

        public static string LocalizedText027 => SingletonHolder3635.GetString(ResourceManagerProvider3.GetResourceManager(), StringResourceDecoder.Decrypt("", 59246), resourceCulture);

        public static string LocalizedText037 => SingletonHolder3635.GetString(ResourceManagerProvider3.GetResourceManager(), StringResourceDecoder.Decrypt("", 62539), resourceCulture);

        public static string LocalizedText047 => SingletonHolder3635.GetString(ResourceManagerProvider3.GetResourceManager(), StringResourceDecoder.Decrypt("", 61742), resourceCulture);

        public static string LocalizedText057 => SingletonHolder3635.GetString(ResourceManagerProvider3.GetResourceManager(), StringResourceDecoder.Decrypt("", 62271), resourceCulture);

        public static string LocalizedText067 => SingletonHolder3635.GetString(ResourceManagerProvider3.GetResourceManager(), StringResourceDecoder.Decrypt("", 60264), resourceCulture);

        public static string LocalizedText077 => SingletonHolder3635.GetString(ResourceManagerProvider3.GetResourceManager(), StringResourceDecoder.Decrypt("", 61168), resourceCulture);

        public static string LocalizedText087 => SingletonHolder3635.GetString(ResourceManagerProvider3.GetResourceManager(), StringResourceDecoder.Decrypt("", 60448), resourceCulture);

        public static string LocalizedText097 => SingletonHolder3635.GetString(ResourceManagerProvider3.GetResourceManager(), StringResourceDecoder.Decrypt("", 63225), resourceCulture);

        public static string LocalizedText107 => SingletonHolder3635.GetString(ResourceManagerProvider3.GetResourceManager(), StringResourceDecoder.Decrypt("", 58273), resourceCulture);

        public static string LocalizedText117 => SingletonHolder3635.GetString(ResourceManagerProvider3.GetResourceManager(), StringResourceDecoder.Decrypt("", 58232), resourceCulture);

        public static string LocalizedText127 => SingletonHolder3635.GetString(ResourceManagerProvider3.GetResourceManager(), StringResourceDecoder.Decrypt("", 61414), resourceCulture);

        public static string LocalizedText137 => SingletonHolder3635.GetString(ResourceManagerProvider3.GetResourceManager(), StringResourceDecoder.Decrypt("", 61948), resourceCulture);

        public static string LocalizedText147 => SingletonHolder3635.GetString(ResourceManagerProvider3.GetResourceManager(), StringResourceDecoder.Decrypt("", 57356), resourceCulture);

        public static string LocalizedText157 => SingletonHolder3635.GetString(ResourceManagerProvider3.GetResourceManager(), StringResourceDecoder.Decrypt("", 61466), resourceCulture);

        public static string LocalizedText167 => SingletonHolder3635.GetString(ResourceManagerProvider3.GetResourceManager(), StringResourceDecoder.Decrypt("", 59328), resourceCulture);

        public static string LocalizedText177 => SingletonHolder3635.GetString(ResourceManagerProvider3.GetResourceManager(), StringResourceDecoder.Decrypt("", 60211), resourceCulture);

        public static string LocalizedText187 => SingletonHolder3635.GetString(ResourceManagerProvider3.GetResourceManager(), StringResourceDecoder.Decrypt("", 62471), resourceCulture);

        public static string LocalizedText197 => SingletonHolder3635.GetString(ResourceManagerProvider3.GetResourceManager(), StringResourceDecoder.Decrypt("", 61535), resourceCulture);

        public static string LocalizedText207 => SingletonHolder3635.GetString(ResourceManagerProvider3.GetResourceManager(), StringResourceDecoder.Decrypt("", 61859), resourceCulture);

        public static string LocalizedText217 => SingletonHolder3635.GetString(ResourceManagerProvider3.GetResourceManager(), StringResourceDecoder.Decrypt("", 58493), resourceCulture);

        public static string LocalizedText227 => SingletonHolder3635.GetString(ResourceManagerProvider3.GetResourceManager(), StringResourceDecoder.Decrypt("", 63490), resourceCulture);

        public static string LocalizedText237 => SingletonHolder3635.GetString(ResourceManagerProvider3.GetResourceManager(), StringResourceDecoder.Decrypt("", 63353), resourceCulture);

        public static string LocalizedText247 => SingletonHolder3635.GetString(ResourceManagerProvider3.GetResourceManager(), StringResourceDecoder.Decrypt("", 58550), resourceCulture);

        public static string LocalizedText257 => SingletonHolder3635.GetString(ResourceManagerProvider3.GetResourceManager(), StringResourceDecoder.Decrypt("", 61125), resourceCulture);

        public static string LocalizedText267 => SingletonHolder3635.GetString(ResourceManagerProvider3.GetResourceManager(), StringResourceDecoder.Decrypt("", 59900), resourceCulture);

        public static string LocalizedText277 => SingletonHolder3635.GetString(ResourceManagerProvider3.GetResourceManager(), StringResourceDecoder.Decrypt("", 57359), resourceCulture);

        public static string LocalizedText287 => SingletonHolder3635.GetString(ResourceManagerProvider3.GetResourceManager(), StringResourceDecoder.Decrypt("", 63272), resourceCulture);

        public static string LocalizedText297 => SingletonHolder3635.GetString(ResourceManagerProvider3.GetResourceManager(), StringResourceDecoder.Decrypt("", 57530), resourceCulture);

        public static string LocalizedText307 => SingletonHolder3635.GetString(ResourceManagerProvider3.GetResourceManager(), StringResourceDecoder.Decrypt("", 58371), resourceCulture);

        public static string LocalizedText317 => SingletonHolder3635.GetString(ResourceManagerProvider3.GetResourceManager(), StringResourceDecoder.Decrypt("", 63238), resourceCulture);

        public static string LocalizedText327 => SingletonHolder3635.GetString(ResourceManagerProvider3.GetResourceManager(), StringResourceDecoder.Decrypt("", 59965), resourceCulture);

        public static string LocalizedText337 => SingletonHolder3635.GetString(ResourceManagerProvider3.GetResourceManager(), StringResourceDecoder.Decrypt("", 61583), resourceCulture);

        public static string LocalizedText347 => SingletonHolder3635.GetString(ResourceManagerProvider3.GetResourceManager(), StringResourceDecoder.Decrypt("", 61683), resourceCulture);

        public static string LocalizedText357 => SingletonHolder3635.GetString(ResourceManagerProvider3.GetResourceManager(), StringResourceDecoder.Decrypt("", 59563), resourceCulture);

        public static string LocalizedText367 => SingletonHolder3635.GetString(ResourceManagerProvider3.GetResourceManager(), StringResourceDecoder.Decrypt("", 59837), resourceCulture);

        public static string LocalizedText377 => SingletonHolder3635.GetString(ResourceManagerProvider3.GetResourceManager(), StringResourceDecoder.Decrypt("", 59484), resourceCulture);

        public static string LocalizedText387 => SingletonHolder3635.GetString(ResourceManagerProvider3.GetResourceManager(), StringResourceDecoder.Decrypt("", 63668), resourceCulture);

        public static string LocalizedText397 => SingletonHolder3635.GetString(ResourceManagerProvider3.GetResourceManager(), StringResourceDecoder.Decrypt("", 63255), resourceCulture);

        public static string LocalizedText406 => SingletonHolder3635.GetString(ResourceManagerProvider3.GetResourceManager(), StringResourceDecoder.Decrypt("", 63205), resourceCulture);

        public static string LocalizedText416 => SingletonHolder3635.GetString(ResourceManagerProvider3.GetResourceManager(), StringResourceDecoder.Decrypt("", 58265), resourceCulture);

        public static string LocalizedText425 => SingletonHolder3635.GetString(ResourceManagerProvider3.GetResourceManager(), StringResourceDecoder.Decrypt("", 57980), resourceCulture);

        public static string LocalizedText435 => SingletonHolder3635.GetString(ResourceManagerProvider3.GetResourceManager(), StringResourceDecoder.Decrypt("", 60214), resourceCulture);

        public static string LocalizedText444 => SingletonHolder3635.GetString(ResourceManagerProvider3.GetResourceManager(), StringResourceDecoder.Decrypt("", 60808), resourceCulture);

        public static string LocalizedText454 => SingletonHolder3635.GetString(ResourceManagerProvider3.GetResourceManager(), StringResourceDecoder.Decrypt("", 61400), resourceCulture);

        public static string LocalizedText464 => SingletonHolder3635.GetString(ResourceManagerProvider3.GetResourceManager(), StringResourceDecoder.Decrypt("", 58879), resourceCulture);
    }
}
