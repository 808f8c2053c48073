// Stand-in for part of the Elegant.Ui WinForms ribbon library (third-party, served by no registry):
// themes and saved ribbon state. Written from the calls that 017_EvvaRio makes.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.IO.IsolatedStorage;
using System.Windows.Forms;

namespace Elegant.Ui
{
    public enum Product { Ribbon }

    public enum EmbeddedTheme { Office2007Blue, Office2007Black, Office2007Silver, Office2007Aqua, Office2003, Office2010Blue, Office2010Black, Office2010Silver }

    /// <summary>The theme loaded for a product.</summary>
    public class ThemeName
    {
        public ThemeName(EmbeddedTheme theme) { EmbeddedTheme = theme; }
        public EmbeddedTheme EmbeddedTheme { get; }
    }

    /// <summary>Loads a theme per product; the controls paint with the current theme's colours.</summary>
    public static class SkinManager
    {
        private static readonly Dictionary<Product, EmbeddedTheme> themes = new Dictionary<Product, EmbeddedTheme>();

        public static ThemeName GetCurrentThemeName(Product product)
        {
            EmbeddedTheme theme;
            return new ThemeName(themes.TryGetValue(product, out theme) ? theme : EmbeddedTheme.Office2010Blue);
        }

        public static void LoadEmbeddedTheme(EmbeddedTheme theme, Product product)
        {
            themes[product] = theme;
            foreach (Form form in Application.OpenForms)
                form.Invalidate(true);
        }

        /// <summary>Background, face and text colours of the current ribbon theme.</summary>
        internal static Color Back { get { return Palette()[0]; } }
        internal static Color Face { get { return Palette()[1]; } }
        internal static Color Fore { get { return Palette()[2]; } }

        private static Color[] Palette()
        {
            switch (GetCurrentThemeName(Product.Ribbon).EmbeddedTheme)
            {
                case EmbeddedTheme.Office2010Black:
                case EmbeddedTheme.Office2007Black: return new[] { Color.FromArgb(64, 64, 64), Color.FromArgb(96, 96, 96), Color.White };
                case EmbeddedTheme.Office2010Silver:
                case EmbeddedTheme.Office2007Silver: return new[] { Color.FromArgb(225, 228, 232), Color.FromArgb(245, 246, 247), Color.Black };
                case EmbeddedTheme.Office2003: return new[] { SystemColors.Control, SystemColors.ControlLightLight, SystemColors.ControlText };
                case EmbeddedTheme.Office2007Aqua: return new[] { Color.FromArgb(200, 230, 240), Color.FromArgb(235, 248, 252), Color.Black };
                default: return new[] { Color.FromArgb(207, 221, 238), Color.FromArgb(233, 240, 250), Color.Black };
            }
        }
    }

    /// <summary>Saves the ribbons' quick access toolbars (the names of their controls) to isolated storage.</summary>
    public static class PersistentStateManager
    {
        internal const string FileName = "Elegant.Ui.PersistentState.txt";
        internal static readonly List<WeakReference> Ribbons = new List<WeakReference>();

        public static void SaveToIsolatedStorageForDomain()
        {
            using (IsolatedStorageFile store = IsolatedStorageFile.GetUserStoreForDomain())
            using (StreamWriter writer = new StreamWriter(new IsolatedStorageFileStream(FileName, FileMode.Create, store)))
            {
                foreach (WeakReference r in Ribbons)
                {
                    Ribbon ribbon = r.Target as Ribbon;
                    if (ribbon == null || ribbon.IsDisposed)
                        continue;
                    writer.Write(ribbon.Name);
                    foreach (System.Windows.Forms.Control c in ribbon.QuickAccessToolbarControls)
                        writer.Write("\t" + c.Name);
                    writer.WriteLine();
                }
            }
        }
    }
}
