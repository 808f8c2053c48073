namespace AlriRo.Properties {
    using System.Drawing;
    using System.Resources;

    /// <summary>
    ///   The strongly-typed resource class of the forms' bitmaps (Resources.resx).
    /// </summary>
    internal class Resources {
        private static ResourceManager resourceMan;

        internal static ResourceManager ResourceManager {
            get {
                if (resourceMan == null) {
                    resourceMan = new ResourceManager("AlriRo.Properties.Resources", typeof(Resources).Assembly);
                }
                return resourceMan;
            }
        }

        internal static Bitmap back_64 { get { return (Bitmap)ResourceManager.GetObject("back_64"); } }
        internal static Bitmap backHover_64 { get { return (Bitmap)ResourceManager.GetObject("backHover_64"); } }
        internal static Bitmap Close2_64 { get { return (Bitmap)ResourceManager.GetObject("Close2_64"); } }
        internal static Bitmap Close64 { get { return (Bitmap)ResourceManager.GetObject("Close64"); } }
        internal static Bitmap CloseHover2_64 { get { return (Bitmap)ResourceManager.GetObject("CloseHover2_64"); } }
        internal static Bitmap Desktop { get { return (Bitmap)ResourceManager.GetObject("Desktop"); } }
        internal static Bitmap Focus { get { return (Bitmap)ResourceManager.GetObject("Focus"); } }
        internal static Bitmap GreenLight64 { get { return (Bitmap)ResourceManager.GetObject("GreenLight64"); } }
        internal static Bitmap logo { get { return (Bitmap)ResourceManager.GetObject("logo"); } }
        internal static Bitmap maximize_64 { get { return (Bitmap)ResourceManager.GetObject("maximize_64"); } }
        internal static Bitmap maximizeHover_64 { get { return (Bitmap)ResourceManager.GetObject("maximizeHover_64"); } }
        internal static Bitmap minimize_64 { get { return (Bitmap)ResourceManager.GetObject("minimize_64"); } }
        internal static Bitmap minimizeHover_64 { get { return (Bitmap)ResourceManager.GetObject("minimizeHover_64"); } }
        internal static Bitmap MyComputer { get { return (Bitmap)ResourceManager.GetObject("MyComputer"); } }
        internal static Bitmap Network { get { return (Bitmap)ResourceManager.GetObject("Network"); } }
        internal static Bitmap Ok64 { get { return (Bitmap)ResourceManager.GetObject("Ok64"); } }
        internal static Bitmap pendrive { get { return (Bitmap)ResourceManager.GetObject("pendrive"); } }
        internal static Bitmap RedLight64 { get { return (Bitmap)ResourceManager.GetObject("RedLight64"); } }
        internal static Bitmap restore_64 { get { return (Bitmap)ResourceManager.GetObject("restore_64"); } }
        internal static Bitmap restoreHover_64 { get { return (Bitmap)ResourceManager.GetObject("restoreHover_64"); } }
        internal static Bitmap RightArrow64 { get { return (Bitmap)ResourceManager.GetObject("RightArrow64"); } }
        internal static Bitmap Waiting { get { return (Bitmap)ResourceManager.GetObject("Waiting"); } }
    }
}
