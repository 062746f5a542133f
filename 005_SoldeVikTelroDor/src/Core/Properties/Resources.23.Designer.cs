namespace SoldeVik.TelroDor.Core.Properties {
    using global::SoldeVik.TelroDor.Internal;

    internal sealed partial class Resources {

        public static string LocalizedText018 {
            get {
                return SingletonHolder3635.GetString(ResourceSource.GetManager(), StringResourceDecoder.Decrypt("", 59250), resourceCulture);
            }
        }

        public static string LocalizedText028 {
            get {
                return SingletonHolder3635.GetString(ResourceSource.GetManager(), StringResourceDecoder.Decrypt("", 58367), resourceCulture);
            }
        }

        public static string LocalizedText038 {
            get {
                return SingletonHolder3635.GetString(ResourceSource.GetManager(), StringResourceDecoder.Decrypt("", 62305), resourceCulture);
            }
        }

        public static string LocalizedText048 {
            get {
                return SingletonHolder3635.GetString(ResourceSource.GetManager(), StringResourceDecoder.Decrypt("", 63374), resourceCulture);
            }
        }

        public static string LocalizedText058 {
            get {
                return SingletonHolder3635.GetString(ResourceSource.GetManager(), StringResourceDecoder.Decrypt("", 57828), resourceCulture);
            }
        }

        public static string LocalizedText068 {
            get {
                return SingletonHolder3635.GetString(ResourceSource.GetManager(), StringResourceDecoder.Decrypt("", 60519), resourceCulture);
            }
        }

        public static string LocalizedText078 {
            get {
                return SingletonHolder3635.GetString(ResourceSource.GetManager(), StringResourceDecoder.Decrypt("", 59951), resourceCulture);
            }
        }

        public static string LocalizedText088 {
            get {
                return SingletonHolder3635.GetString(ResourceSource.GetManager(), StringResourceDecoder.Decrypt("", 63516), resourceCulture);
            }
        }

        public static string LocalizedText098 {
            get {
                return SingletonHolder3635.GetString(ResourceSource.GetManager(), StringResourceDecoder.Decrypt("", 61648), resourceCulture);
            }
        }

        public static string LocalizedText108 {
            get {
                return SingletonHolder3635.GetString(ResourceSource.GetManager(), StringResourceDecoder.Decrypt("", 61471), resourceCulture);
            }
        }

        public static string LocalizedText118 {
            get {
                return SingletonHolder3635.GetString(ResourceSource.GetManager(), StringResourceDecoder.Decrypt("", 59928), resourceCulture);
            }
        }

        public static string LocalizedText128 {
            get {
                return SingletonHolder3635.GetString(ResourceSource.GetManager(), StringResourceDecoder.Decrypt("", 63357), resourceCulture);
            }
        }

        public static string LocalizedText138 {
            get {
                return SingletonHolder3635.GetString(ResourceSource.GetManager(), StringResourceDecoder.Decrypt("", 58148), resourceCulture);
            }
        }

        public static string LocalizedText148 {
            get {
                return SingletonHolder3635.GetString(ResourceSource.GetManager(), StringResourceDecoder.Decrypt("", 61792), resourceCulture);
            }
        }

        public static string LocalizedText157 {
            get {
                return SingletonHolder3635.GetString(ResourceSource.GetManager(), StringResourceDecoder.Decrypt("", 58655), resourceCulture);
            }
        }

        public static string LocalizedText168 {
            get {
                return SingletonHolder3635.GetString(ResourceSource.GetManager(), StringResourceDecoder.Decrypt("", 57355), resourceCulture);
            }
        }

        public static string LocalizedText178 {
            get {
                return SingletonHolder3635.GetString(ResourceSource.GetManager(), StringResourceDecoder.Decrypt("", 63429), resourceCulture);
            }
        }

        public static string LocalizedText188 {
            get {
                return SingletonHolder3635.GetString(ResourceSource.GetManager(), StringResourceDecoder.Decrypt("", 58629), resourceCulture);
            }
        }

        public static string LocalizedText198 {
            get {
                return SingletonHolder3635.GetString(ResourceSource.GetManager(), StringResourceDecoder.Decrypt("", 61267), resourceCulture);
            }
        }

        public static string LocalizedText208 {
            get {
                return SingletonHolder3635.GetString(ResourceSource.GetManager(), StringResourceDecoder.Decrypt("", 59911), resourceCulture);
            }
        }

        public static string LocalizedText218 {
            get {
                return SingletonHolder3635.GetString(ResourceSource.GetManager(), StringResourceDecoder.Decrypt("", 62542), resourceCulture);
            }
        }

        public static string LocalizedText228 {
            get {
                return SingletonHolder3635.GetString(ResourceSource.GetManager(), StringResourceDecoder.Decrypt("", 61048), resourceCulture);
            }
        }

        public static string LocalizedText238 {
            get {
                return SingletonHolder3635.GetString(ResourceSource.GetManager(), StringResourceDecoder.Decrypt("", 61289), resourceCulture);
            }
        }

        public static string LocalizedText248 {
            get {
                return SingletonHolder3635.GetString(ResourceSource.GetManager(), StringResourceDecoder.Decrypt("", 57845), resourceCulture);
            }
        }

        public static string LocalizedText258 {
            get {
                return SingletonHolder3635.GetString(ResourceSource.GetManager(), StringResourceDecoder.Decrypt("", 63636), resourceCulture);
            }
        }

        public static string LocalizedText268 {
            get {
                return SingletonHolder3635.GetString(ResourceSource.GetManager(), StringResourceDecoder.Decrypt("", 59004), resourceCulture);
            }
        }

        public static string LocalizedText278 {
            get {
                return SingletonHolder3635.GetString(ResourceSource.GetManager(), StringResourceDecoder.Decrypt("", 57389), resourceCulture);
            }
        }

        public static string LocalizedText288 {
            get {
                return SingletonHolder3635.GetString(ResourceSource.GetManager(), StringResourceDecoder.Decrypt("", 60126), resourceCulture);
            }
        }

        public static string LocalizedText298 {
            get {
                return SingletonHolder3635.GetString(ResourceSource.GetManager(), StringResourceDecoder.Decrypt("", 62938), resourceCulture);
            }
        }

        public static string LocalizedText308 {
            get {
                return SingletonHolder3635.GetString(ResourceSource.GetManager(), StringResourceDecoder.Decrypt("", 62321), resourceCulture);
            }
        }

        public static string LocalizedText318 {
            get {
                return SingletonHolder3635.GetString(ResourceSource.GetManager(), StringResourceDecoder.Decrypt("", 58478), resourceCulture);
            }
        }

        public static string LocalizedText328 {
            get {
                return SingletonHolder3635.GetString(ResourceSource.GetManager(), StringResourceDecoder.Decrypt("", 60372), resourceCulture);
            }
        }

        public static string LocalizedText338 {
            get {
                return SingletonHolder3635.GetString(ResourceSource.GetManager(), StringResourceDecoder.Decrypt("", 61593), resourceCulture);
            }
        }

        public static string LocalizedText348 {
            get {
                return SingletonHolder3635.GetString(ResourceSource.GetManager(), StringResourceDecoder.Decrypt("", 61575), resourceCulture);
            }
        }

        public static string LocalizedText358 {
            get {
                return SingletonHolder3635.GetString(ResourceSource.GetManager(), StringResourceDecoder.Decrypt("", 57641), resourceCulture);
            }
        }

        public static string LocalizedText368 {
            get {
                return SingletonHolder3635.GetString(ResourceSource.GetManager(), StringResourceDecoder.Decrypt("", 58170), resourceCulture);
            }
        }

        public static string LocalizedText378 {
            get {
                return SingletonHolder3635.GetString(ResourceSource.GetManager(), StringResourceDecoder.Decrypt("", 58075), resourceCulture);
            }
        }

        public static string LocalizedText388 {
            get {
                return SingletonHolder3635.GetString(ResourceSource.GetManager(), StringResourceDecoder.Decrypt("", 57580), resourceCulture);
            }
        }

        public static string LocalizedText398 {
            get {
                return SingletonHolder3635.GetString(ResourceSource.GetManager(), StringResourceDecoder.Decrypt("", 57438), resourceCulture);
            }
        }

        public static string LocalizedText408 {
            get {
                return SingletonHolder3635.GetString(ResourceSource.GetManager(), StringResourceDecoder.Decrypt("", 57632), resourceCulture);
            }
        }

        public static string LocalizedText417 {
            get {
                return SingletonHolder3635.GetString(ResourceSource.GetManager(), StringResourceDecoder.Decrypt("", 62571), resourceCulture);
            }
        }

        public static string LocalizedText426 {
            get {
                return SingletonHolder3635.GetString(ResourceSource.GetManager(), StringResourceDecoder.Decrypt("", 58890), resourceCulture);
            }
        }
    }
}
