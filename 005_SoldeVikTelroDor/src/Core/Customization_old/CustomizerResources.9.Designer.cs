namespace SoldeVik.TelroDor.Core.Customization_old {
    internal sealed partial class CustomizerResources {
        
        internal static string LocalizedText017 {
            get {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.SelfInstanceHolder094.GetResourceManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 59547), resourceCulture);
            }
        }
        
        internal static string LocalizedText027 {
            get {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.SelfInstanceHolder094.GetResourceManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 57767), resourceCulture);
            }
        }
        
        internal static string LocalizedText037 {
            get {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.SelfInstanceHolder094.GetResourceManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 59338), resourceCulture);
            }
        }
        
        internal static string LocalizedText047 {
            get {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.SelfInstanceHolder094.GetResourceManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 63659), resourceCulture);
            }
        }
        
        internal static string LocalizedText057 {
            get {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.SelfInstanceHolder094.GetResourceManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 61358), resourceCulture);
            }
        }
        
        internal static string LocalizedText067 {
            get {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.SelfInstanceHolder094.GetResourceManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 62209), resourceCulture);
            }
        }
        
        internal static string LocalizedText077 {
            get {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.SelfInstanceHolder094.GetResourceManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 62032), resourceCulture);
            }
        }
        
        internal static string LocalizedText087 {
            get {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.SelfInstanceHolder094.GetResourceManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 58079), resourceCulture);
            }
        }
        
        internal static string LocalizedText097 {
            get {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.SelfInstanceHolder094.GetResourceManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 63264), resourceCulture);
            }
        }
        
        internal static string LocalizedText107 {
            get {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.SelfInstanceHolder094.GetResourceManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 57491), resourceCulture);
            }
        }
        
        internal static string LocalizedText117 {
            get {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.SelfInstanceHolder094.GetResourceManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 59867), resourceCulture);
            }
        }
        
        internal static string LocalizedText127 {
            get {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.SelfInstanceHolder094.GetResourceManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 61255), resourceCulture);
            }
        }

        internal static string LocalizedText137 {
            get {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.SelfInstanceHolder094.GetResourceManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 62531), resourceCulture);
            }
        }
        
        internal static string LocalizedText147 {
            get {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.SelfInstanceHolder094.GetResourceManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 59204), resourceCulture);
            }
        }
        
        internal static string LocalizedText157 {
            get {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.SelfInstanceHolder094.GetResourceManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 61754), resourceCulture);
            }
        }
        
        internal static string LocalizedText167 {
            get {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.SelfInstanceHolder094.GetResourceManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 60853), resourceCulture);
            }
        }
        
        internal static string LocalizedText177 {
            get {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.SelfInstanceHolder094.GetResourceManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 58780), resourceCulture);
            }
        }
        
        internal static string LocalizedText187 {
            get {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.SelfInstanceHolder094.GetResourceManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 60187), resourceCulture);
            }
        }
        
        internal static string LocalizedText197 {
            get {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.SelfInstanceHolder094.GetResourceManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 61102), resourceCulture);
            }
        }
        
        internal static string LocalizedText207 {
            get {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.SelfInstanceHolder094.GetResourceManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 62644), resourceCulture);
            }
        }
        
        internal static string LocalizedText217 {
            get {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.SelfInstanceHolder094.GetResourceManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 61755), resourceCulture);
            }
        }
        
        internal static string LocalizedText227 {
            get {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.SelfInstanceHolder094.GetResourceManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 60098), resourceCulture);
            }
        }
        
        internal static string LocalizedText237 {
            get {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.SelfInstanceHolder094.GetResourceManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 62067), resourceCulture);
            }
        }
        
        internal static string LocalizedText247 {
            get {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.SelfInstanceHolder094.GetResourceManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 59667), resourceCulture);
            }
        }
        
        internal static string LocalizedText257 {
            get {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.SelfInstanceHolder094.GetResourceManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 58677), resourceCulture);
            }
        }
        
        internal static string LocalizedText267 {
            get {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.SelfInstanceHolder094.GetResourceManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 62655), resourceCulture);
            }
        }
        
        internal static string LocalizedText277 {
            get {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.SelfInstanceHolder094.GetResourceManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 58889), resourceCulture);
            }
        }
        
        internal static string LocalizedText287 {
            get {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.SelfInstanceHolder094.GetResourceManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 59519), resourceCulture);
            }
        }
        
        internal static string LocalizedText297 {
            get {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.SelfInstanceHolder094.GetResourceManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 61361), resourceCulture);
            }
        }
        
        internal static string LocalizedText307 {
            get {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.SelfInstanceHolder094.GetResourceManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 62585), resourceCulture);
            }
        }
        
        internal static string LocalizedText317 {
            get {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.SelfInstanceHolder094.GetResourceManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 59595), resourceCulture);
            }
        }
        
        internal static string LocalizedText327 {
            get {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.SelfInstanceHolder094.GetResourceManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 58682), resourceCulture);
            }
        }
        
        internal static string LocalizedText337 {
            get {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.SelfInstanceHolder094.GetResourceManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 62646), resourceCulture);
            }
        }
        
        internal static string LocalizedText347 {
            get {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.SelfInstanceHolder094.GetResourceManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 60080), resourceCulture);
            }
        }
        
        internal static string LocalizedText357 {
            get {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.SelfInstanceHolder094.GetResourceManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 60506), resourceCulture);
            }
        }
        
        internal static string LocalizedText367 {
            get {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.SelfInstanceHolder094.GetResourceManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 61412), resourceCulture);
            }
        }
        
        internal static string LocalizedText377 {
            get {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.SelfInstanceHolder094.GetResourceManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 57359), resourceCulture);
            }
        }
    }
}
