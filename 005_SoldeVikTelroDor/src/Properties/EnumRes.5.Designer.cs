namespace SoldeVik.TelroDor.Properties
{
    using SoldeVik.TelroDor.Internal;


    internal sealed partial class EnumRes
    {
        public static string LocalizedText012 => SingletonHolder3635.GetString(ResourceManagerProvider2.GetManager(), StringResourceDecoder.Decrypt("", 61508), resourceCulture);
        public static string LocalizedText022 => SingletonHolder3635.GetString(ResourceManagerProvider2.GetManager(), StringResourceDecoder.Decrypt("", 57380), resourceCulture);
        public static string LocalizedText032 => SingletonHolder3635.GetString(ResourceManagerProvider2.GetManager(), StringResourceDecoder.Decrypt("", 60291), resourceCulture);
        public static string LocalizedText042 => SingletonHolder3635.GetString(ResourceManagerProvider2.GetManager(), StringResourceDecoder.Decrypt("", 61593), resourceCulture);
        public static string LocalizedText052 => SingletonHolder3635.GetString(ResourceManagerProvider2.GetManager(), StringResourceDecoder.Decrypt("", 57904), resourceCulture);
        public static string LocalizedText062 => SingletonHolder3635.GetString(ResourceManagerProvider2.GetManager(), StringResourceDecoder.Decrypt("", 59612), resourceCulture);
        public static string LocalizedText072 => SingletonHolder3635.GetString(ResourceManagerProvider2.GetManager(), StringResourceDecoder.Decrypt("", 63630), resourceCulture);
        public static string LocalizedText082 => SingletonHolder3635.GetString(ResourceManagerProvider2.GetManager(), StringResourceDecoder.Decrypt("", 62546), resourceCulture);
        public static string LocalizedText092 => SingletonHolder3635.GetString(ResourceManagerProvider2.GetManager(), StringResourceDecoder.Decrypt("", 61203), resourceCulture);
        public static string LocalizedText102 => SingletonHolder3635.GetString(ResourceManagerProvider2.GetManager(), StringResourceDecoder.Decrypt("", 57583), resourceCulture);
        public static string LocalizedText112 => SingletonHolder3635.GetString(ResourceManagerProvider2.GetManager(), StringResourceDecoder.Decrypt("", 58169), resourceCulture);
        public static string LocalizedText122 => SingletonHolder3635.GetString(ResourceManagerProvider2.GetManager(), StringResourceDecoder.Decrypt("", 58379), resourceCulture);
        public static string LocalizedText132 => SingletonHolder3635.GetString(ResourceManagerProvider2.GetManager(), StringResourceDecoder.Decrypt("", 60465), resourceCulture);
        public static string LocalizedText142 => SingletonHolder3635.GetString(ResourceManagerProvider2.GetManager(), StringResourceDecoder.Decrypt("", 60405), resourceCulture);
        public static string LocalizedText152 => SingletonHolder3635.GetString(ResourceManagerProvider2.GetManager(), StringResourceDecoder.Decrypt("", 63030), resourceCulture);
        public static string LocalizedText162 => SingletonHolder3635.GetString(ResourceManagerProvider2.GetManager(), StringResourceDecoder.Decrypt("", 59357), resourceCulture);
        public static string LocalizedText172 => SingletonHolder3635.GetString(ResourceManagerProvider2.GetManager(), StringResourceDecoder.Decrypt("", 57673), resourceCulture);
        public static string LocalizedText182 => SingletonHolder3635.GetString(ResourceManagerProvider2.GetManager(), StringResourceDecoder.Decrypt("", 61703), resourceCulture);
        public static string LocalizedText192 => SingletonHolder3635.GetString(ResourceManagerProvider2.GetManager(), StringResourceDecoder.Decrypt("", 59251), resourceCulture);
        public static string LocalizedText202 => SingletonHolder3635.GetString(ResourceManagerProvider2.GetManager(), StringResourceDecoder.Decrypt("", 57986), resourceCulture);
        public static string LocalizedText212 => SingletonHolder3635.GetString(ResourceManagerProvider2.GetManager(), StringResourceDecoder.Decrypt("", 59782), resourceCulture);
        public static string LocalizedText222 => SingletonHolder3635.GetString(ResourceManagerProvider2.GetManager(), StringResourceDecoder.Decrypt("", 61025), resourceCulture);
        public static string LocalizedText232 => SingletonHolder3635.GetString(ResourceManagerProvider2.GetManager(), StringResourceDecoder.Decrypt("", 62874), resourceCulture);
        public static string LocalizedText242 => SingletonHolder3635.GetString(ResourceManagerProvider2.GetManager(), StringResourceDecoder.Decrypt("", 60747), resourceCulture);
        public static string LocalizedText252 => SingletonHolder3635.GetString(ResourceManagerProvider2.GetManager(), StringResourceDecoder.Decrypt("", 61149), resourceCulture);
        public static string LocalizedText262 => SingletonHolder3635.GetString(ResourceManagerProvider2.GetManager(), StringResourceDecoder.Decrypt("", 61460), resourceCulture);
        public static string LocalizedText272 => SingletonHolder3635.GetString(ResourceManagerProvider2.GetManager(), StringResourceDecoder.Decrypt("", 62953), resourceCulture);
        public static string LocalizedText282 => SingletonHolder3635.GetString(ResourceManagerProvider2.GetManager(), StringResourceDecoder.Decrypt("", 59261), resourceCulture);
        public static string LocalizedText292 => SingletonHolder3635.GetString(ResourceManagerProvider2.GetManager(), StringResourceDecoder.Decrypt("", 60758), resourceCulture);
        public static string LocalizedText302 => SingletonHolder3635.GetString(ResourceManagerProvider2.GetManager(), StringResourceDecoder.Decrypt("", 58025), resourceCulture);
        public static string LocalizedText312 => SingletonHolder3635.GetString(ResourceManagerProvider2.GetManager(), StringResourceDecoder.Decrypt("", 61705), resourceCulture);
        public static string LocalizedText322 => SingletonHolder3635.GetString(ResourceManagerProvider2.GetManager(), StringResourceDecoder.Decrypt("", 62842), resourceCulture);
        public static string LocalizedText332 => SingletonHolder3635.GetString(ResourceManagerProvider2.GetManager(), StringResourceDecoder.Decrypt("", 60508), resourceCulture);
        public static string LocalizedText342 => SingletonHolder3635.GetString(ResourceManagerProvider2.GetManager(), StringResourceDecoder.Decrypt("", 62798), resourceCulture);
        public static string LocalizedText352 => SingletonHolder3635.GetString(ResourceManagerProvider2.GetManager(), StringResourceDecoder.Decrypt("", 59864), resourceCulture);
        public static string LocalizedText362 => SingletonHolder3635.GetString(ResourceManagerProvider2.GetManager(), StringResourceDecoder.Decrypt("", 58387), resourceCulture);
        public static string LocalizedText372 => SingletonHolder3635.GetString(ResourceManagerProvider2.GetManager(), StringResourceDecoder.Decrypt("", 58171), resourceCulture);
        public static string LocalizedText382 => SingletonHolder3635.GetString(ResourceManagerProvider2.GetManager(), StringResourceDecoder.Decrypt("", 63153), resourceCulture);
        public static string LocalizedText392 => SingletonHolder3635.GetString(ResourceManagerProvider2.GetManager(), StringResourceDecoder.Decrypt("", 62916), resourceCulture);
        public static string LocalizedText402 => SingletonHolder3635.GetString(ResourceManagerProvider2.GetManager(), StringResourceDecoder.Decrypt("", 63083), resourceCulture);
        public static string LocalizedText412 => SingletonHolder3635.GetString(ResourceManagerProvider2.GetManager(), StringResourceDecoder.Decrypt("", 61015), resourceCulture);
        public static string LocalizedText422 => SingletonHolder3635.GetString(ResourceManagerProvider2.GetManager(), StringResourceDecoder.Decrypt("", 62674), resourceCulture);
        public static string LocalizedText432 => SingletonHolder3635.GetString(ResourceManagerProvider2.GetManager(), StringResourceDecoder.Decrypt("", 60925), resourceCulture);
        public static string LocalizedText442 => SingletonHolder3635.GetString(ResourceManagerProvider2.GetManager(), StringResourceDecoder.Decrypt("", 57869), resourceCulture);
        public static string LocalizedText452 => SingletonHolder3635.GetString(ResourceManagerProvider2.GetManager(), StringResourceDecoder.Decrypt("", 59625), resourceCulture);
        public static string LocalizedText462 => SingletonHolder3635.GetString(ResourceManagerProvider2.GetManager(), StringResourceDecoder.Decrypt("", 60900), resourceCulture);
        public static string LocalizedText472 => SingletonHolder3635.GetString(ResourceManagerProvider2.GetManager(), StringResourceDecoder.Decrypt("", 57431), resourceCulture);
        public static string LocalizedText482 => SingletonHolder3635.GetString(ResourceManagerProvider2.GetManager(), StringResourceDecoder.Decrypt("", 60201), resourceCulture);
        public static string LocalizedText492 => SingletonHolder3635.GetString(ResourceManagerProvider2.GetManager(), StringResourceDecoder.Decrypt("", 57608), resourceCulture);
    }
}
