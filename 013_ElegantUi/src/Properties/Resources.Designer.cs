namespace Elegant.Ui.Properties
{
    using System.Drawing;
    using System.Globalization;
    using System.Resources;

    /// <summary>
    /// The library's bitmaps (Resources.resx beside this file). ResourceManager here is the
    /// library's System.Resources shadow, so they load through ThemeResourceManager.
    /// </summary>
    internal class Resources
    {
        private static ResourceManager resourceMan;
        private static CultureInfo resourceCulture;

        internal static ResourceManager ResourceManager
        {
            get
            {
                if (resourceMan == null)
                    resourceMan = new ResourceManager("Elegant.Ui.Properties.Resources", typeof(Resources).Assembly);
                return resourceMan;
            }
        }

        internal static CultureInfo Culture
        {
            get { return resourceCulture; }
            set { resourceCulture = value; }
        }

        internal static Bitmap BVCheckBoxCheckedDisabled
        {
            get { return (Bitmap)ResourceManager.GetObject("BVCheckBoxCheckedDisabled", resourceCulture); }
        }

        internal static Bitmap BVCheckBoxCheckedHovered
        {
            get { return (Bitmap)ResourceManager.GetObject("BVCheckBoxCheckedHovered", resourceCulture); }
        }

        internal static Bitmap BVCheckBoxCheckedNormal
        {
            get { return (Bitmap)ResourceManager.GetObject("BVCheckBoxCheckedNormal", resourceCulture); }
        }

        internal static Bitmap BVCheckBoxChecking
        {
            get { return (Bitmap)ResourceManager.GetObject("BVCheckBoxChecking", resourceCulture); }
        }

        internal static Bitmap BVCheckBoxDeterminating
        {
            get { return (Bitmap)ResourceManager.GetObject("BVCheckBoxDeterminating", resourceCulture); }
        }

        internal static Bitmap BVCheckBoxDisabled
        {
            get { return (Bitmap)ResourceManager.GetObject("BVCheckBoxDisabled", resourceCulture); }
        }

        internal static Bitmap BVCheckBoxHovered
        {
            get { return (Bitmap)ResourceManager.GetObject("BVCheckBoxHovered", resourceCulture); }
        }

        internal static Bitmap BVCheckBoxIndeterminated
        {
            get { return (Bitmap)ResourceManager.GetObject("BVCheckBoxIndeterminated", resourceCulture); }
        }

        internal static Bitmap BVCheckBoxIndeterminatedDisabled
        {
            get { return (Bitmap)ResourceManager.GetObject("BVCheckBoxIndeterminatedDisabled", resourceCulture); }
        }

        internal static Bitmap BVCheckBoxIndeterminatedHovered
        {
            get { return (Bitmap)ResourceManager.GetObject("BVCheckBoxIndeterminatedHovered", resourceCulture); }
        }

        internal static Bitmap BVCheckBoxNormal
        {
            get { return (Bitmap)ResourceManager.GetObject("BVCheckBoxNormal", resourceCulture); }
        }

        internal static Bitmap BVCheckBoxUnchecking
        {
            get { return (Bitmap)ResourceManager.GetObject("BVCheckBoxUnchecking", resourceCulture); }
        }

        internal static Bitmap BVRadioButtonCheckedDisabled
        {
            get { return (Bitmap)ResourceManager.GetObject("BVRadioButtonCheckedDisabled", resourceCulture); }
        }

        internal static Bitmap BVRadioButtonCheckedHovered
        {
            get { return (Bitmap)ResourceManager.GetObject("BVRadioButtonCheckedHovered", resourceCulture); }
        }

        internal static Bitmap BVRadioButtonCheckedNormal
        {
            get { return (Bitmap)ResourceManager.GetObject("BVRadioButtonCheckedNormal", resourceCulture); }
        }

        internal static Bitmap BVRadioButtonChecking
        {
            get { return (Bitmap)ResourceManager.GetObject("BVRadioButtonChecking", resourceCulture); }
        }

        internal static Bitmap BVRadioButtonDisabled
        {
            get { return (Bitmap)ResourceManager.GetObject("BVRadioButtonDisabled", resourceCulture); }
        }

        internal static Bitmap BVRadioButtonHovered
        {
            get { return (Bitmap)ResourceManager.GetObject("BVRadioButtonHovered", resourceCulture); }
        }

        internal static Bitmap BVRadioButtonNormal
        {
            get { return (Bitmap)ResourceManager.GetObject("BVRadioButtonNormal", resourceCulture); }
        }

        internal static Bitmap BVRadioButtonUnchecking
        {
            get { return (Bitmap)ResourceManager.GetObject("BVRadioButtonUnchecking", resourceCulture); }
        }

        internal static Bitmap BvSeparator
        {
            get { return (Bitmap)ResourceManager.GetObject("BvSeparator", resourceCulture); }
        }

        internal static Bitmap CheckmarkDisabled
        {
            get { return (Bitmap)ResourceManager.GetObject("CheckmarkDisabled", resourceCulture); }
        }

        internal static Bitmap DropDownArrowNormal
        {
            get { return (Bitmap)ResourceManager.GetObject("DropDownArrowNormal", resourceCulture); }
        }

        internal static Bitmap GalleryCategoryExpandButtonExpanded
        {
            get { return (Bitmap)ResourceManager.GetObject("GalleryCategoryExpandButtonExpanded", resourceCulture); }
        }

        internal static Bitmap SliderThumbBottomNormal
        {
            get { return (Bitmap)ResourceManager.GetObject("SliderThumbBottomNormal", resourceCulture); }
        }

        internal static Bitmap SliderThumbBottomPressing
        {
            get { return (Bitmap)ResourceManager.GetObject("SliderThumbBottomPressing", resourceCulture); }
        }

        internal static Bitmap SliderThumbHorizontalBothNormal
        {
            get { return (Bitmap)ResourceManager.GetObject("SliderThumbHorizontalBothNormal", resourceCulture); }
        }

        internal static Bitmap SliderThumbHorizontalBothPressing
        {
            get { return (Bitmap)ResourceManager.GetObject("SliderThumbHorizontalBothPressing", resourceCulture); }
        }

        internal static Bitmap SliderThumbLeftNormal
        {
            get { return (Bitmap)ResourceManager.GetObject("SliderThumbLeftNormal", resourceCulture); }
        }

        internal static Bitmap SliderThumbLeftPressing
        {
            get { return (Bitmap)ResourceManager.GetObject("SliderThumbLeftPressing", resourceCulture); }
        }

        internal static Bitmap SliderThumbRightNormal
        {
            get { return (Bitmap)ResourceManager.GetObject("SliderThumbRightNormal", resourceCulture); }
        }

        internal static Bitmap SliderThumbRightPressing
        {
            get { return (Bitmap)ResourceManager.GetObject("SliderThumbRightPressing", resourceCulture); }
        }

        internal static Bitmap SliderThumbTopNormal
        {
            get { return (Bitmap)ResourceManager.GetObject("SliderThumbTopNormal", resourceCulture); }
        }

        internal static Bitmap SliderThumbTopPressing
        {
            get { return (Bitmap)ResourceManager.GetObject("SliderThumbTopPressing", resourceCulture); }
        }

        internal static Bitmap SliderThumbVerticalBothNormal
        {
            get { return (Bitmap)ResourceManager.GetObject("SliderThumbVerticalBothNormal", resourceCulture); }
        }

        internal static Bitmap SliderThumbVerticalBothPressing
        {
            get { return (Bitmap)ResourceManager.GetObject("SliderThumbVerticalBothPressing", resourceCulture); }
        }
    }
}
