/*
 * Keeps one process-wide set of custom colours as an int array, and converts between Color values
 * and integers whose lowest byte holds red and whose third byte holds blue. LoadData fills the
 * array from the XML file at CustomFilePath, with one Colors/Record per colour. SaveData replaces
 * that file's records with the current array, so CustomFilePath must be set before either call.
 * All state is static, and the private constructor stops instances from being created.
 */
using System;
using M3XmlDataManager;
using System.Drawing;

namespace M3CustomControls
{
    public sealed class ColorManager
    {
        #region " Fields "

        private static string m_colorsFilePath;

        private static int[] m_CustomColors = null;

        #endregion

        #region " Constructors "

        private ColorManager()
        {
        }

        #endregion

        #region " Methods "

        /// <summary>
        /// Reads rgbValue as 0xAARRGGBB, then swaps the red and blue bytes and drops the alpha,
        /// giving an opaque colour. For example, 255 (0x0000FF) becomes R 255, G 0, B 0, which is
        /// pure red.
        /// </summary>
        public static Color ColorFromVcRgb(int rgbValue)
        {
            Color rgbColor = Color.FromArgb(0);

            try
            {
                rgbColor = Color.FromArgb(rgbValue);
            }
            catch (FormatException)
            {
                rgbColor = Color.FromArgb(0);
            }

            return Color.FromArgb(rgbColor.B, rgbColor.G, rgbColor.R);
        }
        /// <summary>
        /// Inverse of ColorFromVcRgb: red goes to the lowest byte, blue to the third byte, and the
        /// top byte is zero. Pure red (255, 0, 0) gives 0x000000FF, which is 255.
        /// </summary>
        public static int VcRgbFromColor(Color sourceColor)
        {
            Color rgbColor = Color.FromArgb(0, sourceColor.B, sourceColor.G, sourceColor.R);
            return rgbColor.ToArgb();
        }

        /// <summary>
        /// Returns the stored array itself, not a copy, so changes made by the caller alter the
        /// shared colours. It is null until SetCustomColors runs or LoadData finds a recordset.
        /// </summary>
        public static int[] GetCustomColors()
        {
            int[] result = null;

            try
            {
                result = m_CustomColors;
            }
            catch (Exception)
            {
            }

            return result;
        }
        /// <summary>
        /// Stores the reference passed in. SaveData later reads its Length, so it must not be null
        /// by then.
        /// </summary>
        public static void SetCustomColors(int[] customColors)
        {
            try
            {
                m_CustomColors = customColors;
            }
            catch (Exception)
            {
            }
        }

        public static string CustomFilePath
        {
            get { return m_colorsFilePath; }
            set { m_colorsFilePath = value; }
        }

        /// <summary>
        /// Each record's Color field is read through one reused IntegerData into a new array sized
        /// to the record count. When no recordset comes back, the previously stored array is kept.
        /// </summary>
        public static void LoadData()
        {
            XmlFileProperties fileProps;
            fileProps.DataFilePath = m_colorsFilePath;
            fileProps.RecordXPath = "Colors/Record";
            fileProps.KeyName = "KeyField";
            XmlDataFile preferencesColorsFile = new XmlDataFile(fileProps);

            preferencesColorsFile.LoadData();
            XmlRecordset preferencesColorsSet = preferencesColorsFile.Recordset;
            if (preferencesColorsSet != null)
            {
                IntegerData preferencesColorValue = new IntegerData("Color");
                m_CustomColors = new int[preferencesColorsSet.RecordCount];
                for (int i = 0; i < preferencesColorsSet.RecordCount; i++)
                {
                    XmlRecord preferencesColorRecord = preferencesColorsSet.GetRecord(i);
                    preferencesColorValue.LoadData(preferencesColorRecord);
                    m_CustomColors[i] = preferencesColorValue.CurrentValue;
                }
            }
        }

        /// <summary>
        /// Loads the file and deletes all of its records, then adds one record per colour keyed
        /// CustomColor0, CustomColor1 and so on, each holding that colour's integer.
        /// </summary>
        public static void SaveData()
        {
            XmlFileProperties fileProps;
            fileProps.DataFilePath = m_colorsFilePath;
            fileProps.RecordXPath = "Colors/Record";
            fileProps.KeyName = "KeyField";
            XmlDataFile preferencesColorsFile = new XmlDataFile(fileProps);

            preferencesColorsFile.LoadData();
            XmlRecordset preferencesColorsSet = preferencesColorsFile.Recordset;
            bool saveResult = preferencesColorsSet.DeleteAllRecords();
            if (saveResult)
            {
                IntegerData localRegionalColorValue = new IntegerData("Color");
                for (int i = 0; i < m_CustomColors.Length; i++)
                {
                    string keyFieldValue = "CustomColor";
                    keyFieldValue += Convert.ToString(i);

                    saveResult = preferencesColorsSet.AddRecord(keyFieldValue);
                    if (saveResult)
                    {
                        localRegionalColorValue.CurrentValue = m_CustomColors[i];
                        saveResult = localRegionalColorValue.SaveData(preferencesColorsSet.CurrentRecord);
                    }
                    else
                    {
                        saveResult = false;
                    }
                }

                // saveResult holds the outcome of the last record written, or of the deletion when
                // the array is empty. The file is written only when it is true.
                if (saveResult)
                {
                    preferencesColorsFile.SaveData();
                }
            }
        }

        #endregion
    }
}
