namespace DictionaryManager {
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "2.0.0.0")]
    internal class TDMString {
        // Generated class contains string resource value look-up code.
        private static global::System.Resources.ResourceManager resourceMan;
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        /// <summary>
        ///   Constructs a new instance of the TDMString class.
        /// </summary>
        internal TDMString() {
        }
        
        /// <summary>
        ///   Returns the cached ResourceManager instance used by this class.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if ((TDMString.resourceMan == null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("DictionaryManager.TDMString", typeof(TDMString).Assembly);
                    TDMString.resourceMan = temp;
                }
                return TDMString.resourceMan;
            }
        }
        /// <summary>
        ///   Overrides the current thread's CurrentUICulture property for all
        ///   resource lookups using this strongly typed resource class.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return TDMString.resourceCulture;
            }
            set {
                TDMString.resourceCulture = value;
            }
        }
        internal static string _1 {
            get {
                return ResourceManager.GetString("1", resourceCulture);
            }
        }
        internal static string _2 {
            get {
                return ResourceManager.GetString("2", resourceCulture);
            }
        }
        internal static string _3 {
            get {
                return ResourceManager.GetString("3", resourceCulture);
            }
        }
        internal static string _4 {
            get {
                return ResourceManager.GetString("4", resourceCulture);
            }
        }
        internal static string _5 {
            get {
                return ResourceManager.GetString("5", resourceCulture);
            }
        }
        internal static string _6 {
            get {
                return ResourceManager.GetString("6", resourceCulture);
            }
        }
        internal static string _7 {
            get {
                return ResourceManager.GetString("7", resourceCulture);
            }
        }
        internal static string TDMMessage1 {
            get {
                return ResourceManager.GetString("TDMMessage1", resourceCulture);
            }
        }
        internal static string TDMMessage10 {
            get {
                return ResourceManager.GetString("TDMMessage10", resourceCulture);
            }
        }
        internal static string TDMMessage100 {
            get {
                return ResourceManager.GetString("TDMMessage100", resourceCulture);
            }
        }
        internal static string TDMMessage101 {
            get {
                return ResourceManager.GetString("TDMMessage101", resourceCulture);
            }
        }
        internal static string TDMMessage102 {
            get {
                return ResourceManager.GetString("TDMMessage102", resourceCulture);
            }
        }
        internal static string TDMMessage103 {
            get {
                return ResourceManager.GetString("TDMMessage103", resourceCulture);
            }
        }
        internal static string TDMMessage104 {
            get {
                return ResourceManager.GetString("TDMMessage104", resourceCulture);
            }
        }
        internal static string TDMMessage105 {
            get {
                return ResourceManager.GetString("TDMMessage105", resourceCulture);
            }
        }
        internal static string TDMMessage106 {
            get {
                return ResourceManager.GetString("TDMMessage106", resourceCulture);
            }
        }
        internal static string TDMMessage107 {
            get {
                return ResourceManager.GetString("TDMMessage107", resourceCulture);
            }
        }
        internal static string TDMMessage108 {
            get {
                return ResourceManager.GetString("TDMMessage108", resourceCulture);
            }
        }
        internal static string TDMMessage109 {
            get {
                return ResourceManager.GetString("TDMMessage109", resourceCulture);
            }
        }
        internal static string TDMMessage11 {
            get {
                return ResourceManager.GetString("TDMMessage11", resourceCulture);
            }
        }
        internal static string TDMMessage110 {
            get {
                return ResourceManager.GetString("TDMMessage110", resourceCulture);
            }
        }
        internal static string TDMMessage111 {
            get {
                return ResourceManager.GetString("TDMMessage111", resourceCulture);
            }
        }
        internal static string TDMMessage112 {
            get {
                return ResourceManager.GetString("TDMMessage112", resourceCulture);
            }
        }
        internal static string TDMMessage113 {
            get {
                return ResourceManager.GetString("TDMMessage113", resourceCulture);
            }
        }
        internal static string TDMMessage114 {
            get {
                return ResourceManager.GetString("TDMMessage114", resourceCulture);
            }
        }
        internal static string TDMMessage115 {
            get {
                return ResourceManager.GetString("TDMMessage115", resourceCulture);
            }
        }
        internal static string TDMMessage116 {
            get {
                return ResourceManager.GetString("TDMMessage116", resourceCulture);
            }
        }
        internal static string TDMMessage117 {
            get {
                return ResourceManager.GetString("TDMMessage117", resourceCulture);
            }
        }
        internal static string TDMMessage118 {
            get {
                return ResourceManager.GetString("TDMMessage118", resourceCulture);
            }
        }
        internal static string TDMMessage119 {
            get {
                return ResourceManager.GetString("TDMMessage119", resourceCulture);
            }
        }
        internal static string TDMMessage12 {
            get {
                return ResourceManager.GetString("TDMMessage12", resourceCulture);
            }
        }
        internal static string TDMMessage120 {
            get {
                return ResourceManager.GetString("TDMMessage120", resourceCulture);
            }
        }
        internal static string TDMMessage121 {
            get {
                return ResourceManager.GetString("TDMMessage121", resourceCulture);
            }
        }
        internal static string TDMMessage122 {
            get {
                return ResourceManager.GetString("TDMMessage122", resourceCulture);
            }
        }
        internal static string TDMMessage123 {
            get {
                return ResourceManager.GetString("TDMMessage123", resourceCulture);
            }
        }
        internal static string TDMMessage124 {
            get {
                return ResourceManager.GetString("TDMMessage124", resourceCulture);
            }
        }
        internal static string TDMMessage125 {
            get {
                return ResourceManager.GetString("TDMMessage125", resourceCulture);
            }
        }
        internal static string TDMMessage126 {
            get {
                return ResourceManager.GetString("TDMMessage126", resourceCulture);
            }
        }
        internal static string TDMMessage127 {
            get {
                return ResourceManager.GetString("TDMMessage127", resourceCulture);
            }
        }
        internal static string TDMMessage128 {
            get {
                return ResourceManager.GetString("TDMMessage128", resourceCulture);
            }
        }
        internal static string TDMMessage129 {
            get {
                return ResourceManager.GetString("TDMMessage129", resourceCulture);
            }
        }
        internal static string TDMMessage13 {
            get {
                return ResourceManager.GetString("TDMMessage13", resourceCulture);
            }
        }
        internal static string TDMMessage130 {
            get {
                return ResourceManager.GetString("TDMMessage130", resourceCulture);
            }
        }
        internal static string TDMMessage131 {
            get {
                return ResourceManager.GetString("TDMMessage131", resourceCulture);
            }
        }
        internal static string TDMMessage132 {
            get {
                return ResourceManager.GetString("TDMMessage132", resourceCulture);
            }
        }
        internal static string TDMMessage133 {
            get {
                return ResourceManager.GetString("TDMMessage133", resourceCulture);
            }
        }
        internal static string TDMMessage134 {
            get {
                return ResourceManager.GetString("TDMMessage134", resourceCulture);
            }
        }
        internal static string TDMMessage135 {
            get {
                return ResourceManager.GetString("TDMMessage135", resourceCulture);
            }
        }
        internal static string TDMMessage136 {
            get {
                return ResourceManager.GetString("TDMMessage136", resourceCulture);
            }
        }
        internal static string TDMMessage137 {
            get {
                return ResourceManager.GetString("TDMMessage137", resourceCulture);
            }
        }
        internal static string TDMMessage138 {
            get {
                return ResourceManager.GetString("TDMMessage138", resourceCulture);
            }
        }
        internal static string TDMMessage139 {
            get {
                return ResourceManager.GetString("TDMMessage139", resourceCulture);
            }
        }
        internal static string TDMMessage14 {
            get {
                return ResourceManager.GetString("TDMMessage14", resourceCulture);
            }
        }
        internal static string TDMMessage140 {
            get {
                return ResourceManager.GetString("TDMMessage140", resourceCulture);
            }
        }
        internal static string TDMMessage141 {
            get {
                return ResourceManager.GetString("TDMMessage141", resourceCulture);
            }
        }
        internal static string TDMMessage142 {
            get {
                return ResourceManager.GetString("TDMMessage142", resourceCulture);
            }
        }
        internal static string TDMMessage143 {
            get {
                return ResourceManager.GetString("TDMMessage143", resourceCulture);
            }
        }
        internal static string TDMMessage144 {
            get {
                return ResourceManager.GetString("TDMMessage144", resourceCulture);
            }
        }
        internal static string TDMMessage145 {
            get {
                return ResourceManager.GetString("TDMMessage145", resourceCulture);
            }
        }
        internal static string TDMMessage146 {
            get {
                return ResourceManager.GetString("TDMMessage146", resourceCulture);
            }
        }
        internal static string TDMMessage147 {
            get {
                return ResourceManager.GetString("TDMMessage147", resourceCulture);
            }
        }
        internal static string TDMMessage148 {
            get {
                return ResourceManager.GetString("TDMMessage148", resourceCulture);
            }
        }
        internal static string TDMMessage149 {
            get {
                return ResourceManager.GetString("TDMMessage149", resourceCulture);
            }
        }
        internal static string TDMMessage15 {
            get {
                return ResourceManager.GetString("TDMMessage15", resourceCulture);
            }
        }
        internal static string TDMMessage150 {
            get {
                return ResourceManager.GetString("TDMMessage150", resourceCulture);
            }
        }
        internal static string TDMMessage151 {
            get {
                return ResourceManager.GetString("TDMMessage151", resourceCulture);
            }
        }
        internal static string TDMMessage152 {
            get {
                return ResourceManager.GetString("TDMMessage152", resourceCulture);
            }
        }
        internal static string TDMMessage153 {
            get {
                return ResourceManager.GetString("TDMMessage153", resourceCulture);
            }
        }
        internal static string TDMMessage154 {
            get {
                return ResourceManager.GetString("TDMMessage154", resourceCulture);
            }
        }
        internal static string TDMMessage155 {
            get {
                return ResourceManager.GetString("TDMMessage155", resourceCulture);
            }
        }
        internal static string TDMMessage156 {
            get {
                return ResourceManager.GetString("TDMMessage156", resourceCulture);
            }
        }
        internal static string TDMMessage157 {
            get {
                return ResourceManager.GetString("TDMMessage157", resourceCulture);
            }
        }
        internal static string TDMMessage158 {
            get {
                return ResourceManager.GetString("TDMMessage158", resourceCulture);
            }
        }
        internal static string TDMMessage159 {
            get {
                return ResourceManager.GetString("TDMMessage159", resourceCulture);
            }
        }
        internal static string TDMMessage16 {
            get {
                return ResourceManager.GetString("TDMMessage16", resourceCulture);
            }
        }
        internal static string TDMMessage160 {
            get {
                return ResourceManager.GetString("TDMMessage160", resourceCulture);
            }
        }
        internal static string TDMMessage161 {
            get {
                return ResourceManager.GetString("TDMMessage161", resourceCulture);
            }
        }
        internal static string TDMMessage162 {
            get {
                return ResourceManager.GetString("TDMMessage162", resourceCulture);
            }
        }
        internal static string TDMMessage163 {
            get {
                return ResourceManager.GetString("TDMMessage163", resourceCulture);
            }
        }
        internal static string TDMMessage164 {
            get {
                return ResourceManager.GetString("TDMMessage164", resourceCulture);
            }
        }
        internal static string TDMMessage165 {
            get {
                return ResourceManager.GetString("TDMMessage165", resourceCulture);
            }
        }
        internal static string TDMMessage166 {
            get {
                return ResourceManager.GetString("TDMMessage166", resourceCulture);
            }
        }
        internal static string TDMMessage167 {
            get {
                return ResourceManager.GetString("TDMMessage167", resourceCulture);
            }
        }
        internal static string TDMMessage168 {
            get {
                return ResourceManager.GetString("TDMMessage168", resourceCulture);
            }
        }
        internal static string TDMMessage169 {
            get {
                return ResourceManager.GetString("TDMMessage169", resourceCulture);
            }
        }
        internal static string TDMMessage17 {
            get {
                return ResourceManager.GetString("TDMMessage17", resourceCulture);
            }
        }
        internal static string TDMMessage170 {
            get {
                return ResourceManager.GetString("TDMMessage170", resourceCulture);
            }
        }
        internal static string TDMMessage171 {
            get {
                return ResourceManager.GetString("TDMMessage171", resourceCulture);
            }
        }
        internal static string TDMMessage172 {
            get {
                return ResourceManager.GetString("TDMMessage172", resourceCulture);
            }
        }
        internal static string TDMMessage173 {
            get {
                return ResourceManager.GetString("TDMMessage173", resourceCulture);
            }
        }
        internal static string TDMMessage174 {
            get {
                return ResourceManager.GetString("TDMMessage174", resourceCulture);
            }
        }
        internal static string TDMMessage175 {
            get {
                return ResourceManager.GetString("TDMMessage175", resourceCulture);
            }
        }
        internal static string TDMMessage176 {
            get {
                return ResourceManager.GetString("TDMMessage176", resourceCulture);
            }
        }
        internal static string TDMMessage177 {
            get {
                return ResourceManager.GetString("TDMMessage177", resourceCulture);
            }
        }
        internal static string TDMMessage178 {
            get {
                return ResourceManager.GetString("TDMMessage178", resourceCulture);
            }
        }
        internal static string TDMMessage179 {
            get {
                return ResourceManager.GetString("TDMMessage179", resourceCulture);
            }
        }
        internal static string TDMMessage18 {
            get {
                return ResourceManager.GetString("TDMMessage18", resourceCulture);
            }
        }
        internal static string TDMMessage180 {
            get {
                return ResourceManager.GetString("TDMMessage180", resourceCulture);
            }
        }
        internal static string TDMMessage181 {
            get {
                return ResourceManager.GetString("TDMMessage181", resourceCulture);
            }
        }
        internal static string TDMMessage182 {
            get {
                return ResourceManager.GetString("TDMMessage182", resourceCulture);
            }
        }
        internal static string TDMMessage183 {
            get {
                return ResourceManager.GetString("TDMMessage183", resourceCulture);
            }
        }
        internal static string TDMMessage184 {
            get {
                return ResourceManager.GetString("TDMMessage184", resourceCulture);
            }
        }
        internal static string TDMMessage185 {
            get {
                return ResourceManager.GetString("TDMMessage185", resourceCulture);
            }
        }
        internal static string TDMMessage186 {
            get {
                return ResourceManager.GetString("TDMMessage186", resourceCulture);
            }
        }
        internal static string TDMMessage187 {
            get {
                return ResourceManager.GetString("TDMMessage187", resourceCulture);
            }
        }
        internal static string TDMMessage188 {
            get {
                return ResourceManager.GetString("TDMMessage188", resourceCulture);
            }
        }
        internal static string TDMMessage189 {
            get {
                return ResourceManager.GetString("TDMMessage189", resourceCulture);
            }
        }
        internal static string TDMMessage19 {
            get {
                return ResourceManager.GetString("TDMMessage19", resourceCulture);
            }
        }
        internal static string TDMMessage190 {
            get {
                return ResourceManager.GetString("TDMMessage190", resourceCulture);
            }
        }
        internal static string TDMMessage192 {
            get {
                return ResourceManager.GetString("TDMMessage192", resourceCulture);
            }
        }
        internal static string TDMMessage193 {
            get {
                return ResourceManager.GetString("TDMMessage193", resourceCulture);
            }
        }
        internal static string TDMMessage195 {
            get {
                return ResourceManager.GetString("TDMMessage195", resourceCulture);
            }
        }
        internal static string TDMMessage196 {
            get {
                return ResourceManager.GetString("TDMMessage196", resourceCulture);
            }
        }
        internal static string TDMMessage197 {
            get {
                return ResourceManager.GetString("TDMMessage197", resourceCulture);
            }
        }
        internal static string TDMMessage198 {
            get {
                return ResourceManager.GetString("TDMMessage198", resourceCulture);
            }
        }
        internal static string TDMMessage2 {
            get {
                return ResourceManager.GetString("TDMMessage2", resourceCulture);
            }
        }
        internal static string TDMMessage20 {
            get {
                return ResourceManager.GetString("TDMMessage20", resourceCulture);
            }
        }
        internal static string TDMMessage200 {
            get {
                return ResourceManager.GetString("TDMMessage200", resourceCulture);
            }
        }
        internal static string TDMMessage201 {
            get {
                return ResourceManager.GetString("TDMMessage201", resourceCulture);
            }
        }
        internal static string TDMMessage202 {
            get {
                return ResourceManager.GetString("TDMMessage202", resourceCulture);
            }
        }
        internal static string TDMMessage203 {
            get {
                return ResourceManager.GetString("TDMMessage203", resourceCulture);
            }
        }
        internal static string TDMMessage204 {
            get {
                return ResourceManager.GetString("TDMMessage204", resourceCulture);
            }
        }
        internal static string TDMMessage205 {
            get {
                return ResourceManager.GetString("TDMMessage205", resourceCulture);
            }
        }
        internal static string TDMMessage206 {
            get {
                return ResourceManager.GetString("TDMMessage206", resourceCulture);
            }
        }
        internal static string TDMMessage207 {
            get {
                return ResourceManager.GetString("TDMMessage207", resourceCulture);
            }
        }
        internal static string TDMMessage208 {
            get {
                return ResourceManager.GetString("TDMMessage208", resourceCulture);
            }
        }
        internal static string TDMMessage209 {
            get {
                return ResourceManager.GetString("TDMMessage209", resourceCulture);
            }
        }
        internal static string TDMMessage21 {
            get {
                return ResourceManager.GetString("TDMMessage21", resourceCulture);
            }
        }
        internal static string TDMMessage210 {
            get {
                return ResourceManager.GetString("TDMMessage210", resourceCulture);
            }
        }
        internal static string TDMMessage211 {
            get {
                return ResourceManager.GetString("TDMMessage211", resourceCulture);
            }
        }
        internal static string TDMMessage22 {
            get {
                return ResourceManager.GetString("TDMMessage22", resourceCulture);
            }
        }
        internal static string TDMMessage23 {
            get {
                return ResourceManager.GetString("TDMMessage23", resourceCulture);
            }
        }
        internal static string TDMMessage24 {
            get {
                return ResourceManager.GetString("TDMMessage24", resourceCulture);
            }
        }
        internal static string TDMMessage25 {
            get {
                return ResourceManager.GetString("TDMMessage25", resourceCulture);
            }
        }
        internal static string TDMMessage26 {
            get {
                return ResourceManager.GetString("TDMMessage26", resourceCulture);
            }
        }
        internal static string TDMMessage27 {
            get {
                return ResourceManager.GetString("TDMMessage27", resourceCulture);
            }
        }
        internal static string TDMMessage28 {
            get {
                return ResourceManager.GetString("TDMMessage28", resourceCulture);
            }
        }
        internal static string TDMMessage29 {
            get {
                return ResourceManager.GetString("TDMMessage29", resourceCulture);
            }
        }
        internal static string TDMMessage3 {
            get {
                return ResourceManager.GetString("TDMMessage3", resourceCulture);
            }
        }
        internal static string TDMMessage30 {
            get {
                return ResourceManager.GetString("TDMMessage30", resourceCulture);
            }
        }
        internal static string TDMMessage31 {
            get {
                return ResourceManager.GetString("TDMMessage31", resourceCulture);
            }
        }
        internal static string TDMMessage32 {
            get {
                return ResourceManager.GetString("TDMMessage32", resourceCulture);
            }
        }
        internal static string TDMMessage33 {
            get {
                return ResourceManager.GetString("TDMMessage33", resourceCulture);
            }
        }
        internal static string TDMMessage34 {
            get {
                return ResourceManager.GetString("TDMMessage34", resourceCulture);
            }
        }
        internal static string TDMMessage35 {
            get {
                return ResourceManager.GetString("TDMMessage35", resourceCulture);
            }
        }
        internal static string TDMMessage36 {
            get {
                return ResourceManager.GetString("TDMMessage36", resourceCulture);
            }
        }
        internal static string TDMMessage37 {
            get {
                return ResourceManager.GetString("TDMMessage37", resourceCulture);
            }
        }
        internal static string TDMMessage38 {
            get {
                return ResourceManager.GetString("TDMMessage38", resourceCulture);
            }
        }
        internal static string TDMMessage39 {
            get {
                return ResourceManager.GetString("TDMMessage39", resourceCulture);
            }
        }
        internal static string TDMMessage4 {
            get {
                return ResourceManager.GetString("TDMMessage4", resourceCulture);
            }
        }
        internal static string TDMMessage40 {
            get {
                return ResourceManager.GetString("TDMMessage40", resourceCulture);
            }
        }
        internal static string TDMMessage41 {
            get {
                return ResourceManager.GetString("TDMMessage41", resourceCulture);
            }
        }
        internal static string TDMMessage42 {
            get {
                return ResourceManager.GetString("TDMMessage42", resourceCulture);
            }
        }
        internal static string TDMMessage43 {
            get {
                return ResourceManager.GetString("TDMMessage43", resourceCulture);
            }
        }
        internal static string TDMMessage44 {
            get {
                return ResourceManager.GetString("TDMMessage44", resourceCulture);
            }
        }
        internal static string TDMMessage45 {
            get {
                return ResourceManager.GetString("TDMMessage45", resourceCulture);
            }
        }
        internal static string TDMMessage46 {
            get {
                return ResourceManager.GetString("TDMMessage46", resourceCulture);
            }
        }
        internal static string TDMMessage47 {
            get {
                return ResourceManager.GetString("TDMMessage47", resourceCulture);
            }
        }
        internal static string TDMMessage48 {
            get {
                return ResourceManager.GetString("TDMMessage48", resourceCulture);
            }
        }
        internal static string TDMMessage49 {
            get {
                return ResourceManager.GetString("TDMMessage49", resourceCulture);
            }
        }
        internal static string TDMMessage5 {
            get {
                return ResourceManager.GetString("TDMMessage5", resourceCulture);
            }
        }
        internal static string TDMMessage50 {
            get {
                return ResourceManager.GetString("TDMMessage50", resourceCulture);
            }
        }
        internal static string TDMMessage51 {
            get {
                return ResourceManager.GetString("TDMMessage51", resourceCulture);
            }
        }
        internal static string TDMMessage52 {
            get {
                return ResourceManager.GetString("TDMMessage52", resourceCulture);
            }
        }
        internal static string TDMMessage53 {
            get {
                return ResourceManager.GetString("TDMMessage53", resourceCulture);
            }
        }
        internal static string TDMMessage54 {
            get {
                return ResourceManager.GetString("TDMMessage54", resourceCulture);
            }
        }
        internal static string TDMMessage55 {
            get {
                return ResourceManager.GetString("TDMMessage55", resourceCulture);
            }
        }
        internal static string TDMMessage56 {
            get {
                return ResourceManager.GetString("TDMMessage56", resourceCulture);
            }
        }
        internal static string TDMMessage57 {
            get {
                return ResourceManager.GetString("TDMMessage57", resourceCulture);
            }
        }
        internal static string TDMMessage58 {
            get {
                return ResourceManager.GetString("TDMMessage58", resourceCulture);
            }
        }
        internal static string TDMMessage59 {
            get {
                return ResourceManager.GetString("TDMMessage59", resourceCulture);
            }
        }
        internal static string TDMMessage6 {
            get {
                return ResourceManager.GetString("TDMMessage6", resourceCulture);
            }
        }
        internal static string TDMMessage60 {
            get {
                return ResourceManager.GetString("TDMMessage60", resourceCulture);
            }
        }
        internal static string TDMMessage61 {
            get {
                return ResourceManager.GetString("TDMMessage61", resourceCulture);
            }
        }
        internal static string TDMMessage62 {
            get {
                return ResourceManager.GetString("TDMMessage62", resourceCulture);
            }
        }
        internal static string TDMMessage63 {
            get {
                return ResourceManager.GetString("TDMMessage63", resourceCulture);
            }
        }
        internal static string TDMMessage64 {
            get {
                return ResourceManager.GetString("TDMMessage64", resourceCulture);
            }
        }
        internal static string TDMMessage65 {
            get {
                return ResourceManager.GetString("TDMMessage65", resourceCulture);
            }
        }
        internal static string TDMMessage66 {
            get {
                return ResourceManager.GetString("TDMMessage66", resourceCulture);
            }
        }
        internal static string TDMMessage67 {
            get {
                return ResourceManager.GetString("TDMMessage67", resourceCulture);
            }
        }
        internal static string TDMMessage68 {
            get {
                return ResourceManager.GetString("TDMMessage68", resourceCulture);
            }
        }
        internal static string TDMMessage69 {
            get {
                return ResourceManager.GetString("TDMMessage69", resourceCulture);
            }
        }
        internal static string TDMMessage7 {
            get {
                return ResourceManager.GetString("TDMMessage7", resourceCulture);
            }
        }
        internal static string TDMMessage70 {
            get {
                return ResourceManager.GetString("TDMMessage70", resourceCulture);
            }
        }
        internal static string TDMMessage71 {
            get {
                return ResourceManager.GetString("TDMMessage71", resourceCulture);
            }
        }
        internal static string TDMMessage72 {
            get {
                return ResourceManager.GetString("TDMMessage72", resourceCulture);
            }
        }
        internal static string TDMMessage73 {
            get {
                return ResourceManager.GetString("TDMMessage73", resourceCulture);
            }
        }
        internal static string TDMMessage74 {
            get {
                return ResourceManager.GetString("TDMMessage74", resourceCulture);
            }
        }
        internal static string TDMMessage75 {
            get {
                return ResourceManager.GetString("TDMMessage75", resourceCulture);
            }
        }
        internal static string TDMMessage76 {
            get {
                return ResourceManager.GetString("TDMMessage76", resourceCulture);
            }
        }
        internal static string TDMMessage77 {
            get {
                return ResourceManager.GetString("TDMMessage77", resourceCulture);
            }
        }
        internal static string TDMMessage78 {
            get {
                return ResourceManager.GetString("TDMMessage78", resourceCulture);
            }
        }
        internal static string TDMMessage79 {
            get {
                return ResourceManager.GetString("TDMMessage79", resourceCulture);
            }
        }
        internal static string TDMMessage8 {
            get {
                return ResourceManager.GetString("TDMMessage8", resourceCulture);
            }
        }
        internal static string TDMMessage80 {
            get {
                return ResourceManager.GetString("TDMMessage80", resourceCulture);
            }
        }
        internal static string TDMMessage81 {
            get {
                return ResourceManager.GetString("TDMMessage81", resourceCulture);
            }
        }
        internal static string TDMMessage82 {
            get {
                return ResourceManager.GetString("TDMMessage82", resourceCulture);
            }
        }
        internal static string TDMMessage83 {
            get {
                return ResourceManager.GetString("TDMMessage83", resourceCulture);
            }
        }
        internal static string TDMMessage84 {
            get {
                return ResourceManager.GetString("TDMMessage84", resourceCulture);
            }
        }
        internal static string TDMMessage85 {
            get {
                return ResourceManager.GetString("TDMMessage85", resourceCulture);
            }
        }
        internal static string TDMMessage86 {
            get {
                return ResourceManager.GetString("TDMMessage86", resourceCulture);
            }
        }
        internal static string TDMMessage87 {
            get {
                return ResourceManager.GetString("TDMMessage87", resourceCulture);
            }
        }
        internal static string TDMMessage88 {
            get {
                return ResourceManager.GetString("TDMMessage88", resourceCulture);
            }
        }
        internal static string TDMMessage89 {
            get {
                return ResourceManager.GetString("TDMMessage89", resourceCulture);
            }
        }
        internal static string TDMMessage9 {
            get {
                return ResourceManager.GetString("TDMMessage9", resourceCulture);
            }
        }
        internal static string TDMMessage90 {
            get {
                return ResourceManager.GetString("TDMMessage90", resourceCulture);
            }
        }
        internal static string TDMMessage91 {
            get {
                return ResourceManager.GetString("TDMMessage91", resourceCulture);
            }
        }
        internal static string TDMMessage92 {
            get {
                return ResourceManager.GetString("TDMMessage92", resourceCulture);
            }
        }
        internal static string TDMMessage93 {
            get {
                return ResourceManager.GetString("TDMMessage93", resourceCulture);
            }
        }
        internal static string TDMMessage94 {
            get {
                return ResourceManager.GetString("TDMMessage94", resourceCulture);
            }
        }
        internal static string TDMMessage95 {
            get {
                return ResourceManager.GetString("TDMMessage95", resourceCulture);
            }
        }
        internal static string TDMMessage96 {
            get {
                return ResourceManager.GetString("TDMMessage96", resourceCulture);
            }
        }
        internal static string TDMMessage97 {
            get {
                return ResourceManager.GetString("TDMMessage97", resourceCulture);
            }
        }
        internal static string TDMMessage98 {
            get {
                return ResourceManager.GetString("TDMMessage98", resourceCulture);
            }
        }
        internal static string TDMMessage99 {
            get {
                return ResourceManager.GetString("TDMMessage99", resourceCulture);
            }
        }
        internal static string TDMSubDictName1 {
            get {
                return ResourceManager.GetString("TDMSubDictName1", resourceCulture);
            }
        }
        internal static string TDMSubDictName10 {
            get {
                return ResourceManager.GetString("TDMSubDictName10", resourceCulture);
            }
        }
        internal static string TDMSubDictName11 {
            get {
                return ResourceManager.GetString("TDMSubDictName11", resourceCulture);
            }
        }
        internal static string TDMSubDictName12 {
            get {
                return ResourceManager.GetString("TDMSubDictName12", resourceCulture);
            }
        }
        internal static string TDMSubDictName13 {
            get {
                return ResourceManager.GetString("TDMSubDictName13", resourceCulture);
            }
        }
        internal static string TDMSubDictName14 {
            get {
                return ResourceManager.GetString("TDMSubDictName14", resourceCulture);
            }
        }
        internal static string TDMSubDictName15 {
            get {
                return ResourceManager.GetString("TDMSubDictName15", resourceCulture);
            }
        }
        internal static string TDMSubDictName16 {
            get {
                return ResourceManager.GetString("TDMSubDictName16", resourceCulture);
            }
        }
        internal static string TDMSubDictName17 {
            get {
                return ResourceManager.GetString("TDMSubDictName17", resourceCulture);
            }
        }
        internal static string TDMSubDictName18 {
            get {
                return ResourceManager.GetString("TDMSubDictName18", resourceCulture);
            }
        }
        internal static string TDMSubDictName19 {
            get {
                return ResourceManager.GetString("TDMSubDictName19", resourceCulture);
            }
        }
        internal static string TDMSubDictName2 {
            get {
                return ResourceManager.GetString("TDMSubDictName2", resourceCulture);
            }
        }
        internal static string TDMSubDictName20 {
            get {
                return ResourceManager.GetString("TDMSubDictName20", resourceCulture);
            }
        }
        internal static string TDMSubDictName3 {
            get {
                return ResourceManager.GetString("TDMSubDictName3", resourceCulture);
            }
        }
        internal static string TDMSubDictName4 {
            get {
                return ResourceManager.GetString("TDMSubDictName4", resourceCulture);
            }
        }
        internal static string TDMSubDictName5 {
            get {
                return ResourceManager.GetString("TDMSubDictName5", resourceCulture);
            }
        }
        internal static string TDMSubDictName6 {
            get {
                return ResourceManager.GetString("TDMSubDictName6", resourceCulture);
            }
        }
        internal static string TDMSubDictName7 {
            get {
                return ResourceManager.GetString("TDMSubDictName7", resourceCulture);
            }
        }
        internal static string TDMSubDictName8 {
            get {
                return ResourceManager.GetString("TDMSubDictName8", resourceCulture);
            }
        }
        internal static string TDMSubDictName9 {
            get {
                return ResourceManager.GetString("TDMSubDictName9", resourceCulture);
            }
        }
    }
}
