namespace SoldeVik.TelroDor.Properties;


internal sealed partial class EnumRes {

    public static string ResourceText1 {
        get {
            return Internal.SingletonHolder3635.GetString(Internal.ResourceManagerProvider2.GetManager(), Internal.StringResourceDecoder.Decrypt("eXd7ICAgLXF6bTRsYWN+dTh", 61401), resourceCulture);
        }
    }
    
    public  static string ResourceText2 {
        get {
            return Internal.SingletonHolder3635.GetString(Internal.ResourceManagerProvider2.GetManager(), Internal.StringResourceDecoder.Decrypt("Q7t3CnVscWKZZXVwYG1tbTeSbIA4pL//RYTF9LdLQA==", 63718), resourceCulture);
        }
    }
    
    public  static string ResourceText3 {
        get {
            return Internal.SingletonHolder3635.GetString(Internal.ResourceManagerProvider2.GetManager(), Internal.StringResourceDecoder.Decrypt("Q7t3CnZwcWSYylhtZWF4eWWLbFzBq4z/SA==", 57500), resourceCulture);
        }
    }
    
    public  static string ResourceText4 {
        get {
            return Internal.SingletonHolder3635.GetString(Internal.ResourceManagerProvider2.GetManager(), Internal.StringResourceDecoder.Decrypt("Q7t3CmpweAiYVQ==", 59795), resourceCulture);
        }
    }
    
    public  static string ResourceText5 {
        get {
            return Internal.SingletonHolder3635.GetString(Internal.ResourceManagerProvider2.GetManager(), Internal.StringResourceDecoder.Decrypt("Q7t3CnJlZH6KU2ZkfX9xdCp7gX2PZA==", 62115), resourceCulture);
        }
    }
    
    public  static string ResourceText6 {
        get {
            return Internal.SingletonHolder3635.GetString(Internal.ResourceManagerProvider2.GetManager(), Internal.StringResourceDecoder.Decrypt("Q7t3CnFgYwmJRWRlammkbac=", 62814), resourceCulture);
        }
    }
    
    public  static string ResourceText7 {
        get {
            return Internal.SingletonHolder3635.GetString(Internal.ResourceManagerProvider2.GetManager(), Internal.StringResourceDecoder.Decrypt("Q7t3C3tjaQ6SelRlanp9ZA==", 63579), resourceCulture);
        }
    }
    
    public  static string ResourceText8 {
        get {
            return Internal.SingletonHolder3635.GetString(Internal.ResourceManagerProvider2.GetManager(), Internal.StringResourceDecoder.Decrypt("Q7t3CmpicWeIgVRxYAt4b3xyfXGEbQ==", 59668), resourceCulture);
        }
    }
    
    public  static string ResourceText9 {
        get {
            return Internal.SingletonHolder3635.GetString(Internal.ResourceManagerProvider2.GetManager(), Internal.StringResourceDecoder.Decrypt("Q7t3CnZ+bXGEanRre3tiZA==", 59110), resourceCulture);
        }
    }
    
    public  static string ResourceText102 {
        get {
            return Internal.SingletonHolder3635.GetString(Internal.ResourceManagerProvider2.GetManager(), Internal.StringResourceDecoder.Decrypt("Q7t3CmB5c2okb3VxY2Vl", 62591), resourceCulture);
        }
    }
    
    public  static string ResourceText112 {
        get {
            return Internal.SingletonHolder3635.GetString(Internal.ResourceManagerProvider2.GetManager(), Internal.StringResourceDecoder.Decrypt("Q7t3C3ZwfQqXd1Npa2tzY5R3j9PLZA==", 58813), resourceCulture);
        }
    }
    
    public  static string ResourceText122 {
        get {
            return Internal.SingletonHolder3635.GetString(Internal.ResourceManagerProvider2.GetManager(), Internal.StringResourceDecoder.Decrypt("Q7t3Cnp5c2sCZ3J9YGwgdH1kaSB+ZG1kaA==", 61687), resourceCulture);
        }
    }
    
    public  static string ResourceText132 {
        get {
            return Internal.SingletonHolder3635.GetString(Internal.ResourceManagerProvider2.GetManager(), Internal.StringResourceDecoder.Decrypt("Q7t3CnFlYwAiaX5ib2xtdHh3cX5kUllJLg==", 60718), resourceCulture);
        }
    }
    
    public  static string ResourceText142 {
        get {
            return Internal.SingletonHolder3635.GetString(Internal.ResourceManagerProvider2.GetManager(), Internal.StringResourceDecoder.Decrypt("Q7t3CnZuYXeLnZ2EiJb9eG97bw==", 62973), resourceCulture);
        }
    }
    
    public  static string ResourceText152 {
        get {
            return Internal.SingletonHolder3635.GetString(Internal.ResourceManagerProvider2.GetManager(), Internal.StringResourceDecoder.Decrypt("Q7t3C3NweEuYjUxDVGU=", 57510), resourceCulture);
        }
    }
    
    public  static string ResourceText162 {
        get {
            return Internal.SingletonHolder3635.GetString(Internal.ResourceManagerProvider2.GetManager(), Internal.StringResourceDecoder.Decrypt("Q7t3CnZicWOMR1VtZWFKX3tpdWg=", 59381), resourceCulture);
        }
    }
    
    public  static string ResourceText172 {
        get {
            return Internal.SingletonHolder3635.GetString(Internal.ResourceManagerProvider2.GetManager(), Internal.StringResourceDecoder.Decrypt("Q7t3CmB9cwyMU35sd3h6tYmEh0E=", 62397), resourceCulture);
        }
    }
    
    public  static string ResourceText182 {
        get {
            return Internal.SingletonHolder3635.GetString(Internal.ResourceManagerProvider2.GetManager(), Internal.StringResourceDecoder.Decrypt("Q7t3CnZ4fQuISWx6YGtJa35NY4iiQg==", 60580), resourceCulture);
        }
    }
    
    public  static string ResourceText192 {
        get {
            return Internal.SingletonHolder3635.GetString(Internal.ResourceManagerProvider2.GetManager(), Internal.StringResourceDecoder.Decrypt("Q7t3CnZoeQqIKUx9fXVufw==", 61685), resourceCulture);
        }
    }
    
    public  static string ResourceText202 {
        get {
            return Internal.SingletonHolder3635.GetString(Internal.ResourceManagerProvider2.GetManager(), Internal.StringResourceDecoder.Decrypt("Q7t3CmltYWCLXXU4d31i", 62179), resourceCulture);
        }
    }
    
    public  static string ResourceText212 {
        get {
            return Internal.SingletonHolder3635.GetString(Internal.ResourceManagerProvider2.GetManager(), Internal.StringResourceDecoder.Decrypt("Q7t3C255cQCGTF9dbmNJcHx4cWU=", 62433), resourceCulture);
        }
    }
    
    public  static string ResourceText222 {
        get {
            return Internal.SingletonHolder3635.GetString(Internal.ResourceManagerProvider2.GetManager(), Internal.StringResourceDecoder.Decrypt("Q7t3C3t7YQqQdXpmFG9zeGt/d3t/Rg==", 58080), resourceCulture);
        }
    }
    
    public  static string ResourceText232 {
        get {
            return Internal.SingletonHolder3635.GetString(Internal.ResourceManagerProvider2.GetManager(), Internal.StringResourceDecoder.Decrypt("Q7t3C3l9dwmLfE1wd0xwd093aQ==", 59883), resourceCulture);
        }
    }
    
    public  static string ResourceText242 {
        get {
            return Internal.SingletonHolder3635.GetString(Internal.ResourceManagerProvider2.GetManager(), Internal.StringResourceDecoder.Decrypt("Q7t3C3xuYAqRYl9wb1xrfXdjSQ==", 57679), resourceCulture);
        }
    }
    
    public  static string ResourceText252 {
        get {
            return Internal.SingletonHolder3635.GetString(Internal.ResourceManagerProvider2.GetManager(), Internal.StringResourceDecoder.Decrypt("Q7t3CmpzdACHXlxGR1hCZm1ja0Zrcg==", 61429), resourceCulture);
        }
    }
    
    public  static string ResourceText262 {
        get {
            return Internal.SingletonHolder3635.GetString(Internal.ResourceManagerProvider2.GetManager(), Internal.StringResourceDecoder.Decrypt("Q7t3CnZ8bwaAVlh0SH59b394IVg=", 61084), resourceCulture);
        }
    }
    
    public  static string ResourceText272 {
        get {
            return Internal.SingletonHolder3635.GetString(Internal.ResourceManagerProvider2.GetManager(), Internal.StringResourceDecoder.Decrypt("Q7t3CnZsfg2OWVhoSX92fX9SR3c=", 63556), resourceCulture);
        }
    }
    
    public  static string ResourceText282 {
        get {
            return Internal.SingletonHolder3635.GetString(Internal.ResourceManagerProvider2.GetManager(), Internal.StringResourceDecoder.Decrypt("Q7t3C3xuYAqPfV9wd1FsRHlka3Nz", 58500), resourceCulture);
        }
    }
    
    public  static string ResourceText292 {
        get {
            return Internal.SingletonHolder3635.GetString(Internal.ResourceManagerProvider2.GetManager(), Internal.StringResourceDecoder.Decrypt("Q7t3C3xrfiaKa2RlcGFMenpjfQ==", 57993), resourceCulture);
        }
    }
    
    public  static string ResourceText302 {
        get {
            return Internal.SingletonHolder3635.GetString(Internal.ResourceManagerProvider2.GetManager(), Internal.StringResourceDecoder.Decrypt("Q7t3CnBwcn2Bdl9wd1lqZHlka3M=", 57688), resourceCulture);
        }
    }
    
    public  static string ResourceText312 {
        get {
            return Internal.SingletonHolder3635.GetString(Internal.ResourceManagerProvider2.GetManager(), Internal.StringResourceDecoder.Decrypt("Q7t3CnZ+bHWXbH1uZHJydGdsUg==", 58979), resourceCulture);
        }
    }
    
    public  static string ResourceText322 {
        get {
            return Internal.SingletonHolder3635.GetString(Internal.ResourceManagerProvider2.GetManager(), Internal.StringResourceDecoder.Decrypt("Q7t3CnBgYQGAeWRkfnl4YT9X", 60309), resourceCulture);
        }
    }
    
    public  static string ResourceText332 {
        get {
            return Internal.SingletonHolder3635.GetString(Internal.ResourceManagerProvider2.GetManager(), Internal.StringResourceDecoder.Decrypt("Q7t3CmR7fgqLfmxubXZJX5iUZZVd", 61974), resourceCulture);
        }
    }
    
    public  static string ResourceText342 {
        get {
            return Internal.SingletonHolder3635.GetString(Internal.ResourceManagerProvider2.GetManager(), Internal.StringResourceDecoder.Decrypt("Q7t3CnBmZwqNVkJsd32K", 59319), resourceCulture);
        }
    }
    
    public  static string ResourceText352 {
        get {
            return Internal.SingletonHolder3635.GetString(Internal.ResourceManagerProvider2.GetManager(), Internal.StringResourceDecoder.Decrypt("Q7t3CnFsdAqQW+ON", 57512), resourceCulture);
        }
    }
    
    public  static string ResourceText362 {
        get {
            return Internal.SingletonHolder3635.GetString(Internal.ResourceManagerProvider2.GetManager(), Internal.StringResourceDecoder.Decrypt("Q7t3CnB0d3aQR1x1amtibWJLlA==", 60877), resourceCulture);
        }
    }
    
    public  static string ResourceText372 {
        get {
            return Internal.SingletonHolder3635.GetString(Internal.ResourceManagerProvider2.GetManager(), Internal.StringResourceDecoder.Decrypt("Q7t3CmycXVudVpSVVw==", 61695), resourceCulture);
        }
    }
    
    public  static string ResourceText382 {
        get {
            return Internal.SingletonHolder3635.GetString(Internal.ResourceManagerProvider2.GetManager(), Internal.StringResourceDecoder.Decrypt("Q7t3CnZybQqJjVh0HEF0eH9PWw==", 59831), resourceCulture);
        }
    }
    
    public  static string ResourceText392 {
        get {
            return Internal.SingletonHolder3635.GetString(Internal.ResourceManagerProvider2.GetManager(), Internal.StringResourceDecoder.Decrypt("Q7t3CnN4Yms4b35xdmd8YWUudg==", 63165), resourceCulture);
        }
    }
    
    public  static string ResourceText402 {
        get {
            return Internal.SingletonHolder3635.GetString(Internal.ResourceManagerProvider2.GetManager(), Internal.StringResourceDecoder.Decrypt("Q7t3CnN4Yms4b35xdmd8YWUudg==", 62084), resourceCulture);
        }
    }
    
    public  static string ResourceText412 {
        get {
            return Internal.SingletonHolder3635.GetString(Internal.ResourceManagerProvider2.GetManager(), Internal.StringResourceDecoder.Decrypt("Q7t3CmlsfgiQb1BtcHZMdmN/h39HcA==", 61888), resourceCulture);
        }
    }
    
    public  static string ResourceText422 {
        get {
            return Internal.SingletonHolder3635.GetString(Internal.ResourceManagerProvider2.GetManager(), Internal.StringResourceDecoder.Decrypt("Q7t3Cm1mb1uTcnxuinNwZ49i", 59051), resourceCulture);
        }
    }
    
    public  static string ResourceText432 {
        get {
            return Internal.SingletonHolder3635.GetString(Internal.ResourceManagerProvider2.GetManager(), Internal.StringResourceDecoder.Decrypt("Q7t3CmJ1YWuPXx9+cA==", 59560), resourceCulture);
        }
    }
    
    public  static string ResourceText442 {
        get {
            return Internal.SingletonHolder3635.GetString(Internal.ResourceManagerProvider2.GetManager(), Internal.StringResourceDecoder.Decrypt("Q7t3CmlsfgiQb1BtcHNubHZ4JWs=", 59574), resourceCulture);
        }
    }
    
    public  static string ResourceText452 {
        get {
            return Internal.SingletonHolder3635.GetString(Internal.ResourceManagerProvider2.GetManager(), Internal.StringResourceDecoder.Decrypt("Q7t3Cnp4dEylcUxtdmM4", 62275), resourceCulture);
        }
    }
    
    public  static string ResourceText462 {
        get {
            return Internal.SingletonHolder3635.GetString(Internal.ResourceManagerProvider2.GetManager(), Internal.StringResourceDecoder.Decrypt("Q7t3C3x2dQyNbXZsZFhseUE5qA==", 57450), resourceCulture);
        }
    }
    
    public  static string ResourceText472 {
        get {
            return Internal.SingletonHolder3635.GetString(Internal.ResourceManagerProvider2.GetManager(), Internal.StringResourceDecoder.Decrypt("Q7t3Cnp4dFuNWG1ldG9heQ==", 62484), resourceCulture);
        }
    }
    
    public  static string ResourceText482 {
        get {
            return Internal.SingletonHolder3635.GetString(Internal.ResourceManagerProvider2.GetManager(), Internal.StringResourceDecoder.Decrypt("Q7t3CmRzfwaTbkU3", 59188), resourceCulture);
        }
    }
    
    public  static string ResourceText492 {
        get {
            return Internal.SingletonHolder3635.GetString(Internal.ResourceManagerProvider2.GetManager(), Internal.StringResourceDecoder.Decrypt("Q7t3CnRwcH9lbVZmam8io4aCjlc=", 61125), resourceCulture);
        }
    }
}
