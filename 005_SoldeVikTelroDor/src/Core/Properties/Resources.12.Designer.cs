namespace SoldeVik.TelroDor.Core.Properties {
    internal sealed partial class Resources {
        public static string LocalizedText014 {
            get { return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.ResourceSource.GetManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 60447), cabp); }
        }
        public static string LocalizedText024 {
            get { return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.ResourceSource.GetManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 57406), cabp); }
        }
        public static string LocalizedText034 {
            get { return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.ResourceSource.GetManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 61955), cabp); }
        }
        public static string LocalizedText044 {
            get { return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.ResourceSource.GetManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 61164), cabp); }
        }
        public static string LocalizedText054 {
            get { return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.ResourceSource.GetManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 58849), cabp); }
        }
        public static string LocalizedText064 {
            get { return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.ResourceSource.GetManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 60681), cabp); }
        }
        public static string LocalizedText074 {
            get { return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.ResourceSource.GetManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 60192), cabp); }
        }
        public static string LocalizedText084 {
            get { return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.ResourceSource.GetManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 58858), cabp); }
        }
        public static string LocalizedText094 {
            get { return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.ResourceSource.GetManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 61669), cabp); }
        }
        public static string LocalizedText104 {
            get { return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.ResourceSource.GetManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 59631), cabp); }
        }
        public static string LocalizedText114 {
            get { return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.ResourceSource.GetManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 60440), cabp); }
        }
        public static string LocalizedText124 {
            get { return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.ResourceSource.GetManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 61171), cabp); }
        }
        public static string LocalizedText134 {
            get { return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.ResourceSource.GetManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 60366), cabp); }
        }
        public static string LocalizedText144 {
            get { return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.ResourceSource.GetManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 58986), cabp); }
        }
        public static string LocalizedText154 {
            get { return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.ResourceSource.GetManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 63709), cabp); }
        }
        public static string LocalizedText164 {
            get { return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.ResourceSource.GetManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 63452), cabp); }
        }
        public static string LocalizedText174 {
            get { return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.ResourceSource.GetManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 62889), cabp); }
        }
        public static string LocalizedText184 {
            get { return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.ResourceSource.GetManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 62618), cabp); }
        }
        public static string LocalizedText194 {
            get { return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.ResourceSource.GetManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 60623), cabp); }
        }
        public static string LocalizedText204 {
            get { return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.ResourceSource.GetManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 57365), cabp); }
        }
        public static string LocalizedText214 {
            get { return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.ResourceSource.GetManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 63362), cabp); }
        }
        public static string LocalizedText224 {
            get { return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.ResourceSource.GetManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 59440), cabp); }
        }
        public static string LocalizedText234 {
            get { return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.ResourceSource.GetManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 59180), cabp); }
        }
        public static string LocalizedText244 {
            get { return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.ResourceSource.GetManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 63235), cabp); }
        }
        public static string LocalizedText254 {
            get { return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.ResourceSource.GetManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 57974), cabp); }
        }
        public static string LocalizedText264 {
            get { return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.ResourceSource.GetManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 58767), cabp); }
        }
        public static string LocalizedText274 {
            get { return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.ResourceSource.GetManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 59704), cabp); }
        }
        public static string LocalizedText284 {
            get { return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.ResourceSource.GetManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 58112), cabp); }
        }
        public static string LocalizedText294 {
            get { return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.ResourceSource.GetManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 58371), cabp); }
        }
        public static string LocalizedText304 {
            get { return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.ResourceSource.GetManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 63711), cabp); }
        }
        public static string LocalizedText314 {
            get { return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.ResourceSource.GetManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 59272), cabp); }
        }
        public static string LocalizedText324 {
            get { return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.ResourceSource.GetManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 63475), cabp); }
        }
        public static string LocalizedText334 {
            get { return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.ResourceSource.GetManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 60376), cabp); }
        }
        public static string LocalizedText344 {
            get { return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.ResourceSource.GetManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 57611), cabp); }
        }
        public static string LocalizedText354 {
            get { return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.ResourceSource.GetManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 60976), cabp); }
        }
        public static string LocalizedText364 {
            get { return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.ResourceSource.GetManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 62092), cabp); }
        }
        public static string LocalizedText374 {
            get { return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.ResourceSource.GetManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 58653), cabp); }
        }
        public static string LocalizedText384 {
            get { return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.ResourceSource.GetManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 59947), cabp); }
        }
        public static string LocalizedText394 {
            get { return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.ResourceSource.GetManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 59922), cabp); }
        }
        public static string LocalizedText404 {
            get { return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.ResourceSource.GetManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 60046), cabp); }
        }
        public static string LocalizedText413 {
            get { return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.ResourceSource.GetManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 61233), cabp); }
        }
        public static string LocalizedText422 {
            get { return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.ResourceSource.GetManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 61593), cabp); }
        }
        public static string LocalizedText432 {
            get { return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.ResourceSource.GetManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 62610), cabp); }
        }
    }
}
