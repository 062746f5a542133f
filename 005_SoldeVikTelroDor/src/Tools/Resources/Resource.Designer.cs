namespace SoldeVik.TelroDor.Tools.Resources {
    using System.Resources;
    using System.CodeDom.Compiler;
    using SoldeVik.TelroDor.Internal;
    using SoldeVik.TelroDor;
    
    
    /// <summary>
    ///  Classe di risorsa fortemente tipizzata per la ricerca di stringhe localizzate e così via.
    /// </summary>
    // Questa classe è stata generata automaticamente dalla classe StronglyTypedResourceBuilder.
    // mediante uno strumento quale ResGen o Visual Studio.
    // Per aggiungere o rimuovere un membro, modificare il file con estensione ResX e quindi rieseguire ResGen
    // con l'opzione /str oppure ricompilare il progetto VS.
    internal sealed partial class Resource {
        
        public static string LocalizedString01 {
            get {
                return SingletonHolder3635.GetString(ResourceManagerProvider.GetResourceManager(), StringResourceDecoder.Decrypt("", 59277), resourceCulture);
            }
        }
        
        public static string LocalizedString02 {
            get {
                return SingletonHolder3635.GetString(ResourceManagerProvider.GetResourceManager(), StringResourceDecoder.Decrypt("", 61094), resourceCulture);
            }
        }
        
        public static string LocalizedString03 {
            get {
                return SingletonHolder3635.GetString(ResourceManagerProvider.GetResourceManager(), StringResourceDecoder.Decrypt("", 59731), resourceCulture);
            }
        }
        
        public static string LocalizedString04 {
            get {
                return SingletonHolder3635.GetString(ResourceManagerProvider.GetResourceManager(), StringResourceDecoder.Decrypt("", 61592), resourceCulture);
            }
        }
        
        public static string LocalizedString05 {
            get {
                return SingletonHolder3635.GetString(ResourceManagerProvider.GetResourceManager(), StringResourceDecoder.Decrypt("", 58248), resourceCulture);
            }
        }
        
        public static string LocalizedString06 {
            get {
                return SingletonHolder3635.GetString(ResourceManagerProvider.GetResourceManager(), StringResourceDecoder.Decrypt("", 63074), resourceCulture);
            }
        }
        
        public static string LocalizedString07 {
            get {
                return SingletonHolder3635.GetString(ResourceManagerProvider.GetResourceManager(), StringResourceDecoder.Decrypt("", 61562), resourceCulture);
            }
        }
        
        public static string LocalizedString08 {
            get {
                return SingletonHolder3635.GetString(ResourceManagerProvider.GetResourceManager(), StringResourceDecoder.Decrypt("", 58925), resourceCulture);
            }
        }
        
        public static string LocalizedString09 {
            get {
                return SingletonHolder3635.GetString(ResourceManagerProvider.GetResourceManager(), StringResourceDecoder.Decrypt("", 59915), resourceCulture);
            }
        }
        
        public static string LocalizedString10 {
            get {
                return SingletonHolder3635.GetString(ResourceManagerProvider.GetResourceManager(), StringResourceDecoder.Decrypt("", 61666), resourceCulture);
            }
        }
        
        public static string LocalizedString11 {
            get {
                return SingletonHolder3635.GetString(ResourceManagerProvider.GetResourceManager(), StringResourceDecoder.Decrypt("", 59593), resourceCulture);
            }
        }
        
        public static string LocalizedString12 {
            get {
                return SingletonHolder3635.GetString(ResourceManagerProvider.GetResourceManager(), StringResourceDecoder.Decrypt("", 63301), resourceCulture);
            }
        }
        
        public static string LocalizedString13 {
            get {
                return SingletonHolder3635.GetString(ResourceManagerProvider.GetResourceManager(), StringResourceDecoder.Decrypt("", 62125), resourceCulture);
            }
        }
        
        public static string LocalizedString14 {
            get {
                return SingletonHolder3635.GetString(ResourceManagerProvider.GetResourceManager(), StringResourceDecoder.Decrypt("", 60900), resourceCulture);
            }
        }
        
        public static string LocalizedString15 {
            get {
                return SingletonHolder3635.GetString(ResourceManagerProvider.GetResourceManager(), StringResourceDecoder.Decrypt("", 59222), resourceCulture);
            }
        }
        
        public static string LocalizedString16 {
            get {
                return SingletonHolder3635.GetString(ResourceManagerProvider.GetResourceManager(), StringResourceDecoder.Decrypt("", 61466), resourceCulture);
            }
        }
        
        public static string LocalizedString17 {
            get {
                return SingletonHolder3635.GetString(ResourceManagerProvider.GetResourceManager(), StringResourceDecoder.Decrypt("", 59966), resourceCulture);
            }
        }
        
        public static string LocalizedString18 {
            get {
                return SingletonHolder3635.GetString(ResourceManagerProvider.GetResourceManager(), StringResourceDecoder.Decrypt("", 58514), resourceCulture);
            }
        }
        
        public static string LocalizedString19 {
            get {
                return SingletonHolder3635.GetString(ResourceManagerProvider.GetResourceManager(), StringResourceDecoder.Decrypt("", 59243), resourceCulture);
            }
        }
        
        public static string LocalizedString20 {
            get {
                return SingletonHolder3635.GetString(ResourceManagerProvider.GetResourceManager(), StringResourceDecoder.Decrypt("", 58114), resourceCulture);
            }
        }
        
        public static string LocalizedString21 {
            get {
                return SingletonHolder3635.GetString(ResourceManagerProvider.GetResourceManager(), StringResourceDecoder.Decrypt("", 58490), resourceCulture);
            }
        }
        
        public static string LocalizedString22 {
            get {
                return SingletonHolder3635.GetString(ResourceManagerProvider.GetResourceManager(), StringResourceDecoder.Decrypt("", 62729), resourceCulture);
            }
        }
        
        public static string LocalizedString23 {
            get {
                return SingletonHolder3635.GetString(ResourceManagerProvider.GetResourceManager(), StringResourceDecoder.Decrypt("", 61312), resourceCulture);
            }
        }
        
        public static string LocalizedString24 {
            get {
                return SingletonHolder3635.GetString(ResourceManagerProvider.GetResourceManager(), StringResourceDecoder.Decrypt("", 60215), resourceCulture);
            }
        }
        
        public static string LocalizedString25 {
            get {
                return SingletonHolder3635.GetString(ResourceManagerProvider.GetResourceManager(), StringResourceDecoder.Decrypt("", 59980), resourceCulture);
            }
        }
        
        public static string LocalizedString26 {
            get {
                return SingletonHolder3635.GetString(ResourceManagerProvider.GetResourceManager(), StringResourceDecoder.Decrypt("", 61346), resourceCulture);
            }
        }
        
        public static string LocalizedString27 {
            get {
                return SingletonHolder3635.GetString(ResourceManagerProvider.GetResourceManager(), StringResourceDecoder.Decrypt("", 61273), resourceCulture);
            }
        }
        
        public static string LocalizedString28 {
            get {
                return SingletonHolder3635.GetString(ResourceManagerProvider.GetResourceManager(), StringResourceDecoder.Decrypt("", 57461), resourceCulture);
            }
        }
        
        public static string LocalizedString29 {
            get {
                return SingletonHolder3635.GetString(ResourceManagerProvider.GetResourceManager(), StringResourceDecoder.Decrypt("", 60853), resourceCulture);
            }
        }
        
        public static string LocalizedString30 {
            get {
                return SingletonHolder3635.GetString(ResourceManagerProvider.GetResourceManager(), StringResourceDecoder.Decrypt("", 63023), resourceCulture);
            }
        }
        
        public static string LocalizedString31 {
            get {
                return SingletonHolder3635.GetString(ResourceManagerProvider.GetResourceManager(), StringResourceDecoder.Decrypt("", 58617), resourceCulture);
            }
        }
        
        public static string LocalizedString32 {
            get {
                return SingletonHolder3635.GetString(ResourceManagerProvider.GetResourceManager(), StringResourceDecoder.Decrypt("", 63683), resourceCulture);
            }
        }
        
        public static string LocalizedString33 {
            get {
                return SingletonHolder3635.GetString(ResourceManagerProvider.GetResourceManager(), StringResourceDecoder.Decrypt("", 61487), resourceCulture);
            }
        }
        
        public static string LocalizedString34 {
            get {
                return SingletonHolder3635.GetString(ResourceManagerProvider.GetResourceManager(), StringResourceDecoder.Decrypt("", 63574), resourceCulture);
            }
        }
        
        public static string LocalizedString35 {
            get {
                return SingletonHolder3635.GetString(ResourceManagerProvider.GetResourceManager(), StringResourceDecoder.Decrypt("", 63368), resourceCulture);
            }
        }
        
        public static string LocalizedString36 {
            get {
                return SingletonHolder3635.GetString(ResourceManagerProvider.GetResourceManager(), StringResourceDecoder.Decrypt("", 57735), resourceCulture);
            }
        }
        
        public static string LocalizedString37 {
            get {
                return SingletonHolder3635.GetString(ResourceManagerProvider.GetResourceManager(), StringResourceDecoder.Decrypt("", 61130), resourceCulture);
            }
        }
        
        public static string LocalizedString38 {
            get {
                return SingletonHolder3635.GetString(ResourceManagerProvider.GetResourceManager(), StringResourceDecoder.Decrypt("", 60650), resourceCulture);
            }
        }
        
        public static string LocalizedString39 {
            get {
                return SingletonHolder3635.GetString(ResourceManagerProvider.GetResourceManager(), StringResourceDecoder.Decrypt("", 58945), resourceCulture);
            }
        }
        
        public static string LocalizedString40 {
            get {
                return SingletonHolder3635.GetString(ResourceManagerProvider.GetResourceManager(), StringResourceDecoder.Decrypt("", 62136), resourceCulture);
            }
        }
        
        public static string LocalizedString41 {
            get {
                return SingletonHolder3635.GetString(ResourceManagerProvider.GetResourceManager(), StringResourceDecoder.Decrypt("", 62386), resourceCulture);
            }
        }
        
        public static string LocalizedString42 {
            get {
                return SingletonHolder3635.GetString(ResourceManagerProvider.GetResourceManager(), StringResourceDecoder.Decrypt("", 63569), resourceCulture);
            }
        }
        
        public static string LocalizedString43 {
            get {
                return SingletonHolder3635.GetString(ResourceManagerProvider.GetResourceManager(), StringResourceDecoder.Decrypt("", 61482), resourceCulture);
            }
        }
        
        public static string LocalizedString44 {
            get {
                return SingletonHolder3635.GetString(ResourceManagerProvider.GetResourceManager(), StringResourceDecoder.Decrypt("", 62601), resourceCulture);
            }
        }
        
        public static string LocalizedString45 {
            get {
                return SingletonHolder3635.GetString(ResourceManagerProvider.GetResourceManager(), StringResourceDecoder.Decrypt("", 57693), resourceCulture);
            }
        }
    }
}
