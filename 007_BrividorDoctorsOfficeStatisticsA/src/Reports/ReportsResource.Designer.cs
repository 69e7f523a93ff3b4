namespace Brividor.DoctorsOffice.StatisticsAndReports.Reports {
    /// <summary>
    ///   Classe di risorse fortemente tipizzata per la ricerca di stringhe localizzate e così via.
    /// </summary>
    // Questa classe è stata generata automaticamente dalla classe StronglyTypedResourceBuilder.
    // tramite uno strumento quale ResGen o Visual Studio.
    // Per aggiungere o rimuovere un membro, modificare il file con estensione ResX e quindi eseguire nuovamente ResGen
    // con l'opzione /str oppure ricompilare il progetto VS.
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "16.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class ReportsResource {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal ReportsResource() {
        }
        
        /// <summary>
        ///   Restituisce la classe ResourceManager nella cache utilizzata da questa classe.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Brividor.DoctorsOffice.StatisticsAndReports.Reports.ReportsResource", typeof(ReportsResource).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   Esegue l'override della proprietà CurrentUICulture del thread corrente per tutte le
        ///   ricerche di risorse eseguite mediante questa classe di risorse fortemente tipizzata.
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
        
        internal static string AmountString {
            get {
                return ResourceManager.GetString("AmountString", resourceCulture);
            }
        }
        
        internal static string AppChart1String {
            get {
                return ResourceManager.GetString("AppChart1String", resourceCulture);
            }
        }
        
        internal static string AppFooterString {
            get {
                return ResourceManager.GetString("AppFooterString", resourceCulture);
            }
        }
        
        internal static string AppHeaderString {
            get {
                return ResourceManager.GetString("AppHeaderString", resourceCulture);
            }
        }
        
        internal static string AppTitleString {
            get {
                return ResourceManager.GetString("AppTitleString", resourceCulture);
            }
        }
        
        internal static string BillCharts1String {
            get {
                return ResourceManager.GetString("BillCharts1String", resourceCulture);
            }
        }
        
        internal static string BillsCodesString {
            get {
                return ResourceManager.GetString("BillsCodesString", resourceCulture);
            }
        }
        
        internal static string BillsFooterString {
            get {
                return ResourceManager.GetString("BillsFooterString", resourceCulture);
            }
        }
        
        internal static string BillsHeaderString {
            get {
                return ResourceManager.GetString("BillsHeaderString", resourceCulture);
            }
        }
        
        internal static string BillsSubTitleString {
            get {
                return ResourceManager.GetString("BillsSubTitleString", resourceCulture);
            }
        }
        
        internal static string BillsTitleString {
            get {
                return ResourceManager.GetString("BillsTitleString", resourceCulture);
            }
        }
        
        internal static string BirthDateString {
            get {
                return ResourceManager.GetString("BirthDateString", resourceCulture);
            }
        }
        
        internal static string CapString {
            get {
                return ResourceManager.GetString("CapString", resourceCulture);
            }
        }
        
        internal static string CodeString {
            get {
                return ResourceManager.GetString("CodeString", resourceCulture);
            }
        }
        
        internal static string CostString {
            get {
                return ResourceManager.GetString("CostString", resourceCulture);
            }
        }
        
        internal static string CountString {
            get {
                return ResourceManager.GetString("CountString", resourceCulture);
            }
        }
        
        internal static string DateString {
            get {
                return ResourceManager.GetString("DateString", resourceCulture);
            }
        }
        
        internal static string DescriptionString {
            get {
                return ResourceManager.GetString("DescriptionString", resourceCulture);
            }
        }
        
        internal static string DoctorString {
            get {
                return ResourceManager.GetString("DoctorString", resourceCulture);
            }
        }
        
        internal static string MinutesString {
            get {
                return ResourceManager.GetString("MinutesString", resourceCulture);
            }
        }
        
        internal static string MYString {
            get {
                return ResourceManager.GetString("MYString", resourceCulture);
            }
        }
        
        internal static string NameString {
            get {
                return ResourceManager.GetString("NameString", resourceCulture);
            }
        }
        
        internal static string NumberAndDateString {
            get {
                return ResourceManager.GetString("NumberAndDateString", resourceCulture);
            }
        }
        
        internal static string PatCapString {
            get {
                return ResourceManager.GetString("PatCapString", resourceCulture);
            }
        }
        
        internal static string PatChart1String {
            get {
                return ResourceManager.GetString("PatChart1String", resourceCulture);
            }
        }
        
        internal static string PatChart3String {
            get {
                return ResourceManager.GetString("PatChart3String", resourceCulture);
            }
        }
        
        internal static string PatChart4String {
            get {
                return ResourceManager.GetString("PatChart4String", resourceCulture);
            }
        }
        
        internal static string PatChart5String {
            get {
                return ResourceManager.GetString("PatChart5String", resourceCulture);
            }
        }
        
        internal static string PatChart6String {
            get {
                return ResourceManager.GetString("PatChart6String", resourceCulture);
            }
        }
        
        internal static string PatHeaderString {
            get {
                return ResourceManager.GetString("PatHeaderString", resourceCulture);
            }
        }
        
        internal static string PatientString {
            get {
                return ResourceManager.GetString("PatientString", resourceCulture);
            }
        }
        
        internal static string PatSexString {
            get {
                return ResourceManager.GetString("PatSexString", resourceCulture);
            }
        }
        
        internal static string PlaceString {
            get {
                return ResourceManager.GetString("PlaceString", resourceCulture);
            }
        }
        
        internal static string QuantityString {
            get {
                return ResourceManager.GetString("QuantityString", resourceCulture);
            }
        }
        
        internal static string SurnameString {
            get {
                return ResourceManager.GetString("SurnameString", resourceCulture);
            }
        }
        
        internal static string TasksChart1String {
            get {
                return ResourceManager.GetString("TasksChart1String", resourceCulture);
            }
        }
        
        internal static string TasksChart2String {
            get {
                return ResourceManager.GetString("TasksChart2String", resourceCulture);
            }
        }
        
        internal static string TasksChart3String {
            get {
                return ResourceManager.GetString("TasksChart3String", resourceCulture);
            }
        }
        
        internal static string TasksFooterString {
            get {
                return ResourceManager.GetString("TasksFooterString", resourceCulture);
            }
        }
        
        internal static string TasksHeadingString {
            get {
                return ResourceManager.GetString("TasksHeadingString", resourceCulture);
            }
        }
        
        internal static string TasksString {
            get {
                return ResourceManager.GetString("TasksString", resourceCulture);
            }
        }
        
        internal static string TasksTitleString {
            get {
                return ResourceManager.GetString("TasksTitleString", resourceCulture);
            }
        }
        
        internal static string TimeString {
            get {
                return ResourceManager.GetString("TimeString", resourceCulture);
            }
        }
        
        internal static string TotalString {
            get {
                return ResourceManager.GetString("TotalString", resourceCulture);
            }
        }
        
        internal static string TownString {
            get {
                return ResourceManager.GetString("TownString", resourceCulture);
            }
        }
        
        internal static string WeekDayString {
            get {
                return ResourceManager.GetString("WeekDayString", resourceCulture);
            }
        }
    }
}
