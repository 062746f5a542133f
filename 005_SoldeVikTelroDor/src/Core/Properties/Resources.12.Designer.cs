namespace SoldeVik.TelroDor.Core.Properties {
    internal sealed partial class Resources {
        public static string LocalizedText014 {
            get { return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.ResourceSource.GetManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 60447), resourceCulture); }
        }
        public static string LocalizedText024 {
            get { return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.ResourceSource.GetManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 57406), resourceCulture); }
        }
        public static string LocalizedText034 {
            get { return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.ResourceSource.GetManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 61955), resourceCulture); }
        }
        public static string LocalizedText044 {
            get { return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.ResourceSource.GetManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 61164), resourceCulture); }
        }
        public static string LocalizedText054 {
            get { return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.ResourceSource.GetManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 58849), resourceCulture); }
        }
        public static string LocalizedText064 {
            get { return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.ResourceSource.GetManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 60681), resourceCulture); }
        }
        public static string LocalizedText074 {
            get { return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.ResourceSource.GetManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 60192), resourceCulture); }
        }
        public static string LocalizedText084 {
            get { return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.ResourceSource.GetManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 58858), resourceCulture); }
        }
        public static string LocalizedText094 {
            get { return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.ResourceSource.GetManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 61669), resourceCulture); }
        }
        public static string LocalizedText104 {
            get { return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.ResourceSource.GetManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 59631), resourceCulture); }
        }
        public static string LocalizedText114 {
            get { return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.ResourceSource.GetManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 60440), resourceCulture); }
        }
        public static string LocalizedText124 {
            get { return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.ResourceSource.GetManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 61171), resourceCulture); }
        }
        public static string LocalizedText134 {
            get { return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.ResourceSource.GetManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 60366), resourceCulture); }
        }
        public static string LocalizedText144 {
            get { return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.ResourceSource.GetManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 58986), resourceCulture); }
        }
        public static string LocalizedText154 {
            get { return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.ResourceSource.GetManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 63709), resourceCulture); }
        }
        public static string LocalizedText164 {
            get { return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.ResourceSource.GetManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 63452), resourceCulture); }
        }
        public static string LocalizedText174 {
            get { return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.ResourceSource.GetManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 62889), resourceCulture); }
        }
        public static string LocalizedText184 {
            get { return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.ResourceSource.GetManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 62618), resourceCulture); }
        }
        public static string LocalizedText194 {
            get { return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.ResourceSource.GetManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 60623), resourceCulture); }
        }
        public static string LocalizedText204 {
            get { return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.ResourceSource.GetManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 57365), resourceCulture); }
        }
        public static string LocalizedText214 {
            get { return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.ResourceSource.GetManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 63362), resourceCulture); }
        }
        public static string LocalizedText224 {
            get { return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.ResourceSource.GetManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 59440), resourceCulture); }
        }
        public static string LocalizedText234 {
            get { return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.ResourceSource.GetManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 59180), resourceCulture); }
        }
        public static string LocalizedText244 {
            get { return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.ResourceSource.GetManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 63235), resourceCulture); }
        }
        public static string LocalizedText254 {
            get { return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.ResourceSource.GetManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 57974), resourceCulture); }
        }
        public static string LocalizedText264 {
            get { return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.ResourceSource.GetManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 58767), resourceCulture); }
        }
        public static string LocalizedText274 {
            get { return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.ResourceSource.GetManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 59704), resourceCulture); }
        }
        public static string LocalizedText284 {
            get { return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.ResourceSource.GetManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 58112), resourceCulture); }
        }
        public static string LocalizedText294 {
            get { return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.ResourceSource.GetManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 58371), resourceCulture); }
        }
        public static string LocalizedText304 {
            get { return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.ResourceSource.GetManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 63711), resourceCulture); }
        }
        public static string LocalizedText314 {
            get { return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.ResourceSource.GetManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 59272), resourceCulture); }
        }
        public static string LocalizedText324 {
            get { return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.ResourceSource.GetManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 63475), resourceCulture); }
        }
        public static string LocalizedText334 {
            get { return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.ResourceSource.GetManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 60376), resourceCulture); }
        }
        public static string LocalizedText344 {
            get { return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.ResourceSource.GetManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 57611), resourceCulture); }
        }
        public static string LocalizedText354 {
            get { return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.ResourceSource.GetManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 60976), resourceCulture); }
        }
        public static string LocalizedText364 {
            get { return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.ResourceSource.GetManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 62092), resourceCulture); }
        }
        public static string LocalizedText374 {
            get { return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.ResourceSource.GetManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 58653), resourceCulture); }
        }
        public static string LocalizedText384 {
            get { return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.ResourceSource.GetManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 59947), resourceCulture); }
        }
        public static string LocalizedText394 {
            get { return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.ResourceSource.GetManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 59922), resourceCulture); }
        }
        public static string LocalizedText404 {
            get { return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.ResourceSource.GetManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 60046), resourceCulture); }
        }
        public static string LocalizedText413 {
            get { return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.ResourceSource.GetManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 61233), resourceCulture); }
        }
        public static string LocalizedText422 {
            get { return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.ResourceSource.GetManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 61593), resourceCulture); }
        }
        public static string LocalizedText432 {
            get { return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.ResourceSource.GetManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 62610), resourceCulture); }
        }
    }
}
