namespace SoldeVik.TelroDor.Core.Properties {
    internal sealed partial class Resources {
        public static string LocalizedStringOne {
            get {
                return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(global::SoldeVik.TelroDor.Internal.ResourceSource.GetManager(), global::SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("Latitude", 60292), resourceCulture);
            }
        }
        public static string LocalizedStringTwo {
            get {
                return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(global::SoldeVik.TelroDor.Internal.ResourceSource.GetManager(), global::SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("Longitude", 57354), resourceCulture);
            }
        }
        public static string LocalizedStringThree {
            get {
                return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(global::SoldeVik.TelroDor.Internal.ResourceSource.GetManager(), global::SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("Long_X", 63625), resourceCulture);
            }
        }
    }
}
