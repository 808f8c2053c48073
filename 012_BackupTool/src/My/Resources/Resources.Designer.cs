namespace BackupTool.My.Resources {
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::Microsoft.VisualBasic.CompilerServices.StandardModuleAttribute()]
    [global::Microsoft.VisualBasic.HideModuleNameAttribute()]
    internal sealed class Resources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("BackupTool.Resources", typeof(Resources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        internal static string _100 {
            get {
                return ResourceManager.GetString("_100", resourceCulture);
            }
        }
        
        internal static string _101 {
            get {
                return ResourceManager.GetString("_101", resourceCulture);
            }
        }
        
        internal static string _102 {
            get {
                return ResourceManager.GetString("_102", resourceCulture);
            }
        }
        
        internal static string _103 {
            get {
                return ResourceManager.GetString("_103", resourceCulture);
            }
        }
        
        internal static string _104 {
            get {
                return ResourceManager.GetString("_104", resourceCulture);
            }
        }
        
        internal static string _105 {
            get {
                return ResourceManager.GetString("_105", resourceCulture);
            }
        }
        
        internal static string _106 {
            get {
                return ResourceManager.GetString("_106", resourceCulture);
            }
        }
        
        internal static string _107 {
            get {
                return ResourceManager.GetString("_107", resourceCulture);
            }
        }
        
        internal static string _108 {
            get {
                return ResourceManager.GetString("_108", resourceCulture);
            }
        }
        
        internal static string _109 {
            get {
                return ResourceManager.GetString("_109", resourceCulture);
            }
        }
        
        internal static string _110 {
            get {
                return ResourceManager.GetString("_110", resourceCulture);
            }
        }
        
        internal static string _111 {
            get {
                return ResourceManager.GetString("_111", resourceCulture);
            }
        }
        
        internal static string _112 {
            get {
                return ResourceManager.GetString("_112", resourceCulture);
            }
        }
        
        internal static string _113 {
            get {
                return ResourceManager.GetString("_113", resourceCulture);
            }
        }
        
        internal static string _114 {
            get {
                return ResourceManager.GetString("_114", resourceCulture);
            }
        }
        
        internal static string _115 {
            get {
                return ResourceManager.GetString("_115", resourceCulture);
            }
        }
        
        internal static string _116 {
            get {
                return ResourceManager.GetString("_116", resourceCulture);
            }
        }
        
        internal static string _117 {
            get {
                return ResourceManager.GetString("_117", resourceCulture);
            }
        }
        
        internal static string _118 {
            get {
                return ResourceManager.GetString("_118", resourceCulture);
            }
        }
        
        internal static string _119 {
            get {
                return ResourceManager.GetString("_119", resourceCulture);
            }
        }
        
        internal static string _120 {
            get {
                return ResourceManager.GetString("_120", resourceCulture);
            }
        }
        
        internal static string _121 {
            get {
                return ResourceManager.GetString("_121", resourceCulture);
            }
        }
        
        internal static string _122 {
            get {
                return ResourceManager.GetString("_122", resourceCulture);
            }
        }
        
        internal static string _123 {
            get {
                return ResourceManager.GetString("_123", resourceCulture);
            }
        }
        
        internal static string _124 {
            get {
                return ResourceManager.GetString("_124", resourceCulture);
            }
        }
        
        internal static string _125 {
            get {
                return ResourceManager.GetString("_125", resourceCulture);
            }
        }
        
        internal static string _126 {
            get {
                return ResourceManager.GetString("_126", resourceCulture);
            }
        }
        
        internal static string _127 {
            get {
                return ResourceManager.GetString("_127", resourceCulture);
            }
        }
        
        internal static string _128 {
            get {
                return ResourceManager.GetString("_128", resourceCulture);
            }
        }
        
        internal static string _129 {
            get {
                return ResourceManager.GetString("_129", resourceCulture);
            }
        }
        
        internal static string _130 {
            get {
                return ResourceManager.GetString("_130", resourceCulture);
            }
        }
        
        internal static string _131 {
            get {
                return ResourceManager.GetString("_131", resourceCulture);
            }
        }
        
        internal static string _132 {
            get {
                return ResourceManager.GetString("_132", resourceCulture);
            }
        }
        
        internal static string _200 {
            get {
                return ResourceManager.GetString("_200", resourceCulture);
            }
        }
        
        internal static string _201 {
            get {
                return ResourceManager.GetString("_201", resourceCulture);
            }
        }
        
        internal static string _202 {
            get {
                return ResourceManager.GetString("_202", resourceCulture);
            }
        }
        
        internal static string _203 {
            get {
                return ResourceManager.GetString("_203", resourceCulture);
            }
        }
        
        internal static string _204 {
            get {
                return ResourceManager.GetString("_204", resourceCulture);
            }
        }
        
        internal static string _205 {
            get {
                return ResourceManager.GetString("_205", resourceCulture);
            }
        }
        
        internal static string _206 {
            get {
                return ResourceManager.GetString("_206", resourceCulture);
            }
        }
        
        internal static string _207 {
            get {
                return ResourceManager.GetString("_207", resourceCulture);
            }
        }
        
        internal static string _208 {
            get {
                return ResourceManager.GetString("_208", resourceCulture);
            }
        }
        
        internal static string _209 {
            get {
                return ResourceManager.GetString("_209", resourceCulture);
            }
        }
        
        internal static string _210 {
            get {
                return ResourceManager.GetString("_210", resourceCulture);
            }
        }
        
        internal static string _211 {
            get {
                return ResourceManager.GetString("_211", resourceCulture);
            }
        }
        
        internal static string _212 {
            get {
                return ResourceManager.GetString("_212", resourceCulture);
            }
        }
        
        internal static string _213 {
            get {
                return ResourceManager.GetString("_213", resourceCulture);
            }
        }
        
        internal static string _214 {
            get {
                return ResourceManager.GetString("_214", resourceCulture);
            }
        }
        
        internal static string _215 {
            get {
                return ResourceManager.GetString("_215", resourceCulture);
            }
        }
        
        internal static string _216 {
            get {
                return ResourceManager.GetString("_216", resourceCulture);
            }
        }
        
        internal static string _217 {
            get {
                return ResourceManager.GetString("_217", resourceCulture);
            }
        }
        
        internal static string _218 {
            get {
                return ResourceManager.GetString("_218", resourceCulture);
            }
        }
        
        internal static string _219 {
            get {
                return ResourceManager.GetString("_219", resourceCulture);
            }
        }
        
        internal static string _220 {
            get {
                return ResourceManager.GetString("_220", resourceCulture);
            }
        }
        
        internal static string _221 {
            get {
                return ResourceManager.GetString("_221", resourceCulture);
            }
        }
        
        internal static string _222 {
            get {
                return ResourceManager.GetString("_222", resourceCulture);
            }
        }
        
        internal static string _223 {
            get {
                return ResourceManager.GetString("_223", resourceCulture);
            }
        }
        
        internal static string _224 {
            get {
                return ResourceManager.GetString("_224", resourceCulture);
            }
        }
        
        internal static string _225 {
            get {
                return ResourceManager.GetString("_225", resourceCulture);
            }
        }
        
        internal static string _226 {
            get {
                return ResourceManager.GetString("_226", resourceCulture);
            }
        }
        
        internal static string _227 {
            get {
                return ResourceManager.GetString("_227", resourceCulture);
            }
        }
        
        internal static string _228 {
            get {
                return ResourceManager.GetString("_228", resourceCulture);
            }
        }
        
        internal static string _229 {
            get {
                return ResourceManager.GetString("_229", resourceCulture);
            }
        }
        
        internal static string _230 {
            get {
                return ResourceManager.GetString("_230", resourceCulture);
            }
        }
        
        internal static string _231 {
            get {
                return ResourceManager.GetString("_231", resourceCulture);
            }
        }
        
        internal static string _232 {
            get {
                return ResourceManager.GetString("_232", resourceCulture);
            }
        }
        
        internal static string _300 {
            get {
                return ResourceManager.GetString("_300", resourceCulture);
            }
        }
        
        internal static string _301 {
            get {
                return ResourceManager.GetString("_301", resourceCulture);
            }
        }
        
        internal static string _302 {
            get {
                return ResourceManager.GetString("_302", resourceCulture);
            }
        }
        
        internal static string _303 {
            get {
                return ResourceManager.GetString("_303", resourceCulture);
            }
        }
        
        internal static string _304 {
            get {
                return ResourceManager.GetString("_304", resourceCulture);
            }
        }
        
        internal static string _305 {
            get {
                return ResourceManager.GetString("_305", resourceCulture);
            }
        }
        
        internal static string _306 {
            get {
                return ResourceManager.GetString("_306", resourceCulture);
            }
        }
        
        internal static string _307 {
            get {
                return ResourceManager.GetString("_307", resourceCulture);
            }
        }
        
        internal static string _308 {
            get {
                return ResourceManager.GetString("_308", resourceCulture);
            }
        }
        
        internal static string _309 {
            get {
                return ResourceManager.GetString("_309", resourceCulture);
            }
        }
        
        internal static string _310 {
            get {
                return ResourceManager.GetString("_310", resourceCulture);
            }
        }
        
        internal static string _311 {
            get {
                return ResourceManager.GetString("_311", resourceCulture);
            }
        }
        
        internal static string _312 {
            get {
                return ResourceManager.GetString("_312", resourceCulture);
            }
        }
        
        internal static string _313 {
            get {
                return ResourceManager.GetString("_313", resourceCulture);
            }
        }
        
        internal static string _314 {
            get {
                return ResourceManager.GetString("_314", resourceCulture);
            }
        }
        
        internal static string _315 {
            get {
                return ResourceManager.GetString("_315", resourceCulture);
            }
        }
        
        internal static string _316 {
            get {
                return ResourceManager.GetString("_316", resourceCulture);
            }
        }
        
        internal static string _317 {
            get {
                return ResourceManager.GetString("_317", resourceCulture);
            }
        }
        
        internal static string _318 {
            get {
                return ResourceManager.GetString("_318", resourceCulture);
            }
        }
        
        internal static string _319 {
            get {
                return ResourceManager.GetString("_319", resourceCulture);
            }
        }
        
        internal static string _320 {
            get {
                return ResourceManager.GetString("_320", resourceCulture);
            }
        }
        
        internal static string _321 {
            get {
                return ResourceManager.GetString("_321", resourceCulture);
            }
        }
        
        internal static string _322 {
            get {
                return ResourceManager.GetString("_322", resourceCulture);
            }
        }
        
        internal static string _323 {
            get {
                return ResourceManager.GetString("_323", resourceCulture);
            }
        }
        
        internal static string _324 {
            get {
                return ResourceManager.GetString("_324", resourceCulture);
            }
        }
        
        internal static string _325 {
            get {
                return ResourceManager.GetString("_325", resourceCulture);
            }
        }
        
        internal static string _326 {
            get {
                return ResourceManager.GetString("_326", resourceCulture);
            }
        }
        
        internal static string _327 {
            get {
                return ResourceManager.GetString("_327", resourceCulture);
            }
        }
        
        internal static string _328 {
            get {
                return ResourceManager.GetString("_328", resourceCulture);
            }
        }
        
        internal static string _329 {
            get {
                return ResourceManager.GetString("_329", resourceCulture);
            }
        }
        
        internal static string _330 {
            get {
                return ResourceManager.GetString("_330", resourceCulture);
            }
        }
        
        internal static string _331 {
            get {
                return ResourceManager.GetString("_331", resourceCulture);
            }
        }
        
        internal static string _332 {
            get {
                return ResourceManager.GetString("_332", resourceCulture);
            }
        }
        
        internal static string _400 {
            get {
                return ResourceManager.GetString("_400", resourceCulture);
            }
        }
        
        internal static string _401 {
            get {
                return ResourceManager.GetString("_401", resourceCulture);
            }
        }
        
        internal static string _402 {
            get {
                return ResourceManager.GetString("_402", resourceCulture);
            }
        }
        
        internal static string _403 {
            get {
                return ResourceManager.GetString("_403", resourceCulture);
            }
        }
        
        internal static string _404 {
            get {
                return ResourceManager.GetString("_404", resourceCulture);
            }
        }
        
        internal static string _405 {
            get {
                return ResourceManager.GetString("_405", resourceCulture);
            }
        }
        
        internal static string _406 {
            get {
                return ResourceManager.GetString("_406", resourceCulture);
            }
        }
        
        internal static string _407 {
            get {
                return ResourceManager.GetString("_407", resourceCulture);
            }
        }
        
        internal static string _408 {
            get {
                return ResourceManager.GetString("_408", resourceCulture);
            }
        }
        
        internal static string _409 {
            get {
                return ResourceManager.GetString("_409", resourceCulture);
            }
        }
        
        internal static string _410 {
            get {
                return ResourceManager.GetString("_410", resourceCulture);
            }
        }
        
        internal static string _411 {
            get {
                return ResourceManager.GetString("_411", resourceCulture);
            }
        }
        
        internal static string _412 {
            get {
                return ResourceManager.GetString("_412", resourceCulture);
            }
        }
        
        internal static string _413 {
            get {
                return ResourceManager.GetString("_413", resourceCulture);
            }
        }
        
        internal static string _414 {
            get {
                return ResourceManager.GetString("_414", resourceCulture);
            }
        }
        
        internal static string _415 {
            get {
                return ResourceManager.GetString("_415", resourceCulture);
            }
        }
        
        internal static string _416 {
            get {
                return ResourceManager.GetString("_416", resourceCulture);
            }
        }
        
        internal static string _417 {
            get {
                return ResourceManager.GetString("_417", resourceCulture);
            }
        }
        
        internal static string _418 {
            get {
                return ResourceManager.GetString("_418", resourceCulture);
            }
        }
        
        internal static string _419 {
            get {
                return ResourceManager.GetString("_419", resourceCulture);
            }
        }
        
        internal static string _420 {
            get {
                return ResourceManager.GetString("_420", resourceCulture);
            }
        }
        
        internal static string _421 {
            get {
                return ResourceManager.GetString("_421", resourceCulture);
            }
        }
        
        internal static string _422 {
            get {
                return ResourceManager.GetString("_422", resourceCulture);
            }
        }
        
        internal static string _423 {
            get {
                return ResourceManager.GetString("_423", resourceCulture);
            }
        }
        
        internal static string _424 {
            get {
                return ResourceManager.GetString("_424", resourceCulture);
            }
        }
        
        internal static string _425 {
            get {
                return ResourceManager.GetString("_425", resourceCulture);
            }
        }
        
        internal static string _426 {
            get {
                return ResourceManager.GetString("_426", resourceCulture);
            }
        }
        
        internal static string _427 {
            get {
                return ResourceManager.GetString("_427", resourceCulture);
            }
        }
        
        internal static string _428 {
            get {
                return ResourceManager.GetString("_428", resourceCulture);
            }
        }
        
        internal static string _429 {
            get {
                return ResourceManager.GetString("_429", resourceCulture);
            }
        }
        
        internal static string _430 {
            get {
                return ResourceManager.GetString("_430", resourceCulture);
            }
        }
        
        internal static string _431 {
            get {
                return ResourceManager.GetString("_431", resourceCulture);
            }
        }
        
        internal static string _432 {
            get {
                return ResourceManager.GetString("_432", resourceCulture);
            }
        }
        
        internal static string _500 {
            get {
                return ResourceManager.GetString("_500", resourceCulture);
            }
        }
        
        internal static string _501 {
            get {
                return ResourceManager.GetString("_501", resourceCulture);
            }
        }
        
        internal static string _502 {
            get {
                return ResourceManager.GetString("_502", resourceCulture);
            }
        }
        
        internal static string _503 {
            get {
                return ResourceManager.GetString("_503", resourceCulture);
            }
        }
        
        internal static string _504 {
            get {
                return ResourceManager.GetString("_504", resourceCulture);
            }
        }
        
        internal static string _505 {
            get {
                return ResourceManager.GetString("_505", resourceCulture);
            }
        }
        
        internal static string _506 {
            get {
                return ResourceManager.GetString("_506", resourceCulture);
            }
        }
        
        internal static string _507 {
            get {
                return ResourceManager.GetString("_507", resourceCulture);
            }
        }
        
        internal static string _508 {
            get {
                return ResourceManager.GetString("_508", resourceCulture);
            }
        }
        
        internal static string _509 {
            get {
                return ResourceManager.GetString("_509", resourceCulture);
            }
        }
        
        internal static string _510 {
            get {
                return ResourceManager.GetString("_510", resourceCulture);
            }
        }
        
        internal static string _511 {
            get {
                return ResourceManager.GetString("_511", resourceCulture);
            }
        }
        
        internal static string _512 {
            get {
                return ResourceManager.GetString("_512", resourceCulture);
            }
        }
        
        internal static string _513 {
            get {
                return ResourceManager.GetString("_513", resourceCulture);
            }
        }
        
        internal static string _514 {
            get {
                return ResourceManager.GetString("_514", resourceCulture);
            }
        }
        
        internal static string _515 {
            get {
                return ResourceManager.GetString("_515", resourceCulture);
            }
        }
        
        internal static string _516 {
            get {
                return ResourceManager.GetString("_516", resourceCulture);
            }
        }
        
        internal static string _517 {
            get {
                return ResourceManager.GetString("_517", resourceCulture);
            }
        }
        
        internal static string _518 {
            get {
                return ResourceManager.GetString("_518", resourceCulture);
            }
        }
        
        internal static string _519 {
            get {
                return ResourceManager.GetString("_519", resourceCulture);
            }
        }
        
        internal static string _520 {
            get {
                return ResourceManager.GetString("_520", resourceCulture);
            }
        }
        
        internal static string _521 {
            get {
                return ResourceManager.GetString("_521", resourceCulture);
            }
        }
        
        internal static string _522 {
            get {
                return ResourceManager.GetString("_522", resourceCulture);
            }
        }
        
        internal static string _523 {
            get {
                return ResourceManager.GetString("_523", resourceCulture);
            }
        }
        
        internal static string _524 {
            get {
                return ResourceManager.GetString("_524", resourceCulture);
            }
        }
        
        internal static string _525 {
            get {
                return ResourceManager.GetString("_525", resourceCulture);
            }
        }
        
        internal static string _526 {
            get {
                return ResourceManager.GetString("_526", resourceCulture);
            }
        }
        
        internal static string _527 {
            get {
                return ResourceManager.GetString("_527", resourceCulture);
            }
        }
        
        internal static string _528 {
            get {
                return ResourceManager.GetString("_528", resourceCulture);
            }
        }
        
        internal static string _529 {
            get {
                return ResourceManager.GetString("_529", resourceCulture);
            }
        }
        
        internal static string _530 {
            get {
                return ResourceManager.GetString("_530", resourceCulture);
            }
        }
        
        internal static string _531 {
            get {
                return ResourceManager.GetString("_531", resourceCulture);
            }
        }
        
        internal static string _532 {
            get {
                return ResourceManager.GetString("_532", resourceCulture);
            }
        }
    }
}
