namespace SoldeVik.TelroDor.Tools.Properties {
    internal sealed partial class Resources {
        
        
        public static string LocalizedText019 {
            get {
                return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(global::SoldeVik.TelroDor.Internal.ResourceManagerProvider3.GetResourceManager(), global::SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("\u0012\u0013\u001a\u000fr\u001d\u001e?k+)9#0(0/", 60919), resourceCulture);
            }
        }
        
        public static string LocalizedText029 {
            get {
                return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(global::SoldeVik.TelroDor.Internal.ResourceManagerProvider3.GetResourceManager(), global::SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("\u0006\f\u0004\bx\u001b\u001d+#0(0. '//(", 58742), resourceCulture);
            }
        }
        
        public static string LocalizedText039 {
            get {
                return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(global::SoldeVik.TelroDor.Internal.ResourceManagerProvider3.GetResourceManager(), global::SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("\u0006\f\u0004\bx\u001a)'.+ #(#\u001b(,$*", 58082), resourceCulture);
            }
        }
        
        public static string LocalizedText049 {
            get {
                return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(global::SoldeVik.TelroDor.Internal.ResourceManagerProvider3.GetResourceManager(), global::SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("\u0010\u001c\u000e\u000ep&&8#=%'\u001a((&\"", 62271), resourceCulture);
            }
        }
        
        public static string LocalizedText059 {
            get {
                return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(global::SoldeVik.TelroDor.Internal.ResourceManagerProvider3.GetResourceManager(), global::SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("\u0000\u0016\u0004\u0018j\u0019).$\u0019\u000e#$ \u0019\"&)+99$.2", 63082), resourceCulture);
            }
        }
        
        public static string LocalizedText069 {
            get {
                return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(global::SoldeVik.TelroDor.Internal.ResourceManagerProvider3.GetResourceManager(), global::SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("\u000e\u0010\u0018\u001ay\u001c,-&!+8#(#", 60344), resourceCulture);
            }
        }
        
        public static string LocalizedText079 {
            get {
                return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(global::SoldeVik.TelroDor.Internal.ResourceManagerProvider3.GetResourceManager(), global::SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("\u0016\u0014\u0013\u001fz\u0010\u0019)-/+ 00\u001e2 $ +$&22", 62142), resourceCulture);
            }
        }
        
        public static string LocalizedText089 {
            get {
                return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(global::SoldeVik.TelroDor.Internal.ResourceManagerProvider3.GetResourceManager(), global::SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("\u0016\u0014\u0013\u001fz\u0010\u0019)-/+ 00\u0000&&0*\u0012\u0010%0,5", 62263), resourceCulture);
            }
        }
        
        public static string LocalizedText099 {
            get {
                return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(global::SoldeVik.TelroDor.Internal.ResourceManagerProvider3.GetResourceManager(), global::SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("\n\u0006\u0016\u0012\u0015x\u0010'$ \u0015+,1\u0011++08", 61831), resourceCulture);
            }
        }
        
        public static string LocalizedText1010 {
            get {
                return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(global::SoldeVik.TelroDor.Internal.ResourceManagerProvider3.GetResourceManager(), global::SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("\u001c\u001e$&s+.\"%! .8\u0018&,08", 58614), resourceCulture);
            }
        }
        
        public static string LocalizedText1110 {
            get {
                return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(global::SoldeVik.TelroDor.Internal.ResourceManagerProvider3.GetResourceManager(), global::SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("\u0006\u0002\u000e\n/\"99-$!\u0006#.=#$-9=", 57861), resourceCulture);
            }
        }
        
        public static string LocalizedText1210 {
            get {
                return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(global::SoldeVik.TelroDor.Internal.ResourceManagerProvider3.GetResourceManager(), global::SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("\u001a\u001c\"$u(,):0) 6/$-$=>.2?4", 58688), resourceCulture);
            }
        }
        
        public static string LocalizedText1310 {
            get {
                return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(global::SoldeVik.TelroDor.Internal.ResourceManagerProvider3.GetResourceManager(), global::SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("\u0000\u0016\u0004\u0018j\u0019).,84&28?;%.&;\"369", 57551), resourceCulture);
            }
        }
        
        public static string LocalizedText1410 {
            get {
                return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(global::SoldeVik.TelroDor.Internal.ResourceManagerProvider3.GetResourceManager(), global::SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("\u000e\u0010\u0018\u001ay\u001c,-&!+8#(# $?", 61377), resourceCulture);
            }
        }
        
        public static string LocalizedText1510 {
            get {
                return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(global::SoldeVik.TelroDor.Internal.ResourceManagerProvider3.GetResourceManager(), global::SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("\u0016\u0014\u0013\u001fz\u0010\u0019)-/+ 00\u001120\u00002$\u00134&12", 61432), resourceCulture);
            }
        }
        
        public static string LocalizedText1610 {
            get {
                return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(global::SoldeVik.TelroDor.Internal.ResourceManagerProvider3.GetResourceManager(), global::SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("\u0010\u001c\u000e\n{)'3'&%6=?$$=:", 60918), resourceCulture);
            }
        }
        
        public static string LocalizedText1710 {
            get {
                return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(global::SoldeVik.TelroDor.Internal.ResourceManagerProvider3.GetResourceManager(), global::SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("\u0016\u0002\u0018\u0010\u007f\u0018\u001c!\u0011$.-&21-%:(& 0/", 58860), resourceCulture);
            }
        }
        
        public static string LocalizedText1810 {
            get {
                return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(global::SoldeVik.TelroDor.Internal.ResourceManagerProvider3.GetResourceManager(), global::SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("\u0006\u0002\u000e\nx\u001c *$.80*/ 8#$", 57448), resourceCulture);
            }
        }
        
        public static string LocalizedText1910 {
            get {
                return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(global::SoldeVik.TelroDor.Internal.ResourceManagerProvider3.GetResourceManager(), global::SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("\u0016\u0002\u0000\u0004i\u001b2'*\"$(,#)$+\u0002-$))0", 63093), resourceCulture);
            }
        }
        
        public static string LocalizedText2010 {
            get {
                return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(global::SoldeVik.TelroDor.Internal.ResourceManagerProvider3.GetResourceManager(), global::SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("\r\u0001\t\rf\u00142++$/ '4&3%", 61904), resourceCulture);
            }
        }
        
        public static string LocalizedText2110 {
            get {
                return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(global::SoldeVik.TelroDor.Internal.ResourceManagerProvider3.GetResourceManager(), global::SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("\r\u0001\t\rf\u0014\u0015\u0003\u0015\u0012,)- #0(2%", 59437), resourceCulture);
            }
        }
        
        public static string LocalizedText2210 {
            get {
                return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(global::SoldeVik.TelroDor.Internal.ResourceManagerProvider3.GetResourceManager(), global::SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("\u0016\u0016\u0014\u0000y\u0011*+/)\"+-\u001f+)/", 62390), resourceCulture);
            }
        }
        
        public static string LocalizedText2310 {
            get {
                return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(global::SoldeVik.TelroDor.Internal.ResourceManagerProvider3.GetResourceManager(), global::SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("\u0016\u0016\u0014\u0000y\u0011*+/)\"+-\u001f+)/[)%(,)/$", 62794), resourceCulture);
            }
        }
        
        public static string LocalizedText2410 {
            get {
                return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(global::SoldeVik.TelroDor.Internal.ResourceManagerProvider3.GetResourceManager(), global::SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("\u0002\u001e\u0014\u000ez \u0006!(=!\"!%($\"--", 61356), resourceCulture);
            }
        }
        
        public static string LocalizedText2510 {
            get {
                return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(global::SoldeVik.TelroDor.Internal.ResourceManagerProvider3.GetResourceManager(), global::SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("\u0004\u0012\u0002\bw\"'\f.&$ %)&&", 57783), resourceCulture);
            }
        }
        
        public static string LocalizedText2610 {
            get {
                return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(global::SoldeVik.TelroDor.Internal.ResourceManagerProvider3.GetResourceManager(), global::SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("\u0006\f\u0004\bx\u001b\u001d+#0 \" \u001b\"($ *(", 61930), resourceCulture);
            }
        }
        
        public static string LocalizedText2710 {
            get {
                return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(global::SoldeVik.TelroDor.Internal.ResourceManagerProvider3.GetResourceManager(), global::SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("\u0006\f\u0004\bx\u001a)'.,&(\u001b&\u001d%.\u001d.", 58036), resourceCulture);
            }
        }
        
        public static string LocalizedText2810 {
            get {
                return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(global::SoldeVik.TelroDor.Internal.ResourceManagerProvider3.GetResourceManager(), global::SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("\u0010\u001c\u000e\n{)'#.,%5&.SKLKTKIJ7$'+? $%.", 59204), resourceCulture);
            }
        }
        
        public static string LocalizedText2910 {
            get {
                return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(global::SoldeVik.TelroDor.Internal.ResourceManagerProvider3.GetResourceManager(), global::SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("\n\u0006\u0016\u0012\u0015x\u001a).1'5$7\u001722*-0", 58182), resourceCulture);
            }
        }
        
        public static string LocalizedText3010 {
            get {
                return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(global::SoldeVik.TelroDor.Internal.ResourceManagerProvider3.GetResourceManager(), global::SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("\u0000\u0016\u0004\u0018j\u0019).\u0005\u001b/)4.?,$&\u000f*.2\u001f3*=02", 60828), resourceCulture);
            }
        }
        
        public static string LocalizedText3110 {
            get {
                return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(global::SoldeVik.TelroDor.Internal.ResourceManagerProvider3.GetResourceManager(), global::SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("\b\u000e\u0012\u0016u\u001b((\u001b\b\"&", 62935), resourceCulture);
            }
        }
        
        public static string LocalizedText3210 {
            get {
                return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(global::SoldeVik.TelroDor.Internal.ResourceManagerProvider3.GetResourceManager(), global::SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("\u001a\u001c\"$u(,):0) 61&%\u000e\"$,", 58288), resourceCulture);
            }
        }
        
        public static string LocalizedText3310 {
            get {
                return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(global::SoldeVik.TelroDor.Internal.ResourceManagerProvider3.GetResourceManager(), global::SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("\u0016\u0002\u0018\u0010\u007f\u0018\u001c!\u0011$.-&2--$:$(", 57719), resourceCulture);
            }
        }
        
        public static string LocalizedText3410 {
            get {
                return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(global::SoldeVik.TelroDor.Internal.ResourceManagerProvider3.GetResourceManager(), global::SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("\u0016\u0002\u0000\u0004i\u001b2'*\"$(,#).#2233*2%", 60621), resourceCulture);
            }
        }
        
        public static string LocalizedText3510 {
            get {
                return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(global::SoldeVik.TelroDor.Internal.ResourceManagerProvider3.GetResourceManager(), global::SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("\u0010\u001c\u000e\n{)'3'&%6&$%\u0013*=\u0019$+)/.", 63305), resourceCulture);
            }
        }
        
        public static string LocalizedText3610 {
            get {
                return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(global::SoldeVik.TelroDor.Internal.ResourceManagerProvider3.GetResourceManager(), global::SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("\u0010\u001c\u000e\n{)'3'&%6%$'+\u0006)3-$-", 59183), resourceCulture);
            }
        }
        
        public static string LocalizedText3710 {
            get {
                return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(global::SoldeVik.TelroDor.Internal.ResourceManagerProvider3.GetResourceManager(), global::SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("\u0000\u0016\u0004\u0018j\u0019).,84&28?;%$\u0004+\v\u0019\u001e", 59616), resourceCulture);
            }
        }
        
        public static string LocalizedText3810 {
            get {
                return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(global::SoldeVik.TelroDor.Internal.ResourceManagerProvider3.GetResourceManager(), global::SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("\u000e\u0010\u0018\u001ay\u001c,-&!+8#(# $?\u001e\u001d\u0015!\")+$", 60072), resourceCulture);
            }
        }
        
        public static string LocalizedText3910 {
            get {
                return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(global::SoldeVik.TelroDor.Internal.ResourceManagerProvider3.GetResourceManager(), global::SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("\n\u0006\u0016\u0012\u0015x\u0019\",\"\"-.+\u001c)!\u0014+#(", 59051), resourceCulture);
            }
        }
        
        public static string LocalizedText409 {
            get {
                return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(global::SoldeVik.TelroDor.Internal.ResourceManagerProvider3.GetResourceManager(), global::SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("\u0006\u0002\u000e\nx\u001c *$.\"$+#=$#\u001a7.**", 61970), resourceCulture);
            }
        }
        
        public static string LocalizedText419 {
            get {
                return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(global::SoldeVik.TelroDor.Internal.ResourceManagerProvider3.GetResourceManager(), global::SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("\u0006\u0002\u000e\nx\u001c *$.\"$+#=$#\u0007\u001f+(\u001b\u001e\u001b", 61087), resourceCulture);
            }
        }
        
        public static string LocalizedText428 {
            get {
                return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(global::SoldeVik.TelroDor.Internal.ResourceManagerProvider3.GetResourceManager(), global::SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("\u0006\u0002\u000e\nx\u001c *$.\"$+#C'5#51+$$\u001a\u001f", 61271), resourceCulture);
            }
        }
        
        public static string LocalizedText438 {
            get {
                return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(global::SoldeVik.TelroDor.Internal.ResourceManagerProvider3.GetResourceManager(), global::SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("\r\u0001\t\rf\u0014\u0015\u0003\u0015\u0012,)- -(&6?", 60094), resourceCulture);
            }
        }
        
        public static string LocalizedText447 {
            get {
                return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(global::SoldeVik.TelroDor.Internal.ResourceManagerProvider3.GetResourceManager(), global::SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("\u0004\u0012\u0002\bw\"'\f.&$ %)&&$!\"", 57898), resourceCulture);
            }
        }
        
        public static string LocalizedText457 {
            get {
                return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(global::SoldeVik.TelroDor.Internal.ResourceManagerProvider3.GetResourceManager(), global::SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("\u0016\u0002\u0018\u0010\u007f\u0018\u001c!\u0011$.-&21-%:(& 0/\u001d/&'2", 60636), resourceCulture);
            }
        }
        
        public static string LocalizedText467 {
            get {
                return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(global::SoldeVik.TelroDor.Internal.ResourceManagerProvider3.GetResourceManager(), global::SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("\u000e\u0010\u0018\u001ay\u001c,-&!+8#(# $?\u001e)7$,#?6\"(", 60015), resourceCulture);
            }
        }
    }
}
