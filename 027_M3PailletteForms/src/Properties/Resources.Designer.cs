namespace M3PailletteForms.Properties {
    using System;

    /// <summary>
    /// Strongly typed access to Resources.resx: the language strings (ENG_00100...) and the button bitmaps.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Resources {

        private static global::System.Resources.ResourceManager resourceMan;

        internal Resources() {
        }

        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    resourceMan = new global::System.Resources.ResourceManager("M3PailletteForms.Properties.Resources", typeof(Resources).Assembly);
                }
                return resourceMan;
            }
        }

        internal static System.Drawing.Bitmap InsIncl {
            get {
                return ((System.Drawing.Bitmap)(ResourceManager.GetObject("InsIncl")));
            }
        }

        internal static System.Drawing.Bitmap piu {
            get {
                return ((System.Drawing.Bitmap)(ResourceManager.GetObject("piu")));
            }
        }
    }
}
