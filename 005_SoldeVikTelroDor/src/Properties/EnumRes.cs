using System.Resources;
namespace SoldeVik.TelroDor.Properties {
    internal sealed partial class EnumRes {
        public static string LocalizedString58092 {
            get {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.ResourceManagerProvider2.GetManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decode("", 58092), cefk);
            }
        }
        public static string LocalizedString57714 {
            get {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.ResourceManagerProvider2.GetManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decode("", 57714), cefk);
            }
        }
        public static string LocalizedString60885 {
            get {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.ResourceManagerProvider2.GetManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decode("", 60885), cefk);
            }
        }
        public static string LocalizedString63696 {
            get {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.ResourceManagerProvider2.GetManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decode("", 63696), cefk);
            }
        }
        public static string LocalizedString59894 {
            get {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.ResourceManagerProvider2.GetManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decode("", 59894), cefk);
            }
        }
        public static string LocalizedString59968 {
            get {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.ResourceManagerProvider2.GetManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decode("", 59968), cefk);
            }
        }
        public static string LocalizedString58121 {
            get {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.ResourceManagerProvider2.GetManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decode("", 58121), cefk);
            }
        }
        public static string LocalizedString62799 {
            get {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.ResourceManagerProvider2.GetManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decode("", 62799), cefk);
            }
        }
        public static string LocalizedString63394 {
            get {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.ResourceManagerProvider2.GetManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decode("", 63394), cefk);
            }
        }
        public static string LocalizedString57780 {
            get {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.ResourceManagerProvider2.GetManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decode("", 57780), cefk);
            }
        }
        public static string LocalizedString62776 {
            get {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.ResourceManagerProvider2.GetManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decode("", 62776), cefk);
            }
        }
        public static string LocalizedString57534 {
            get {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.ResourceManagerProvider2.GetManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decode("", 57534), cefk);
            }
        }
        public static string LocalizedString59959 {
            get {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.ResourceManagerProvider2.GetManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decode("", 59959), cefk);
            }
        }
        public static string LocalizedString59212 {
            get {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.ResourceManagerProvider2.GetManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decode("", 59212), cefk);
            }
        }
        public static string LocalizedString62911 {
            get {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.ResourceManagerProvider2.GetManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decode("", 62911), cefk);
            }
        }
        public static string LocalizedString62352 {
            get {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.ResourceManagerProvider2.GetManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decode("", 62352), cefk);
            }
        }
        public static string LocalizedString59671 {
            get {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.ResourceManagerProvider2.GetManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decode("", 59671), cefk);
            }
        }
        public static string LocalizedString63252 {
            get {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.ResourceManagerProvider2.GetManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decode("", 63252), cefk);
            }
        }
        public static string LocalizedString61653 {
            get {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.ResourceManagerProvider2.GetManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decode("", 61653), cefk);
            }
        }
        public static string LocalizedString59192 {
            get {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.ResourceManagerProvider2.GetManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decode("", 59192), cefk);
            }
        }
        public static string LocalizedString57367 {
            get {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.ResourceManagerProvider2.GetManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decode("", 57367), cefk);
            }
        }
        public static string LocalizedString58137 {
            get {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.ResourceManagerProvider2.GetManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decode("", 58137), cefk);
            }
        }
        public static string LocalizedString62785 {
            get {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.ResourceManagerProvider2.GetManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decode("", 62785), cefk);
            }
        }
        public static string LocalizedString61888 {
            get {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.ResourceManagerProvider2.GetManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decode("", 61888), cefk);
            }
        }
        public static string LocalizedString60718 {
            get {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.ResourceManagerProvider2.GetManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decode("", 60718), cefk);
            }
        }
        public static string LocalizedString62669 {
            get {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.ResourceManagerProvider2.GetManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decode("", 62669), cefk);
            }
        }
        public static string LocalizedString60921 {
            get {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.ResourceManagerProvider2.GetManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decode("", 60921), cefk);
            }
        }
        public static string LocalizedString62369 {
            get {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.ResourceManagerProvider2.GetManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decode("", 62369), cefk);
            }
        }
        public static string LocalizedString62695 {
            get {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.ResourceManagerProvider2.GetManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decode("", 62695), cefk);
            }
        }
        public static string LocalizedString61135 {
            get {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.ResourceManagerProvider2.GetManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decode("", 61135), cefk);
            }
        }
        public static string LocalizedString59296 {
            get {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.ResourceManagerProvider2.GetManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decode("", 59296), cefk);
            }
        }
        public static string LocalizedString60684 {
            get {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.ResourceManagerProvider2.GetManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decode("", 60684), cefk);
            }
        }
        public static string LocalizedString57803 {
            get {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.ResourceManagerProvider2.GetManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decode("", 57803), cefk);
            }
        }
        public static string LocalizedString59533 {
            get {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.ResourceManagerProvider2.GetManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decode("", 59533), cefk);
            }
        }
        public static string LocalizedString58875 {
            get {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.ResourceManagerProvider2.GetManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decode("", 58875), cefk);
            }
        }
        public static string LocalizedString60312 {
            get {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.ResourceManagerProvider2.GetManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decode("", 60312), cefk);
            }
        }
        public static string LocalizedString63408 {
            get {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.ResourceManagerProvider2.GetManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decode("", 63408), cefk);
            }
        }
        public static string LocalizedString58489 {
            get {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.ResourceManagerProvider2.GetManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decode("", 58489), cefk);
            }
        }
        public static string LocalizedString61011 {
            get {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.ResourceManagerProvider2.GetManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decode("", 61011), cefk);
            }
        }
        public static string LocalizedString57506 {
            get {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.ResourceManagerProvider2.GetManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decode("", 57506), cefk);
            }
        }
        public static string LocalizedString61618 {
            get {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.ResourceManagerProvider2.GetManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decode("", 61618), cefk);
            }
        }
        public static string LocalizedString61683 {
            get {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.ResourceManagerProvider2.GetManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decode("", 61683), cefk);
            }
        }
        public static string LocalizedString57449 {
            get {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.ResourceManagerProvider2.GetManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decode("", 57449), cefk);
            }
        }
        public static string LocalizedString62626 {
            get {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.ResourceManagerProvider2.GetManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decode("", 62626), cefk);
            }
        }
        public static string LocalizedString60636 {
            get {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.ResourceManagerProvider2.GetManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decode("", 60636), cefk);
            }
        }
    }
}
