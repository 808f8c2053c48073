/*
 * Holds four window layout settings (width, height, background file path and toolbar button size)
 * in memory and moves them to and from the application's persisted Settings.Default store. A new
 * instance starts at 800 by 600, with an empty path and a size of 36. Load copies the stored
 * values into the fields, and Save writes them back and persists them. Both return false instead
 * of throwing when any access fails. The static getters and setters reach the same store directly,
 * and each static setter saves at once, so those callers need no separate Save call.
 */
using System;
using System.Windows;


namespace ArchiveWpf
{
    public class WindowProperties
    {
        private double _WindowWidth = 800;
        public double WindowWidth
        {
            get { return _WindowWidth; }
            set { _WindowWidth = value; }
        }
        private double _WindowHeight = 600;
        public double WindowHeight
        {
            get { return _WindowHeight; }
            set { _WindowHeight = value; }
        }
        private string _BackgroundFilePath = string.Empty;
        public string BackgroundFilePath
        {
            get { return _BackgroundFilePath; }
            set { _BackgroundFilePath = value; }
        }
        private int _ToolbarButtonsSize = 36;
        public int ToolbarButtonsSize
        {
            get { return _ToolbarButtonsSize; }
            set { _ToolbarButtonsSize = value; }
        }

        /// <summary>
        /// Reassigns the same defaults as the field initializers, so a default-built instance holds
        /// 800, 600, an empty path and 36 until Load is called.
        /// </summary>
        public WindowProperties()
        {
            _WindowWidth = 800;
            _WindowHeight = 600;
            _BackgroundFilePath = string.Empty;
            _ToolbarButtonsSize = 36;
        }

        /// <summary>
        /// Copies each of the four values, so later edits to the copy don't touch the source; a
        /// null props throws NullReferenceException on its first property read.
        /// </summary>
        public WindowProperties(WindowProperties props)
        {
            _WindowWidth = props.WindowWidth;
            _WindowHeight = props.WindowHeight;
            _BackgroundFilePath = props.BackgroundFilePath;
            _ToolbarButtonsSize = props.ToolbarButtonsSize;
        }

      

        public static bool GetIsFirstTimeFromPropertiesSettings()
        {
            return ArchiveWpf.Properties.Settings.Default.IsFirstTime;
        }

        /// <summary>
        /// Each static setter changes one setting and then calls Save, so every call persists the
        /// whole settings store, not just that one value.
        /// </summary>
        public static void SetIsFirstTimeFromPropertiesSettings(bool value)
        {
            ArchiveWpf.Properties.Settings.Default.IsFirstTime = value;
            ArchiveWpf.Properties.Settings.Default.Save();
        }

        public static double GetWindowWidthFromPropertiesSettings()
        {
            return ArchiveWpf.Properties.Settings.Default.WindowWidth;
        }

        public static void SetWindowWidthFromPropertiesSettings(double value)
        {
            ArchiveWpf.Properties.Settings.Default.WindowWidth = value;
            ArchiveWpf.Properties.Settings.Default.Save();
        }

        public static double GetWindowHeightFromPropertiesSettings()
        {
            return ArchiveWpf.Properties.Settings.Default.WindowHeight;
        }

        public static void SetWindowHeightFromPropertiesSettings(double value)
        {
            ArchiveWpf.Properties.Settings.Default.WindowHeight = value;
            ArchiveWpf.Properties.Settings.Default.Save();
        }

        public static string GetBackgroundPathFromPropertiesSettings()
        {
            return ArchiveWpf.Properties.Settings.Default.BackgroundFilePath;
        }

        public static void SetBackgroundFromPropertiesSettings(string value)
        {
            ArchiveWpf.Properties.Settings.Default.BackgroundFilePath = value;
            ArchiveWpf.Properties.Settings.Default.Save();
        }

        public static int GetToolbarButtonsSizeFromPropertiesSettings()
        {
            return ArchiveWpf.Properties.Settings.Default.ToolbarButtonsSize;
        }

        /// <summary>
        /// Although it shares its name with the string overload above, this int overload writes
        /// ToolbarButtonsSize; the compiler picks between the two by argument type.
        /// </summary>
        public static void SetBackgroundFromPropertiesSettings(int value)
        {
            ArchiveWpf.Properties.Settings.Default.ToolbarButtonsSize = value;
            ArchiveWpf.Properties.Settings.Default.Save();
        }

        /// <summary>
        /// Copies the stored values field by field; if a read throws partway, the fields already
        /// copied keep their new values, the rest keep their old ones, and false is returned.
        /// </summary>
        public bool Load()
        {
            bool res = true;
            try
            {
                _WindowWidth = ArchiveWpf.Properties.Settings.Default.WindowWidth;
                _WindowHeight = ArchiveWpf.Properties.Settings.Default.WindowHeight;
                _BackgroundFilePath = ArchiveWpf.Properties.Settings.Default.BackgroundFilePath;
                _ToolbarButtonsSize = ArchiveWpf.Properties.Settings.Default.ToolbarButtonsSize;
            }
            catch (Exception)
            {
                res = false;
            }
            return res;
        }

        /// <summary>
        /// Returns false if any assignment or the Save call throws; values assigned before the
        /// failure stay changed in Settings.Default but may not be persisted.
        /// </summary>
        public bool Save()
        {
            bool res = true;
            try
            {
                ArchiveWpf.Properties.Settings.Default.WindowWidth = _WindowWidth;
                ArchiveWpf.Properties.Settings.Default.WindowHeight = _WindowHeight;
                ArchiveWpf.Properties.Settings.Default.BackgroundFilePath = _BackgroundFilePath;
                ArchiveWpf.Properties.Settings.Default.ToolbarButtonsSize = _ToolbarButtonsSize;
                ArchiveWpf.Properties.Settings.Default.Save();
            }
            catch (Exception)
            {
                res = false;
            }
            return res;
        }
    }
}
