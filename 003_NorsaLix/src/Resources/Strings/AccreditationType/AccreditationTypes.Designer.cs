namespace NorsaLix.Resources.Strings.AccreditationType {
    /// <summary>
    ///  Resource for accreditation types
    /// </summary>
    // Ce type a été généré automatiquement par la classe StronglyTypedResourceBuilder
    // à l'aide d'un outil, tel que ResGen ou Visual Studio.
    // Pour ajouter ou supprimer un membre, modifiez votre fichier .ResX, puis réexécutez ResGen
    // avec l'option /str ou régénérez votre projet VS.
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Build.Tasks.StronglyTypedResourceBuilder", "15.1.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public class AccreditationTypes {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal AccreditationTypes() {
        }
        
        /// <summary>
        ///   Returns the cached ResourceManager instance used by this class.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("NorsaLix.Resources.Strings.AccreditationType.AccreditationTypes", typeof(AccreditationTypes).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   Overrides the current thread's CurrentUICulture property for all
        ///   resource lookups using this strongly typed resource class.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }

        internal static string A2la {
            get {
                return ResourceManager.GetString("A2la", resourceCulture);
            }
        }
        
        internal static string Aa {
            get {
                return ResourceManager.GetString("Aa", resourceCulture);
            }
        }
        
        internal static string Accredia {
            get {
                return ResourceManager.GetString("Accredia", resourceCulture);
            }
        }
        
        internal static string Anab {
            get {
                return ResourceManager.GetString("Anab", resourceCulture);
            }
        }
        
        internal static string Ansi {
            get {
                return ResourceManager.GetString("Ansi", resourceCulture);
            }
        }
        
        internal static string Atcg {
            get {
                return ResourceManager.GetString("Atcg", resourceCulture);
            }
        }
        
        internal static string Ats {
            get {
                return ResourceManager.GetString("Ats", resourceCulture);
            }
        }
        
        internal static string Bas {
            get {
                return ResourceManager.GetString("Bas", resourceCulture);
            }
        }
        
        internal static string Belac {
            get {
                return ResourceManager.GetString("Belac", resourceCulture);
            }
        }
        
        internal static string Boa {
            get {
                return ResourceManager.GetString("Boa", resourceCulture);
            }
        }
        
        internal static string Bsca {
            get {
                return ResourceManager.GetString("Bsca", resourceCulture);
            }
        }
        
        internal static string Cai {
            get {
                return ResourceManager.GetString("Cai", resourceCulture);
            }
        }
        
        internal static string Cgcre {
            get {
                return ResourceManager.GetString("Cgcre", resourceCulture);
            }
        }
        
        internal static string Cnas {
            get {
                return ResourceManager.GetString("Cnas", resourceCulture);
            }
        }
        
        internal static string Cofrac {
            get {
                return ResourceManager.GetString("Cofrac", resourceCulture);
            }
        }
        
        internal static string CofracEssai {
            get {
                return ResourceManager.GetString("CofracEssai", resourceCulture);
            }
        }
        
        internal static string CysCysab {
            get {
                return ResourceManager.GetString("CysCysab", resourceCulture);
            }
        }
        
        internal static string Da {
            get {
                return ResourceManager.GetString("Da", resourceCulture);
            }
        }
        
        internal static string Dac {
            get {
                return ResourceManager.GetString("Dac", resourceCulture);
            }
        }
        
        internal static string Dak {
            get {
                return ResourceManager.GetString("Dak", resourceCulture);
            }
        }
        
        internal static string Dakks {
            get {
                return ResourceManager.GetString("Dakks", resourceCulture);
            }
        }
        
        internal static string Danak {
            get {
                return ResourceManager.GetString("Danak", resourceCulture);
            }
        }
        
        internal static string Dsm {
            get {
                return ResourceManager.GetString("Dsm", resourceCulture);
            }
        }
        
        internal static string Eak {
            get {
                return ResourceManager.GetString("Eak", resourceCulture);
            }
        }
        
        internal static string Eca {
            get {
                return ResourceManager.GetString("Eca", resourceCulture);
            }
        }
        
        internal static string Egac {
            get {
                return ResourceManager.GetString("Egac", resourceCulture);
            }
        }
        
        internal static string Ema {
            get {
                return ResourceManager.GetString("Ema", resourceCulture);
            }
        }
        
        internal static string Enac {
            get {
                return ResourceManager.GetString("Enac", resourceCulture);
            }
        }
        
        internal static string Esyd {
            get {
                return ResourceManager.GetString("Esyd", resourceCulture);
            }
        }
        
        internal static string Finas {
            get {
                return ResourceManager.GetString("Finas", resourceCulture);
            }
        }
        
        internal static string Haa {
            get {
                return ResourceManager.GetString("Haa", resourceCulture);
            }
        }
        
        internal static string Hkas {
            get {
                return ResourceManager.GetString("Hkas", resourceCulture);
            }
        }
        
        internal static string IaJapan {
            get {
                return ResourceManager.GetString("IaJapan", resourceCulture);
            }
        }
        
        internal static string Iarm {
            get {
                return ResourceManager.GetString("Iarm", resourceCulture);
            }
        }
        
        internal static string Ias {
            get {
                return ResourceManager.GetString("Ias", resourceCulture);
            }
        }
        
        internal static string Inab {
            get {
                return ResourceManager.GetString("Inab", resourceCulture);
            }
        }
        
        internal static string Inn {
            get {
                return ResourceManager.GetString("Inn", resourceCulture);
            }
        }
        
        internal static string Ipac {
            get {
                return ResourceManager.GetString("Ipac", resourceCulture);
            }
        }
        
        internal static string Isac {
            get {
                return ResourceManager.GetString("Isac", resourceCulture);
            }
        }
        
        internal static string Jab {
            get {
                return ResourceManager.GetString("Jab", resourceCulture);
            }
        }
        
        internal static string JasAnz {
            get {
                return ResourceManager.GetString("JasAnz", resourceCulture);
            }
        }
        
        internal static string Jasc {
            get {
                return ResourceManager.GetString("Jasc", resourceCulture);
            }
        }
        
        internal static string Jipdec {
            get {
                return ResourceManager.GetString("Jipdec", resourceCulture);
            }
        }
        
        internal static string Kab {
            get {
                return ResourceManager.GetString("Kab", resourceCulture);
            }
        }
        
        internal static string Kenas {
            get {
                return ResourceManager.GetString("Kenas", resourceCulture);
            }
        }
        
        internal static string La {
            get {
                return ResourceManager.GetString("La", resourceCulture);
            }
        }
        
        internal static string Latak {
            get {
                return ResourceManager.GetString("Latak", resourceCulture);
            }
        }
        
        internal static string Mauritas {
            get {
                return ResourceManager.GetString("Mauritas", resourceCulture);
            }
        }
        
        internal static string Na {
            get {
                return ResourceManager.GetString("Na", resourceCulture);
            }
        }
        
        internal static string Naa {
            get {
                return ResourceManager.GetString("Naa", resourceCulture);
            }
        }
        
        internal static string Nabcb {
            get {
                return ResourceManager.GetString("Nabcb", resourceCulture);
            }
        }
        
        internal static string Nabl {
            get {
                return ResourceManager.GetString("Nabl", resourceCulture);
            }
        }
        
        internal static string NabMalta {
            get {
                return ResourceManager.GetString("NabMalta", resourceCulture);
            }
        }
        
        internal static string Naci {
            get {
                return ResourceManager.GetString("Naci", resourceCulture);
            }
        }
        
        internal static string Nah {
            get {
                return ResourceManager.GetString("Nah", resourceCulture);
            }
        }
        
        internal static string Nca {
            get {
                return ResourceManager.GetString("Nca", resourceCulture);
            }
        }
        
        internal static string None {
            get {
                return ResourceManager.GetString("None", resourceCulture);
            }
        }
        
        internal static string Nsc {
            get {
                return ResourceManager.GetString("Nsc", resourceCulture);
            }
        }
        
        internal static string Oaa {
            get {
                return ResourceManager.GetString("Oaa", resourceCulture);
            }
        }
        
        internal static string Olas {
            get {
                return ResourceManager.GetString("Olas", resourceCulture);
            }
        }
        
        internal static string Onac {
            get {
                return ResourceManager.GetString("Onac", resourceCulture);
            }
        }
        
        internal static string Oua {
            get {
                return ResourceManager.GetString("Oua", resourceCulture);
            }
        }
        
        internal static string Pab {
            get {
                return ResourceManager.GetString("Pab", resourceCulture);
            }
        }
        
        internal static string Pca {
            get {
                return ResourceManager.GetString("Pca", resourceCulture);
            }
        }
        
        internal static string Pnac {
            get {
                return ResourceManager.GetString("Pnac", resourceCulture);
            }
        }
        
        internal static string Renar {
            get {
                return ResourceManager.GetString("Renar", resourceCulture);
            }
        }
        
        internal static string Rva {
            get {
                return ResourceManager.GetString("Rva", resourceCulture);
            }
        }
        
        internal static string Sa {
            get {
                return ResourceManager.GetString("Sa", resourceCulture);
            }
        }
        
        internal static string Sac {
            get {
                return ResourceManager.GetString("Sac", resourceCulture);
            }
        }
        
        internal static string Sadcas {
            get {
                return ResourceManager.GetString("Sadcas", resourceCulture);
            }
        }
        
        internal static string Sae {
            get {
                return ResourceManager.GetString("Sae", resourceCulture);
            }
        }
        
        internal static string Sanas {
            get {
                return ResourceManager.GetString("Sanas", resourceCulture);
            }
        }
        
        internal static string Sas {
            get {
                return ResourceManager.GetString("Sas", resourceCulture);
            }
        }
        
        internal static string Scc {
            get {
                return ResourceManager.GetString("Scc", resourceCulture);
            }
        }
        
        internal static string Scs {
            get {
                return ResourceManager.GetString("Scs", resourceCulture);
            }
        }
        
        internal static string Semac {
            get {
                return ResourceManager.GetString("Semac", resourceCulture);
            }
        }
        
        internal static string Slab {
            get {
                return ResourceManager.GetString("Slab", resourceCulture);
            }
        }
        
        internal static string Snas {
            get {
                return ResourceManager.GetString("Snas", resourceCulture);
            }
        }
        
        internal static string StcIs {
            get {
                return ResourceManager.GetString("StcIs", resourceCulture);
            }
        }
        
        internal static string Swedac {
            get {
                return ResourceManager.GetString("Swedac", resourceCulture);
            }
        }
        
        internal static string Taf {
            get {
                return ResourceManager.GetString("Taf", resourceCulture);
            }
        }
        
        internal static string Tunac {
            get {
                return ResourceManager.GetString("Tunac", resourceCulture);
            }
        }
        
        internal static string Turkak {
            get {
                return ResourceManager.GetString("Turkak", resourceCulture);
            }
        }
        
        internal static string Ukas {
            get {
                return ResourceManager.GetString("Ukas", resourceCulture);
            }
        }
    }
}
