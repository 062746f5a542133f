namespace SoldeVik.TelroDor.Core.Properties {
    using global::SoldeVik.TelroDor.Internal;

    internal sealed partial class Resources {

        public static string LocalizedText018 {
            get {
                return SingletonHolder3635.GetString(ResourceSource.GetManager(), StringResourceDecoder.Decrypt("", 59250), cabp);
            }
        }

        public static string LocalizedText028 {
            get {
                return SingletonHolder3635.GetString(ResourceSource.GetManager(), StringResourceDecoder.Decrypt("", 58367), cabp);
            }
        }

        public static string LocalizedText038 {
            get {
                return SingletonHolder3635.GetString(ResourceSource.GetManager(), StringResourceDecoder.Decrypt("", 62305), cabp);
            }
        }

        public static string LocalizedText048 {
            get {
                return SingletonHolder3635.GetString(ResourceSource.GetManager(), StringResourceDecoder.Decrypt("", 63374), cabp);
            }
        }

        public static string LocalizedText058 {
            get {
                return SingletonHolder3635.GetString(ResourceSource.GetManager(), StringResourceDecoder.Decrypt("", 57828), cabp);
            }
        }

        public static string LocalizedText068 {
            get {
                return SingletonHolder3635.GetString(ResourceSource.GetManager(), StringResourceDecoder.Decrypt("", 60519), cabp);
            }
        }

        public static string LocalizedText078 {
            get {
                return SingletonHolder3635.GetString(ResourceSource.GetManager(), StringResourceDecoder.Decrypt("", 59951), cabp);
            }
        }

        public static string LocalizedText088 {
            get {
                return SingletonHolder3635.GetString(ResourceSource.GetManager(), StringResourceDecoder.Decrypt("", 63516), cabp);
            }
        }

        public static string LocalizedText098 {
            get {
                return SingletonHolder3635.GetString(ResourceSource.GetManager(), StringResourceDecoder.Decrypt("", 61648), cabp);
            }
        }

        public static string LocalizedText108 {
            get {
                return SingletonHolder3635.GetString(ResourceSource.GetManager(), StringResourceDecoder.Decrypt("", 61471), cabp);
            }
        }

        public static string LocalizedText118 {
            get {
                return SingletonHolder3635.GetString(ResourceSource.GetManager(), StringResourceDecoder.Decrypt("", 59928), cabp);
            }
        }

        public static string LocalizedText128 {
            get {
                return SingletonHolder3635.GetString(ResourceSource.GetManager(), StringResourceDecoder.Decrypt("", 63357), cabp);
            }
        }

        public static string LocalizedText138 {
            get {
                return SingletonHolder3635.GetString(ResourceSource.GetManager(), StringResourceDecoder.Decrypt("", 58148), cabp);
            }
        }

        public static string LocalizedText148 {
            get {
                return SingletonHolder3635.GetString(ResourceSource.GetManager(), StringResourceDecoder.Decrypt("", 61792), cabp);
            }
        }

        public static string LocalizedText157 {
            get {
                return SingletonHolder3635.GetString(ResourceSource.GetManager(), StringResourceDecoder.Decrypt("", 58655), cabp);
            }
        }

        public static string LocalizedText168 {
            get {
                return SingletonHolder3635.GetString(ResourceSource.GetManager(), StringResourceDecoder.Decrypt("", 57355), cabp);
            }
        }

        public static string LocalizedText178 {
            get {
                return SingletonHolder3635.GetString(ResourceSource.GetManager(), StringResourceDecoder.Decrypt("", 63429), cabp);
            }
        }

        public static string LocalizedText188 {
            get {
                return SingletonHolder3635.GetString(ResourceSource.GetManager(), StringResourceDecoder.Decrypt("", 58629), cabp);
            }
        }

        public static string LocalizedText198 {
            get {
                return SingletonHolder3635.GetString(ResourceSource.GetManager(), StringResourceDecoder.Decrypt("", 61267), cabp);
            }
        }

        public static string LocalizedText208 {
            get {
                return SingletonHolder3635.GetString(ResourceSource.GetManager(), StringResourceDecoder.Decrypt("", 59911), cabp);
            }
        }

        public static string LocalizedText218 {
            get {
                return SingletonHolder3635.GetString(ResourceSource.GetManager(), StringResourceDecoder.Decrypt("", 62542), cabp);
            }
        }

        public static string LocalizedText228 {
            get {
                return SingletonHolder3635.GetString(ResourceSource.GetManager(), StringResourceDecoder.Decrypt("", 61048), cabp);
            }
        }

        public static string LocalizedText238 {
            get {
                return SingletonHolder3635.GetString(ResourceSource.GetManager(), StringResourceDecoder.Decrypt("", 61289), cabp);
            }
        }

        public static string LocalizedText248 {
            get {
                return SingletonHolder3635.GetString(ResourceSource.GetManager(), StringResourceDecoder.Decrypt("", 57845), cabp);
            }
        }

        public static string LocalizedText258 {
            get {
                return SingletonHolder3635.GetString(ResourceSource.GetManager(), StringResourceDecoder.Decrypt("", 63636), cabp);
            }
        }

        public static string LocalizedText268 {
            get {
                return SingletonHolder3635.GetString(ResourceSource.GetManager(), StringResourceDecoder.Decrypt("", 59004), cabp);
            }
        }

        public static string LocalizedText278 {
            get {
                return SingletonHolder3635.GetString(ResourceSource.GetManager(), StringResourceDecoder.Decrypt("", 57389), cabp);
            }
        }

        public static string LocalizedText288 {
            get {
                return SingletonHolder3635.GetString(ResourceSource.GetManager(), StringResourceDecoder.Decrypt("", 60126), cabp);
            }
        }

        public static string LocalizedText298 {
            get {
                return SingletonHolder3635.GetString(ResourceSource.GetManager(), StringResourceDecoder.Decrypt("", 62938), cabp);
            }
        }

        public static string LocalizedText308 {
            get {
                return SingletonHolder3635.GetString(ResourceSource.GetManager(), StringResourceDecoder.Decrypt("", 62321), cabp);
            }
        }

        public static string LocalizedText318 {
            get {
                return SingletonHolder3635.GetString(ResourceSource.GetManager(), StringResourceDecoder.Decrypt("", 58478), cabp);
            }
        }

        public static string LocalizedText328 {
            get {
                return SingletonHolder3635.GetString(ResourceSource.GetManager(), StringResourceDecoder.Decrypt("", 60372), cabp);
            }
        }

        public static string LocalizedText338 {
            get {
                return SingletonHolder3635.GetString(ResourceSource.GetManager(), StringResourceDecoder.Decrypt("", 61593), cabp);
            }
        }

        public static string LocalizedText348 {
            get {
                return SingletonHolder3635.GetString(ResourceSource.GetManager(), StringResourceDecoder.Decrypt("", 61575), cabp);
            }
        }

        public static string LocalizedText358 {
            get {
                return SingletonHolder3635.GetString(ResourceSource.GetManager(), StringResourceDecoder.Decrypt("", 57641), cabp);
            }
        }

        public static string LocalizedText368 {
            get {
                return SingletonHolder3635.GetString(ResourceSource.GetManager(), StringResourceDecoder.Decrypt("", 58170), cabp);
            }
        }

        public static string LocalizedText378 {
            get {
                return SingletonHolder3635.GetString(ResourceSource.GetManager(), StringResourceDecoder.Decrypt("", 58075), cabp);
            }
        }

        public static string LocalizedText388 {
            get {
                return SingletonHolder3635.GetString(ResourceSource.GetManager(), StringResourceDecoder.Decrypt("", 57580), cabp);
            }
        }

        public static string LocalizedText398 {
            get {
                return SingletonHolder3635.GetString(ResourceSource.GetManager(), StringResourceDecoder.Decrypt("", 57438), cabp);
            }
        }

        public static string LocalizedText408 {
            get {
                return SingletonHolder3635.GetString(ResourceSource.GetManager(), StringResourceDecoder.Decrypt("", 57632), cabp);
            }
        }

        public static string LocalizedText417 {
            get {
                return SingletonHolder3635.GetString(ResourceSource.GetManager(), StringResourceDecoder.Decrypt("", 62571), cabp);
            }
        }

        public static string LocalizedText426 {
            get {
                return SingletonHolder3635.GetString(ResourceSource.GetManager(), StringResourceDecoder.Decrypt("", 58890), cabp);
            }
        }
    }
}
