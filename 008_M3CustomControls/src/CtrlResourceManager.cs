using System;
using System.Windows.Forms;
using Microsoft.Win32;
using System.Resources;
using M3CustomControls.Properties;

namespace M3CustomControls
{
    /// <summary>
    /// Class that manages resources in project
    /// </summary>
    public sealed class CtrlResourceManager
    {
        #region Public constants

        /// <summary>
        /// Each class has a block of 20 resource indices; for example CtrlErrorManager uses 160 to
        /// 179.
        /// </summary>
        public const int STONEGRID_BASE_RESOURCE = 100;
        public const int STONEFORM_BASE_RESOURCE = 120;
        public const int SELECTSTONEFORM_BASE_RESOURCE = 140;
        public const int CTRLERRORMANAGER_BASE_RESOURCE = 160;
        public const int MAINSAVEFILEDIALOG_BASE_RESOURCE = 180;
        public const int MAINOPENFILEDIALOG_BASE_RESOURCE = 200;
        public const int STONEREALIMAGEFORM_BASE_RESOURCE = 220;
        public const int SELECTSTONECODEFORM_BASE_RESOURCE = 240;
        public const int SELECTSTONEFILEFORM_BASE_RESOURCE = 260;
        public const int STONECODEFORM_BASE_RESOURCE = 280;
        public const int STONECODEGRID_BASE_RESOURCE = 300;
        public const int STONEFILEFORM_BASE_RESOURCE = 320;
        public const int STONEFILEGRID_BASE_RESOURCE = 340;

        #endregion

        #region Private methods

        /// <summary>
        /// Private contructor with no parameters to forbid instantiation
        /// </summary>
        private CtrlResourceManager()
        {
        }

        #endregion

        #region Public static methods

        /// <summary>
        /// Determines is current decimal separator is a comma
        /// </summary>
        public static bool IsCommaDecimalSeparator()
        {
            // Formatting 0.1 with the current culture shows the separator, for example "0,1" in
            // cultures that use a comma.
            double prueba = 0.1;
            string numericString = prueba.ToString();
            return numericString.Contains(",");
        }

        /// <summary>
        /// Gets position of decimal separator in a string
        /// </summary>
        /// <param name="numericString">String</param>
        /// <returns>Position of decimal separator</returns>
        public static int GetDecimalSeparatorPosition(string numericString)
        {
            int decimalPos = -1;

            // Only the separator of the current culture is searched for; a string using the other
            // one gives -1.
            if (IsCommaDecimalSeparator())
            {
                decimalPos = numericString.IndexOf(',');
            }
            else
            {
                decimalPos = numericString.IndexOf('.');
            }

            return decimalPos;
        }

        /// <summary>
        /// Gets a resource
        /// </summary>
        /// <param name="resName">Resource name</param>
        /// <returns>Object value. Null if not found</returns>
        public static object GetResource(string resName)
        {
            object resObj = null;
            try
            {
                // Any lookup error is swallowed and null is returned, the same as a missing name.
                resObj = Resources.ResourceManager.GetObject(resName);
            }
            catch (Exception)
            {
            }
            return resObj;
        }

        #endregion
    }
}
