namespace Talrotro.OfficeTools.DataModel.Properties {
    using System;
    
    
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "15.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Resources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Resources() {
        }
        
        /// <summary>
        ///   Returns the cached ResourceManager instance used by this class.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Talrotro.OfficeTools.DataModel.Properties.Resources", typeof(Resources).Assembly);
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
        
        /// <summary>
        ///   Looks up a localized string similar to Office.Tools.Export.BlissInitial.
        /// </summary>
        internal static string BLISS_BLP {
            get {
                return ResourceManager.GetString("BLISS_BLP", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to OfficeTools2007.AddInBlissEMS.OnInitialStartup.
        /// </summary>
        internal static string BLISS_EMS {
            get {
                return ResourceManager.GetString("BLISS_EMS", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to OfficeTools2007.AddInBlissEQS.OnInitialStartup.
        /// </summary>
        internal static string BLISS_EQS {
            get {
                return ResourceManager.GetString("BLISS_EQS", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Office.Tools.Export.BlissInitial.
        /// </summary>
        internal static string BLISS_LIST {
            get {
                return ResourceManager.GetString("BLISS_LIST", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to OfficeTools2007.AddInBlissNW.OnInitialStartup.
        /// </summary>
        internal static string BLISS_NW {
            get {
                return ResourceManager.GetString("BLISS_NW", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Office.Tools.Export.BlissInitial.
        /// </summary>
        internal static string BLISS_PORTFOLIO {
            get {
                return ResourceManager.GetString("BLISS_PORTFOLIO", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to return the function.
        /// </summary>
        internal static string CUSTOMIZE_BB_FUNC {
            get {
                return ResourceManager.GetString("CUSTOMIZE_BB_FUNC", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to C:\blp\help\AddIn.hlp.
        /// </summary>
        internal static string HelpFile {
            get {
                return ResourceManager.GetString("HelpFile", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to en-US.
        /// </summary>
        internal static string LanguageId {
            get {
                return ResourceManager.GetString("LanguageId", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to the online user guide address.
        /// </summary>
        internal static string OnlineHelpFile {
            get {
                return ResourceManager.GetString("OnlineHelpFile", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to NWRK&lt;go&gt;, PRTU.MT_LI&lt;GO&gt; and excel security spreadsheets1.
        /// </summary>
        internal static string SourceTalrotroBoorkmarks {
            get {
                return ResourceManager.GetString("SourceTalrotroBoorkmarks", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to MXWO Index, SPX Index, RTY Index, SX5E Index, BETU Index, NKY Index, HSI Index, TPX Index, WLTI Index, NDX Index, etc.W2000 Index, KOSPI Index, SPTSX Index.
        /// </summary>
        internal static string SourceEquityIndices {
            get {
                return ResourceManager.GetString("SourceEquityIndices", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Active open Workbook Workspace.
        /// </summary>
        internal static string SourceSpreadsheet {
            get {
                return ResourceManager.GetString("SourceSpreadsheet", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to TickerTypeList.xml.
        /// </summary>
        internal static string TicketTypeList {
            get {
                return ResourceManager.GetString("TicketTypeList", resourceCulture);
            }
        }
    }
}
