/*
 * Builds a printable catalogue of design thumbnails. The record list in Catalogue.xml, under the
 * user's application data folder, is read into CatalogueIconInfo entries, or rewritten from such
 * entries or from SQL Server or MySQL browser file lists. CreateCatalogueIcons renders one bitmap
 * per usable entry into the Archive tmp folder and fills the shared _IconPaths and _IconCaptions
 * lists. CreateCataloguePageImage then reads those lists, so it must run after the icons are
 * built, and tiles icons and captions into one tall bitmap of stacked pages. Lengths are kept in
 * millimetres and turned into pixels at 0.25 mm per pixel times ResolutionFactor, and the finished
 * page bitmap's path and size are written back into Catalogue.xml.
 */
using System;
using System.IO;
using System.Windows;
using System.Collections.Generic;
using M3XmlDataManager;
using EmbroideryRequest;
using Microsoft.Win32;
using BellarioMultiLanguages;
using LanguageManager = BellarioMultiLanguages.LanguageManager;
using System.Drawing;

namespace ArchiveWpf {

    /// <summary>
    /// Instance members hold the icon layout settings and the two parallel result lists shared by
    /// the icon and page steps. The static members only read or rewrite the CatalogueData records
    /// in Catalogue.xml and need no instance.
    /// </summary>
    public class CatalogueManager<T> where T : class {

        #region CONSTANTS

        private const string _RegKeyMillennium = "HKEY_LOCAL_MACHINE\\Software\\Bellario_UD\\Millennium3";
        private const string _FolderConfigMillennium = "\\SelriRa\\Millennium\\Config";

        # endregion

        # region FIELDS

        /// <summary>
        /// Supplies the localized labels for the width, height, stitch count and color count parts
        /// of captions, looked up by resource key; built in the constructor from the WPF
        /// application resources.
        /// </summary>
        private LanguageManager _LanguageManager;
        /// <summary>
        /// Pixel multiplier. Every mm-to-pixel conversion here divides by 0.25 and multiplies by
        /// this value, so with the default 4 one millimetre becomes 16 pixels and a 32 mm icon
        /// becomes 512 pixels.
        /// </summary>
        private int _ResolutionFactor = 4;
        /// <summary>
        /// Length of the longer side of every thumbnail. The shorter side is scaled by the same
        /// factor, so each icon keeps its aspect ratio inside an IconSizeInMm square.
        /// </summary>
        private float _IconSizeInMm = 32;
        /// <summary>
        /// Gap between adjacent icon columns. When the code counts how many columns fit, no gap is
        /// needed after the last column.
        /// </summary>
        private float _IconHorizontalSpacingInMm = 8;
        /// <summary>
        /// Gap between icon rows. The row step is icon size plus this gap plus the height of the
        /// tallest caption.
        /// </summary>
        private float _IconVerticalSpacingInMm = 8;
        /// <summary>
        /// When true, captions get a second line with width and height. For embroidery files they
        /// also get the color count and, if enabled, the stitch count.
        /// </summary>
        private bool _IsEnabledIconInformation = true;
        /// <summary>
        /// Used only for embroidery files, where it is passed to BuildRotIcon; image and shape
        /// thumbnails do not read it.
        /// </summary>
        private bool _IsEnabledRealView = true;
        /// <summary>
        /// Adds a stitch count line to embroidery captions. It only has an effect while
        /// _IsEnabledIconInformation is also true and the entry has a stitch count.
        /// </summary>
        private bool _IsEnabledStitchCount = false;
        /// <summary>
        /// Caption font family. It is used both to measure caption heights in millimetres and to
        /// draw captions at _FontSize times _ResolutionFactor.
        /// </summary>
        private string _FontName;
        private float _FontSize;
        /// <summary>
        /// Paths of the generated thumbnail bitmaps in catalogue order. Index n here and index n in
        /// _IconCaptions describe the same icon, because CreateCatalogueIcons always appends to
        /// both lists together.
        /// </summary>
        private List<string> _IconPaths;
        /// <summary>
        /// Caption text for each icon, parallel to _IconPaths. Captions may span several lines
        /// separated by Environment.NewLine.
        /// </summary>
        private List<string> _IconCaptions;

        # endregion

        #region PROPERTIES

        public int ResolutionFactor
        {
            get { return _ResolutionFactor; }
            set { _ResolutionFactor = value; }
        }

        public float IconSizeInMm
        {
            get { return _IconSizeInMm; }
            set { _IconSizeInMm = value; }
        }

        public float IconHorizontalSpacingInMm
        {
            get { return _IconHorizontalSpacingInMm; }
            set { _IconHorizontalSpacingInMm = value; }
        }

        public float IconVerticalSpacingInMm
        {
            get { return _IconVerticalSpacingInMm; }
            set { _IconVerticalSpacingInMm = value; }
        }

        public bool IsEnabledIconInformation
        {
            get { return _IsEnabledIconInformation; }
            set { _IsEnabledIconInformation = value; }
        }

        public bool IsEnabledRealView
        {
            get { return _IsEnabledRealView; }
            set { _IsEnabledRealView = value; }
        }

        public bool IsEnabledStitchCount
        {
            get { return _IsEnabledStitchCount; }
            set { _IsEnabledStitchCount = value; }
        }

        public string FontName
        {
            get { return _FontName; }
            set { _FontName = value; }
        }

        public float FontSize
        {
            get { return _FontSize; }
            set { _FontSize = value; }
        }

        /// <summary>
        /// Assigning this list or IconCaptions replaces what CreateCataloguePageImage tiles. Both
        /// lists must keep the same length and order, because the caption for icon n is read by
        /// index n while drawing.
        /// </summary>
        public List<string> IconPaths
        {
            get { return _IconPaths; }
            set { _IconPaths = value; }
        }

        public List<string> IconCaptions
        {
            get { return _IconCaptions; }
            set { _IconCaptions = value; }
        }

        #endregion

        #region METHODS

        /// <summary>
        /// Constructor
        /// </summary>
        public CatalogueManager(int resolutionFactor, float iconSizeInMm, float iconHorizontalSpacingInMm,
            float iconVerticalSpacingInMm, bool isEnabledIconInformation, bool isEnabledRealView, bool isEnabledStitchCount,
            string fontName, float fontSize) {

            // Application.Current must exist when the constructor runs, since its resource
            // dictionary backs the localized caption labels.
            _LanguageManager = new LanguageManager(Application.Current.Resources);

            _ResolutionFactor = resolutionFactor;
            _IconSizeInMm = iconSizeInMm;
            _IconHorizontalSpacingInMm = iconHorizontalSpacingInMm;
            _IconVerticalSpacingInMm = iconVerticalSpacingInMm;
            _IsEnabledIconInformation = isEnabledIconInformation;
            _IsEnabledRealView = isEnabledRealView;
            _IsEnabledStitchCount = isEnabledStitchCount;
            _FontName = fontName;
            _FontSize = fontSize;

            // Both lists start empty, so the properties and the page step never see a null list
            // even before any icons are built.
            _IconPaths = new List<string>();
            _IconCaptions = new List<string>();
        }

        /// <summary>
        /// Methods used to load the cataloge icons information from Catalogue.xml file
        /// </summary>
        public static bool LoadCatalogueIconsData(ref List<CatalogueIconInfo> infoList) {
            // Reads each record of the CatalogueData source into a new CatalogueIconInfo. The list
            // is cleared first, so after a failure it holds only the records read before the
            // failing one. Records are fetched by id attribute values 1 to the recordset count,
            // which is the numbering the SaveCatalogueIconsData overloads write.
            infoList.Clear();

            Boolean result = true;

            //
            // Decla <environment> file
            //
            String applicationDataPath = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
            // Catalogue.xml sits under the roaming application data folder in SelriRa\Config;
            // every method in this class reads or writes this same file.
            String filePath = applicationDataPath + "\\SelriRa\\Config" + "\\Catalogue.xml";

            //
            // Decla <source> baseTag
            //
            String xmlTag = "report/datasource/source[@name='CatalogueData']";
            XmlDataFile xmlDataFile = new XmlDataFile(filePath);
            // If the file cannot be loaded, false is returned with the list left empty.
            result = xmlDataFile.LoadFile();
            //
            // Try load the <source> recordset
            //
            if (result) {
                String xmlTag2 = xmlTag + "/record";
                // The whole recordset is loaded here only to learn how many records exist; each
                // record is then selected again by its id attribute.
                result = xmlDataFile.LoadRecordset(xmlTag2);
                //
                // Load all <record> one at time 
                //
                if (result) {
                    // With zero records the loop is skipped, and true is returned with an empty
                    // list.
                    int numRecords = xmlDataFile.RecordsetCount();
                    for (int i = 0; i < numRecords; i++) {
                        //
                        // Select the current record
                        //
                        xmlTag2 = xmlTag + String.Format("/record[@id='{0:d}']", i + 1);
                        result = xmlDataFile.LoadRecordByXPathWithAttribute(xmlTag2);
                        
                        if (result) {
                            CatalogueIconInfo currCatalogueInfo = new CatalogueIconInfo();

                            String xmlField = "FilePath";
                            string filePathStr = string.Empty;
                            // FilePath and FileName are required. If either read fails, result
                            // becomes false, the entry is not added and the loop stops.
                            result = xmlDataFile.GetStringFieldValue(xmlField, ref filePathStr);
                            if (result) {
                                currCatalogueInfo.FilePath = filePathStr;
                            }
                            
                            if (result) {
                                xmlField = "FileName";
                                string fileName = string.Empty;
                                result = xmlDataFile.GetStringFieldValue(xmlField, ref fileName);
                                if (result) {
                                    currCatalogueInfo.FileName = fileName;
                                }
                            }

                            if (result) {
                                xmlField = "DimX";
                                double dimX = 0;
                                // Dimensions and counts are optional. A failed read leaves that
                                // property as CatalogueIconInfo initialises it and does not change
                                // result. An entry whose DimX or DimY ends up zero is later
                                // skipped by CreateCatalogueIcons.
                                if (xmlDataFile.GetDoubleFieldValue(xmlField, ref dimX)){
                                    // The file stores doubles, but the entry keeps them as float.
                                    currCatalogueInfo.DimX = Convert.ToSingle(dimX);
                                }

                                xmlField = "DimY";
                                double dimY = 0;
                                if (xmlDataFile.GetDoubleFieldValue(xmlField, ref dimY)) {
                                    currCatalogueInfo.DimY = Convert.ToSingle(dimY);
                                }

                                xmlField = "StitchCount";
                                int stitchCount = 0;
                                if (xmlDataFile.GetIntegerFieldValue(xmlField, ref stitchCount)) {
                                    currCatalogueInfo.StitchCount = stitchCount;
                                }

                                xmlField = "ColorCount";
                                int colorCount = 0;
                                if (xmlDataFile.GetIntegerFieldValue(xmlField, ref colorCount)) {
                                    currCatalogueInfo.ColorCount = colorCount;
                                }
                            }

                            if (result) {
                                infoList.Add(currCatalogueInfo);
                            }
                        }
                        
                        // The read stops at the first failing record, and false is returned while
                        // the records added so far stay in infoList.
                        if (!result) {
                            break;
                        }
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Methods used to save the cataloge icons information into Catalogue.xml file
        /// </summary>
        public static bool SaveCatalogueIconsData(List<CatalogueIconInfo> infoList) {
            
            // Rewrites the CatalogueData record list from infoList. It loads the file, sets the
            // source's active attribute, deletes the old records and adds one record per entry
            // with ids 1..n in list order, and only then calls SaveData. Any failing step skips
            // every later step, SaveData included, and false is returned.
            bool result = true;
            bool isOperationOK = true;

            //
            // Decla <environment> file
            //
            String applicationDataPath = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
            // This is the same Catalogue.xml path that LoadCatalogueIconsData reads.
            String filePath = applicationDataPath + "\\SelriRa\\Config" + "\\Catalogue.xml";

            //
            // Decla <source> baseTag
            //
            String xmlTag = "report/datasource/source[@name='CatalogueData']";
            XmlDataFile xmlDataFile = new XmlDataFile(filePath);
            isOperationOK = xmlDataFile.LoadFile();
            if (isOperationOK) {
                // This selects the source element itself, so the attribute write below targets it
                // rather than one of its records.
                isOperationOK = xmlDataFile.LoadRecordByXPathWithAttribute(xmlTag);
            }
            //
            // Update visible attribute
            //
            if (isOperationOK) {
                String attributeName = "active";
                String attributeValue = "false";
                if (result) {
                    attributeValue = "true";
                }
                // Writes the active attribute on the CatalogueData source element.
                isOperationOK = xmlDataFile.SetRecordAttributeValue(attributeName, attributeValue);
            }
            //
            // Delete <source> recordset
            //
            if (isOperationOK) {
                //
                // Delete <record> one at time 
                //
                String xmlTag2 = xmlTag + "/record";
                // The count is taken once before any deletion. Records are then removed by id from
                // 1 to that count, so deleting earlier ones does not shift which id is looked up
                // next.
                isOperationOK = xmlDataFile.LoadRecordset(xmlTag2);
                if (isOperationOK) {
                    int numRecords = xmlDataFile.RecordsetCount();
                    for (int i = 0; i < numRecords; i++) {
                        //
                        // Select the current record
                        //
                        xmlTag2 = xmlTag + String.Format("/record[@id='{0:d}']", i + 1);
                        // A failed delete stops the loop, and because isOperationOK is false the
                        // adding and saving steps are skipped.
                        isOperationOK = xmlDataFile.DeleteRecordByXPathWithAttribute(xmlTag2);
                        
                        if (!isOperationOK) {
                            break;
                        }
                    }
                }
            }

            //
            // Create <source> recordset
            //
            if (isOperationOK) {
                int i = 0;
                // New ids restart at 1 and follow list order, matching the id lookup that
                // LoadCatalogueIconsData uses. An empty list leaves the source with no records,
                // and the file is still saved.
                foreach ( CatalogueIconInfo currInfo in infoList) {
                    //
                    // Try add a new <record> 
                    //
                    String xmlTag2 = xmlTag + String.Format("/record[@id='{0:d}']", i + 1);
                    // Each added record becomes the target of the Set...FieldValue calls that
                    // follow, until the next record is added.
                    isOperationOK = xmlDataFile.AddRecordByXPathWithAttribute(xmlTag2);
                    
                    if (isOperationOK) {
                        String xmlField = "FilePath";
                        string filePathStr = currInfo.FilePath;
                        isOperationOK = xmlDataFile.SetStringFieldValue(xmlField, filePathStr);

                        if (isOperationOK) {
                            xmlField = "FileName";
                            string fileName = currInfo.FileName;
                            isOperationOK = xmlDataFile.SetStringFieldValue(xmlField, fileName);
                        }

                        if (isOperationOK) {
                            xmlField = "DimX";
                            float dimX = currInfo.DimX;
                            isOperationOK = xmlDataFile.SetDoubleFieldValue(xmlField, dimX);
                        }

                        if (isOperationOK) {
                            xmlField = "DimY";
                            float dimY = currInfo.DimY;
                            isOperationOK = xmlDataFile.SetDoubleFieldValue(xmlField, dimY);
                        }

                        // Counts are nullable. A null count writes no field at all, and
                        // LoadCatalogueIconsData then leaves that property at its default when
                        // reading back.
                        if (isOperationOK && currInfo.StitchCount != null) {
                            xmlField = "StitchCount";
                            int stitchCount = currInfo.StitchCount.Value;
                            isOperationOK = xmlDataFile.SetIntegerFieldValue(xmlField, stitchCount);
                        }

                        if (isOperationOK && currInfo.ColorCount != null) {
                            xmlField = "ColorCount";
                            int colorCount = currInfo.ColorCount.Value;
                            isOperationOK = xmlDataFile.SetIntegerFieldValue(xmlField, colorCount);
                        }
                    }

                    // On any failed write the loop stops, and SaveData below is skipped.
                    if (!isOperationOK) {
                        break;
                    }
                    
                    i++;
                }
            }

            //
            // Save file to disk
            //
            if (isOperationOK) {
                // SaveData runs only after every deletion and every record write succeeded; its
                // result becomes the method's return value.
                isOperationOK = xmlDataFile.SaveData();
            }

            return isOperationOK;
        }

        /// <summary>
        /// Methods used to save the cataloge icons information into Catalogue.xml file
        /// </summary>
        public static bool SaveCatalogueIconsData(List<SqlServerBrowserFile> bfList) {
            // Performs the same rewrite as the CatalogueIconInfo overload, with each record taken
            // from an SQL Server browser entry. FilePath comes from GetRealFilePath(), the sizes
            // from SizeX and SizeY, and the counts from the entry's EmbroideryProperties.
            bool result = true;
            bool isOperationOK = true;

            //
            // Decla <environment> file
            //
            String applicationDataPath = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
            String filePath = applicationDataPath + "\\SelriRa\\Config" + "\\Catalogue.xml";

            //
            // Decla <source> baseTag
            //
            String xmlTag = "report/datasource/source[@name='CatalogueData']";
            XmlDataFile xmlDataFile = new XmlDataFile(filePath);
            isOperationOK = xmlDataFile.LoadFile();
            if (isOperationOK) {
                isOperationOK = xmlDataFile.LoadRecordByXPathWithAttribute(xmlTag);
            }
            //
            // Update visible attribute
            //
            if (isOperationOK) {
                String attributeName = "active";
                String attributeValue = "false";
                if (result) {
                    attributeValue = "true";
                }
                isOperationOK = xmlDataFile.SetRecordAttributeValue(attributeName, attributeValue);
            }
            //
            // Delete <source> recordset
            //
            if (isOperationOK) {
                //
                // Delete <record> one at time 
                //
                String xmlTag2 = xmlTag + "/record";
                isOperationOK = xmlDataFile.LoadRecordset(xmlTag2);
                if (isOperationOK) {
                    int numRecords = xmlDataFile.RecordsetCount();
                    for (int i = 0; i < numRecords; i++) {
                        //
                        // Select the current record
                        //
                        xmlTag2 = xmlTag + String.Format("/record[@id='{0:d}']", i + 1);
                        isOperationOK = xmlDataFile.DeleteRecordByXPathWithAttribute(xmlTag2);

                        if (!isOperationOK) {
                            break;
                        }
                    }
                }
            }

            //
            // Create <source> recordset
            //
            if (isOperationOK) {
                int i = 0;
                // Records receive ids 1..n in list order, the same numbering
                // LoadCatalogueIconsData expects.
                foreach (ArchiveWpf.SqlServerBrowserFile currInfo in bfList) {
                    //
                    // Try add a new <record> 
                    //
                    String xmlTag2 = xmlTag + String.Format("/record[@id='{0:d}']", i + 1);
                    isOperationOK = xmlDataFile.AddRecordByXPathWithAttribute(xmlTag2);

                    if (isOperationOK) {
                        String xmlField = "FilePath";
                        // The stored path is the one returned by GetRealFilePath, not a stored
                        // FilePath property, and CreateCatalogueIcons later checks that this path
                        // exists on disk.
                        string filePathStr = currInfo.GetRealFilePath();
                        isOperationOK = xmlDataFile.SetStringFieldValue(xmlField, filePathStr);

                        if (isOperationOK) {
                            xmlField = "FileName";
                            string fileName = currInfo.FileName;
                            isOperationOK = xmlDataFile.SetStringFieldValue(xmlField, fileName);
                        }

                        if (isOperationOK) {
                            xmlField = "DimX";
                            // Sizes are narrowed to float before being written as double fields.
                            float dimX = (float)currInfo.SizeX.Value;
                            isOperationOK = xmlDataFile.SetDoubleFieldValue(xmlField, dimX);
                        }

                        if (isOperationOK) {
                            xmlField = "DimY";
                            float dimY = (float)currInfo.SizeY.Value;
                            isOperationOK = xmlDataFile.SetDoubleFieldValue(xmlField, dimY);
                        }

                        if (isOperationOK) {
                            // When the properties object exists, both counts are written, with a
                            // null count written as 0; when it is null, neither field is written.
                            // An exception while reading them is caught, and isOperationOK keeps
                            // the value it had at that moment, so the loop goes on with the next
                            // entry.
                            try {
                                ArchiveWpf.SqlServer.EmbroideryProperties embrProps = currInfo.EmbroideryProperties;
                                if (embrProps != null) {
                                    xmlField = "StitchCount";
                                    int stitchCount = 0;
                                    if (embrProps.StitchCount != null) {
                                        stitchCount = embrProps.StitchCount.Value;
                                    }
                                    
                                    isOperationOK = xmlDataFile.SetIntegerFieldValue(xmlField, stitchCount);

                                    if (isOperationOK) {
                                        xmlField = "ColorCount";
                                        int colorCount = 0;
                                        if (embrProps.ColorCount != null) {
                                            colorCount = embrProps.ColorCount.Value;
                                        }
                                        isOperationOK = xmlDataFile.SetIntegerFieldValue(xmlField, colorCount);
                                    }
                            }
                            } catch (Exception ex) {
                                // nothing to do
                            }
                        }
                    }

                    // A failed record write stops the loop, and SaveData is not called.
                    if (!isOperationOK) {
                        break;
                    }

                    i++;
                }
            }

            //
            // Save file to disk
            //
            if (isOperationOK) {
                // The file is written only if every step above succeeded.
                isOperationOK = xmlDataFile.SaveData();
            }

            return isOperationOK;
        }

        /// <summary>
        /// Methods used to save the cataloge icons information into Catalogue.xml file
        /// </summary>
        public static bool SaveCatalogueIconsData(List<MySqlBrowserFile> bfList) {
            // Follows the same flow as the SQL Server overload, taking MySqlBrowserFile entries.
            // The counts come from the entry's embroideryproperties member.
            bool result = true;
            bool isOperationOK = true;

            //
            // Decla <environment> file
            //
            String applicationDataPath = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
            String filePath = applicationDataPath + "\\SelriRa\\Config" + "\\Catalogue.xml";

            //
            // Decla <source> baseTag
            //
            String xmlTag = "report/datasource/source[@name='CatalogueData']";
            XmlDataFile xmlDataFile = new XmlDataFile(filePath);
            isOperationOK = xmlDataFile.LoadFile();
            if (isOperationOK) {
                isOperationOK = xmlDataFile.LoadRecordByXPathWithAttribute(xmlTag);
            }
            //
            // Update visible attribute
            //
            if (isOperationOK) {
                String attributeName = "active";
                String attributeValue = "false";
                if (result) {
                    attributeValue = "true";
                }
                isOperationOK = xmlDataFile.SetRecordAttributeValue(attributeName, attributeValue);
            }
            //
            // Delete <source> recordset
            //
            if (isOperationOK) {
                //
                // Delete <record> one at time 
                //
                String xmlTag2 = xmlTag + "/record";
                isOperationOK = xmlDataFile.LoadRecordset(xmlTag2);
                if (isOperationOK) {
                    int numRecords = xmlDataFile.RecordsetCount();
                    for (int i = 0; i < numRecords; i++) {
                        //
                        // Select the current record
                        //
                        xmlTag2 = xmlTag + String.Format("/record[@id='{0:d}']", i + 1);
                        isOperationOK = xmlDataFile.DeleteRecordByXPathWithAttribute(xmlTag2);

                        if (!isOperationOK) {
                            break;
                        }
                    }
                }
            }

            //
            // Create <source> recordset
            //
            if (isOperationOK) {
                int i = 0;
                // Ids again run 1..n in list order, so a later LoadCatalogueIconsData call finds
                // every record.
                foreach (ArchiveWpf.MySqlBrowserFile currInfo in bfList) {
                    //
                    // Try add a new <record> 
                    //
                    String xmlTag2 = xmlTag + String.Format("/record[@id='{0:d}']", i + 1);
                    isOperationOK = xmlDataFile.AddRecordByXPathWithAttribute(xmlTag2);

                    if (isOperationOK) {
                        String xmlField = "FilePath";
                        // As in the SQL Server overload, FilePath is whatever GetRealFilePath
                        // returns for this entry.
                        string filePathStr = currInfo.GetRealFilePath();
                        isOperationOK = xmlDataFile.SetStringFieldValue(xmlField, filePathStr);

                        if (isOperationOK) {
                            xmlField = "FileName";
                            string fileName = currInfo.FileName;
                            isOperationOK = xmlDataFile.SetStringFieldValue(xmlField, fileName);
                        }

                        if (isOperationOK) {
                            xmlField = "DimX";
                            float dimX = (float)currInfo.SizeX.Value;
                            isOperationOK = xmlDataFile.SetDoubleFieldValue(xmlField, dimX);
                        }

                        if (isOperationOK) {
                            xmlField = "DimY";
                            float dimY = (float)currInfo.SizeY.Value;
                            isOperationOK = xmlDataFile.SetDoubleFieldValue(xmlField, dimY);
                        }

                        if (isOperationOK) {
                            try {
                                // When this object exists, both counts are written, with a null
                                // count written as 0. Any exception here is caught, and the loop
                                // continues with the next entry.
                                ArchiveWpf.MySql.embroideryproperties embrProps = currInfo.embroideryproperties;
                                if (embrProps != null) {
                                    xmlField = "StitchCount";
                                    int stitchCount = 0;
                                    if (embrProps.StitchCount != null) {
                                        stitchCount = embrProps.StitchCount.Value;
                                    }

                                    isOperationOK = xmlDataFile.SetIntegerFieldValue(xmlField, stitchCount);

                                    if (isOperationOK) {
                                        xmlField = "ColorCount";
                                        int colorCount = 0;
                                        if (embrProps.ColorCount != null) {
                                            colorCount = embrProps.ColorCount.Value;
                                        }
                                        isOperationOK = xmlDataFile.SetIntegerFieldValue(xmlField, colorCount);
                                    }
                                }
                            } catch (Exception ex) {
                                // nothing to do
                            }
                        }
                    }

                    // The first failed write ends the loop and skips the save.
                    if (!isOperationOK) {
                        break;
                    }

                    i++;
                }
            }

            //
            // Save file to disk
            //
            if (isOperationOK) {
                // SaveData is the last step, and its result is returned.
                isOperationOK = xmlDataFile.SaveData();
            }

            return isOperationOK;
        }

        /// <summary>
        /// Methods used to create the cataloge icons
        /// </summary>
        public bool CreateCatalogueIcons(ref EmbroideryRequest.EmbrRequest embrReq) {
            // Loads the catalogue records from Catalogue.xml and renders icons for them. If the
            // load fails, false is returned and _IconPaths and _IconCaptions keep whatever they
            // held before.
            List<CatalogueIconInfo> infoList = new List<CatalogueIconInfo>();
            bool result = CatalogueManager<T>.LoadCatalogueIconsData(ref infoList);
            if (result) {
                result = CreateCatalogueIcons(infoList, ref embrReq);
            }

            return result;
        }

        /// <summary>
        /// Methods used to create the cataloge icons
        /// </summary>
        public bool CreateCatalogueIcons(List<CatalogueIconInfo> infoList, ref EmbroideryRequest.EmbrRequest embrReq) {
            // Renders a thumbnail for each entry whose file exists and whose DimX and DimY are
            // both non-zero. The renderer is chosen by extension: images are resized with GDI+,
            // shape files are drawn through the DeviceDocumentFcs_Managed object obtained from
            // embrReq, and every other extension is treated as embroidery and drawn by
            // embrReq.BuildRotIcon. Each produced icon appends its path and its caption together,
            // which keeps the two lists parallel.
            bool isInches = false;
            
            //
            // Get measure unit
            //
            RegistryKey aesKey = Microsoft.Win32.Registry.CurrentUser.OpenSubKey("SOFTWARE\\Bellario_UD\\AES\\Settings", false);
            if (aesKey != null) {
                String inchesValueStr = aesKey.GetValue("Inches", 0).ToString();
                int inchesValue = 0;
                if (int.TryParse(inchesValueStr, out inchesValue)) {
                    isInches = (inchesValue != 0 ? true : false);
                }
                aesKey.Close();
            }

            // New lists are created on each call, so icons from a previous run are dropped even
            // when this run produces none.
            _IconPaths = new List<string>();
            _IconCaptions = new List<string>();

            String applicationDataPath = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
            // Icons are written to SelriRa\Archive\tmp under application data, the same folder
            // CreateCataloguePageImage uses for the page bitmap.
            String dirPath = applicationDataPath + "\\SelriRa\\Archive\\tmp";
            //
            // Create dir (if not exist) and set path
            //
            if (!System.IO.Directory.Exists(dirPath)) {
                System.IO.Directory.CreateDirectory(dirPath);
            }

            for (int i = 0; i < infoList.Count; i++) {
                string catalogueFilePath = infoList[i].FilePath;

                // An entry whose file is missing is skipped, and nothing is added for it.
                bool isOk = System.IO.File.Exists(catalogueFilePath);
                if (isOk) {
                    //
                    // Decla catalogue icon file path
                    //
                    string catalogueFileName = System.IO.Path.GetFileNameWithoutExtension(catalogueFilePath);
                    string fileNameOnly = System.IO.Path.GetFileName(catalogueFilePath);
                    // The icon name uses the entry's position, not a count of produced icons:
                    // entry index 4 always writes catalogue_icon5.bmp, so skipped entries leave
                    // gaps in the numbering.
                    string outputFileName = "catalogue_icon" + (i + 1).ToString() + ".bmp";
                    string catalogueFileIconPath = dirPath + "\\" + outputFileName;
                    // An earlier icon with the same name is deleted first, so a failed render
                    // leaves no old bitmap at that path.
                    if (System.IO.File.Exists(catalogueFileIconPath)) {
                        System.IO.File.Delete(catalogueFileIconPath);
                    }

                    //
                    // Image file
                    //
                    if (IsImageFile(catalogueFilePath)) {
                        using (Image image = Image.FromFile(catalogueFilePath)) {
                            // An image entry needs both catalogue dimensions, because they, not
                            // the picture's own pixel size, set the icon's shape.
                            isOk = (infoList[i].DimX != 0 && infoList[i].DimY != 0);
                            if (isOk) {
                                //
                                // Evaluate resizing picture factor
                                //
                                SizeF catalogueObjectSizeInMm = new SizeF(0.25f * infoList[i].DimX, 0.25f * infoList[i].DimY);

                                float resizeFactor = 1;
                                if (catalogueObjectSizeInMm.Width > catalogueObjectSizeInMm.Height) {
                                    resizeFactor = (float)(IconSizeInMm / catalogueObjectSizeInMm.Width);
                                } else {
                                    resizeFactor = (float)(IconSizeInMm / catalogueObjectSizeInMm.Height);
                                }

                                // Math.Round is applied before the integer cast, so 63.6 becomes
                                // 64 rather than 63.
                                int sizeXInPixel = (int)Math.Round((double)(catalogueObjectSizeInMm.Width * resizeFactor / 0.25f));
                                int sizeYInPixel = (int)Math.Round((double)(catalogueObjectSizeInMm.Height * resizeFactor / 0.25f));

                                sizeXInPixel = sizeXInPixel * ResolutionFactor;
                                sizeYInPixel = sizeYInPixel * ResolutionFactor;

                                //
                                // Create resized image file
                                //
                                try {
                                    // new Bitmap(image, size) stretches the picture to exactly the
                                    // computed size, so its proportions follow DimX:DimY.
                                    using (Bitmap catalogueIconBitmap = new Bitmap(image, new System.Drawing.Size(sizeXInPixel, sizeYInPixel))) {
                                        catalogueIconBitmap.Save(catalogueFileIconPath);
                                    }
                                }catch(Exception e){
                                    // If resizing or saving throws, no path or caption is added
                                    // for this entry, and the loop goes on.
                                    isOk = false; 
                                }
                            }

                            if (isOk) {
                                _IconPaths.Add(catalogueFileIconPath);

                                // The first caption line is the file name with its extension, e.g.
                                // rose.png.
                                string displayCaptionStr = fileNameOnly;
                                if (_IsEnabledIconInformation) {
                                    string convertedDimX = GetConvertedValueWithMeasureUnit(infoList[i].DimX, isInches);
                                    string convertedDimY = GetConvertedValueWithMeasureUnit(infoList[i].DimY, isInches);
                                    // With inches off, DimX 100 and DimY 50, the second line reads
                                    // <width label>=100.00mm <height label>=50.00mm, with the
                                    // labels taken from the language resources.
                                    displayCaptionStr += Environment.NewLine + _LanguageManager.GetStringResource("CatalogueManager_Width") + "=" + convertedDimX  + " " + _LanguageManager.GetStringResource("CatalogueManager_Height") + "=" + convertedDimY;
                                }

                                _IconCaptions.Add(displayCaptionStr);
                            }
                        }
                    }

                        //
                        // Shapes or Schematics file
                        //
                    else if (IsShapesFile(catalogueFilePath)) {
                        DeviceDocumentFcs_Managed devDocFCS = null;

                        isOk = infoList[i].DimX != 0f && infoList[i].DimY != 0f;
                        if (isOk) {
                            // GetDeviceDocumentFCS is called only after both catalogue dimensions
                            // were found non-zero. It fills devDocFCS, whose own drawing area then
                            // sets the icon size instead of DimX and DimY.
                            isOk = embrReq.GetDeviceDocumentFCS(catalogueFilePath, true, ref devDocFCS);
                        }
                        if (isOk) {
                            System.Drawing.RectangleF objRect = (System.Drawing.RectangleF)devDocFCS.GetArea();

                            System.Drawing.RectangleF fixedObjRect = System.Drawing.RectangleF.Empty;
                            // A flat area is made square so the scale below does not divide by a
                            // near-zero side: a 50 x 0 area becomes 50 x 50. When both sides are
                            // below 0.001 the height case wins, and the square still has a
                            // near-zero side.
                            if (objRect.Height < 0.001) {
                                fixedObjRect = new System.Drawing.RectangleF(objRect.X, objRect.Y, objRect.Width, objRect.Width);
                            } else if (objRect.Width < 0.001) {
                                fixedObjRect = new System.Drawing.RectangleF(objRect.X, objRect.Y, objRect.Height, objRect.Height);
                            }

                            if (!fixedObjRect.IsEmpty) { 
                                objRect = fixedObjRect;
                            }

                            float resizeFactor = 1;
                            // Example: a 64 x 32 area with a 32 mm icon gives resizeFactor 0.5,
                            // pixel sizes 128 x 64, and 512 x 256 at ResolutionFactor 4.
                            if (objRect.Width > objRect.Height) {
                                resizeFactor = (float)(IconSizeInMm / objRect.Width);
                            } else {
                                resizeFactor = (float)(IconSizeInMm / objRect.Height);
                            }

                            float resizeSizeXInPixel = objRect.Width * resizeFactor / 0.25f;
                            float resizeSizeYInPixel = objRect.Height * resizeFactor / 0.25f;

                            resizeSizeXInPixel = resizeSizeXInPixel * ResolutionFactor;
                            resizeSizeYInPixel = resizeSizeYInPixel * ResolutionFactor;

                            //
                            // Create resized icon file
                            // 
                            float resizeRealSizeXFactor = resizeSizeXInPixel / objRect.Width;
                            float resizeRealSizeYFactor = resizeSizeYInPixel / objRect.Height;

                            // CreateFileBmp receives scale factors rather than a target size. Only
                            // when it succeeds are the path and caption added.
                            isOk = devDocFCS.CreateFileBmp(resizeRealSizeXFactor, resizeRealSizeYFactor, catalogueFileIconPath, false);
                            if (isOk) {
                                _IconPaths.Add(catalogueFileIconPath);

                                string displayCaptionStr = fileNameOnly;
                                if (_IsEnabledIconInformation) {
                                    string convertedDimX = GetConvertedValueWithMeasureUnit(infoList[i].DimX, isInches);
                                    string convertedDimY = GetConvertedValueWithMeasureUnit(infoList[i].DimY, isInches);
                                    displayCaptionStr += Environment.NewLine + _LanguageManager.GetStringResource("CatalogueManager_Width") + "=" + convertedDimX + " " + _LanguageManager.GetStringResource("CatalogueManager_Height") + "=" + convertedDimY;
                                }

                                _IconCaptions.Add(displayCaptionStr);
                            }
                        }
                    } else {
                        //
                        // Embroidery file
                        //
                        isOk = (infoList[i].DimX != 0 && infoList[i].DimY != 0);
                        if (isOk) {
                            //
                            // Evaluate resizing picture factor
                            //
                            SizeF catalogueObjectSizeInMm = new SizeF(infoList[i].DimX, infoList[i].DimY);

                            float resizeFactor = 1;
                            if (catalogueObjectSizeInMm.Width > catalogueObjectSizeInMm.Height) {
                                resizeFactor = (float)(IconSizeInMm / catalogueObjectSizeInMm.Width);
                            } else {
                                resizeFactor = (float)(IconSizeInMm / catalogueObjectSizeInMm.Height);
                            }

                            // The cast to short truncates instead of rounding. For DimX 50 and
                            // DimY 35 with a 32 mm icon, the height works out to 35 * 0.64 / 0.25
                            // = 89.6 and becomes 89 before being multiplied by ResolutionFactor.
                            short sizeXInPixel = (short)(catalogueObjectSizeInMm.Width * resizeFactor / 0.25f);
                            short sizeYInPixel = (short)(catalogueObjectSizeInMm.Height * resizeFactor / 0.25f);

                            sizeXInPixel = (short)(sizeXInPixel * ResolutionFactor);
                            sizeYInPixel = (short)(sizeYInPixel * ResolutionFactor);

                            //
                            // Create resized icon file
                            //
                            isOk = embrReq.BuildRotIcon(sizeXInPixel, sizeYInPixel, (short)0, IsEnabledRealView, catalogueFilePath, catalogueFileIconPath, false, false, false, false, false, false, false, false);
                        }
                        
                        if (isOk) {
                            _IconPaths.Add(catalogueFileIconPath);

                            string displayCaptionStr = fileNameOnly;
                            if (_IsEnabledIconInformation) {
                                string convertedDimX = GetConvertedValueWithMeasureUnit(infoList[i].DimX, isInches);
                                string convertedDimY = GetConvertedValueWithMeasureUnit(infoList[i].DimY, isInches);
                                displayCaptionStr += Environment.NewLine + _LanguageManager.GetStringResource("CatalogueManager_Width") + "=" + convertedDimX + " " + _LanguageManager.GetStringResource("CatalogueManager_Height") + "=" + convertedDimY;

                                // The stitch count line needs the information flag, the stitch
                                // count flag and a non-null count.
                                if (infoList[i].StitchCount != null && _IsEnabledStitchCount) {
                                    displayCaptionStr += Environment.NewLine + _LanguageManager.GetStringResource("CatalogueManager_StitchCount") + "=" + infoList[i].StitchCount.Value.ToString();
                                }
                                // The color count line depends only on the information flag and a
                                // non-null count, not on _IsEnabledStitchCount.
                                if (infoList[i].ColorCount != null) {
                                    displayCaptionStr += Environment.NewLine + _LanguageManager.GetStringResource("CatalogueManager_ColorCount") + "=" + infoList[i].ColorCount.Value.ToString();
                                }
                            }

                            _IconCaptions.Add(displayCaptionStr);
                        }
                    }
                }
            }

            // Returns true when at least one icon was produced, even if other entries were
            // skipped.
            return (IconPaths.Count > 0);
        }

        /// <summary>
        /// Methods used to get the cataloge dimensions
        /// </summary>
        public bool GetCatalogueAvailableSizeInMm(ref float availableWidth, ref float availableHeight) {

            //
            // Decla <environment> file
            //
            String applicationDataPath = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
            // Reads availablewidth and availableheight from the catalogue layout element of
            // Catalogue.xml. The ref arguments are written only for values read successfully, so
            // if the height read fails, the width has already been updated and false is returned.
            String filePath = applicationDataPath + "\\SelriRa\\Config" + "\\Catalogue.xml";
            XmlDataFile xmlDataFile = new XmlDataFile(filePath);
            bool result = xmlDataFile.LoadFile();
            if (result) {
                String xmlTag2 = "report/layout/container/catalogue";
                result = xmlDataFile.LoadRecordset(xmlTag2);
            }
            if (result) {
                //
                // Load <source> information
                //
                String xmlField = "availablewidth";
                double availableWidthInMm = 0;
                result = xmlDataFile.GetDoubleFieldValue(xmlField, ref availableWidthInMm);
                if (result) {
                    availableWidth = (float)availableWidthInMm;
                    // The value is stored 0.01 below the file's value, e.g. 190 becomes 189.99.
                    // The height gets the same reduction below.
                    availableWidth = availableWidth - 0.01f;
                }
            }

            if (result) {
                String xmlField = "availableheight";
                double availableHeightInMm = 0;
                result = xmlDataFile.GetDoubleFieldValue(xmlField, ref availableHeightInMm);
                if (result) {
                    availableHeight = (float)availableHeightInMm;
                    availableHeight = availableHeight - 0.01f;
                }
            }

            return result;
        }

        /// <summary>
        /// Methods used to create the cataloge icons pages image
        /// </summary>
        public bool CreateCataloguePageImage() {
            // Reads the page area from Catalogue.xml and lays out the icons on it.
            // CreateCatalogueIcons must have run on this instance first, because this method only
            // reads _IconPaths and _IconCaptions.
            float availablePageWidthInMm = 0.0f;
            float availablePageHeightInMm = 0f;
            bool result = GetCatalogueAvailableSizeInMm(ref availablePageWidthInMm, ref availablePageHeightInMm);
            if (result) {
                result = CreateCataloguePageImage(availablePageWidthInMm, availablePageHeightInMm);
            }

            return result;
        }

        /// <summary>
        /// Methods used to create the cataloge icons pages image
        /// </summary>
        public bool CreateCataloguePageImage(float availablePageWidthInMm, float availablePageHeightInMm) {
            // Computes how many icons fit per row and how many rows fit per page, converts the
            // layout to pixels, and has CreateCombinedCataloguePagesImage draw all pages stacked
            // into one bitmap. It then records the bitmap path and its size in millimetres in the
            // CataloguePages element of Catalogue.xml.
            bool result = true;

            //
            // Decla <environment> file
            //
            String applicationDataPath = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);

            //
            // Evaluate max text height
            //
            float maxTextHeight = 0.0f;
            // Captions are measured on a throwaway 1x1 bitmap with PageUnit set to millimetres, so
            // the result is in the same unit as the layout. The tallest caption sets one height
            // for every row, so a single three-line caption makes all rows taller.
            using (Font font = new Font(_FontName, _FontSize)) {
                using (System.Drawing.Image img = new Bitmap(1, 1))     // create dummy 1x1 image
                using (System.Drawing.Graphics drawing = System.Drawing.Graphics.FromImage(img))    // create a graphics instance
                {
                    drawing.PageUnit = System.Drawing.GraphicsUnit.Millimeter;
                    
                    foreach (string iconCaption in _IconCaptions) {
                        SizeF stringSize = drawing.MeasureString(iconCaption, font);
                        if (stringSize.Height > maxTextHeight) {
                            maxTextHeight = stringSize.Height;
                        }
                    }
                }
            }

            // One column step is an icon plus its gap; one row step is an icon plus its gap plus
            // the tallest caption.
            float spacingX = _IconSizeInMm + _IconHorizontalSpacingInMm;
            float spacingY = _IconSizeInMm + _IconVerticalSpacingInMm + maxTextHeight;

            // Example with a 32 mm icon and 8 mm gap (step 40): a 190 mm width gives 4 columns,
            // because a fifth needs 40 * 5 - 8 = 192 mm. A 195 mm width passes the extra test and
            // gives 5, since the last column needs no trailing gap.
            int iconsPerRow = (int)(availablePageWidthInMm / spacingX);
            if ((availablePageWidthInMm % spacingX > 0) && (availablePageWidthInMm > (spacingX * (iconsPerRow + 1) - _IconHorizontalSpacingInMm))) {
                iconsPerRow++; 
            }

            // Rows follow the same rule, with the row step including the tallest caption height
            // and the vertical gap left off the last row.
            int iconsRowsPerPage = (int)(availablePageHeightInMm / spacingY);
            if ((availablePageHeightInMm % spacingY > 0) && (availablePageHeightInMm > (spacingY * (iconsRowsPerPage + 1) - _IconVerticalSpacingInMm))) {
                iconsRowsPerPage++;
            }

            // Example: 13 icons at 4 per row and 3 rows per page (12 per page) need
            // Math.Ceiling(13 / 12) = 2 pages.
            int numPages = (int)Math.Ceiling((double)_IconPaths.Count / (double)(iconsPerRow * iconsRowsPerPage));

            // All pages share one tall bitmap, so its height is the page height times the page
            // count; 2 pages of 270 mm give 540 mm.
            float totHeight = availablePageHeightInMm * numPages;

            //
            // Convert to pixel
            //
            int availableWidthInPixel = (int)Math.Ceiling((double)(availablePageWidthInMm * _ResolutionFactor / 0.25f));
            int availableHeightInPixel = (int)Math.Ceiling((double)(availablePageHeightInMm * _ResolutionFactor / 0.25f));
            int totPageHeightInPixel = (int)Math.Ceiling((double)(totHeight * _ResolutionFactor / 0.25f));

            int iconSizeInPixel = (int)Math.Ceiling((double)(_IconSizeInMm * _ResolutionFactor / 0.25f));
            int iconHorizontalSpacingInPixel = (int)Math.Ceiling((double)(_IconHorizontalSpacingInMm * _ResolutionFactor / 0.25f));
            int iconVerticalSpacingInPixel = (int)Math.Ceiling((double)(_IconVerticalSpacingInMm * _ResolutionFactor / 0.25f));

            // The font size is scaled by ResolutionFactor alone so captions grow with the icons;
            // the caption height limit uses the full mm-to-pixel conversion.
            float fontSize = _FontSize * _ResolutionFactor;
            int maxTextHeightInPixel = (int)Math.Ceiling((double)(maxTextHeight * _ResolutionFactor / 0.25f));

            //
            // Create temp folder
            //
            string tempDir = applicationDataPath + "\\SelriRa\\Archive\\tmp";
            if (!System.IO.Directory.Exists(tempDir)) {
                System.IO.Directory.CreateDirectory(tempDir);
            }

            //
            // Create catalogue picture
            //
            string catalogueImagePath = tempDir + "\\catalogue_pages.bmp";
            // The shared icon and caption lists are passed as they are; drawing pairs them by
            // index.
            result = CreateCombinedCataloguePagesImage(catalogueImagePath, availableWidthInPixel, availableHeightInPixel, totPageHeightInPixel,
                                                 _IconPaths, iconsPerRow, iconsRowsPerPage,
                                                 iconSizeInPixel, iconHorizontalSpacingInPixel, iconVerticalSpacingInPixel,
                                                 _IconCaptions, _FontName, fontSize, maxTextHeightInPixel);
            //
            // Save Catalogue.xml file
            //
            if (result) {
                string filePath = applicationDataPath + "\\SelriRa\\Config" + "\\Catalogue.xml";
                XmlDataFile xmlDataFile = new XmlDataFile(filePath);
                result = xmlDataFile.LoadFile();
                if (result) {
                    //
                    // Decla <source> baseTag
                    //
                    String xmlTag = "report/layout/container/catalogue[@name='CataloguePages']";
                    // The CataloguePages element is found by its name attribute. BitmapWidth
                    // receives the page width and BitmapHeight the total height of all pages, both
                    // in millimetres.
                    result = xmlDataFile.LoadRecordByXPathWithAttribute(xmlTag);
                }
                if (result) {
                    //
                    // Save <source> information
                    //
                    String xmlField = "BitmapPagePath";
                    result = xmlDataFile.SetStringFieldValue(xmlField, catalogueImagePath);
                    if (result) {
                        xmlField = "BitmapWidth";
                        result = xmlDataFile.SetDoubleFieldValue(xmlField, availablePageWidthInMm);
                    }
                    if (result) {
                        xmlField = "BitmapHeight";
                        result = xmlDataFile.SetDoubleFieldValue(xmlField, totHeight);
                    }
                }

                if (result) {
                    // The file is saved only when the bitmap was created and every field write
                    // succeeded.
                    result = xmlDataFile.SaveData();
                }
            }

            //
            // Return result
            //
            return result;
        }

        /// <summary>
        /// Methods used to create the combined cataloge icons pages image
        /// </summary>
        private bool CreateCombinedCataloguePagesImage(string cataloguePagesImagePath, int availableWidthInPixel, int availableHeightInPixel, int totPageHeightInPixel,
                                                 List<string> iconPaths, int iconsPerRow, int iconsRowsPerPage,
                                                 int iconSizeInPixel, int iconHorizontalSpacingInPixel, int iconVerticalSpacingInPixel,
                                                 List<string> iconCaptions, string fontName, float fontSize, int maxTextHeightInPixel) {
            // Draws every icon with its caption into one bitmap availableWidthInPixel wide and
            // totPageHeightInPixel tall, where page p starts p * availableHeightInPixel pixels
            // down. Any exception, from an unreadable icon file to bitmap creation or saving,
            // makes it return false. An existing file at the target path is deleted only after all
            // icons have been drawn.
            bool result = true;
            
            try {
                using (Bitmap combinedBitmap = new Bitmap(availableWidthInPixel, totPageHeightInPixel)) {
                    using (Graphics graph = Graphics.FromImage(combinedBitmap)) {

                        
                        int startX = 0;
                        int startY = 0;
                        int currSpacingX = iconSizeInPixel + iconHorizontalSpacingInPixel;
                        int currSpacingY = iconSizeInPixel + iconVerticalSpacingInPixel + maxTextHeightInPixel;

                        // This centres the grid horizontally. With 3040 pixels, a 640 pixel column
                        // step, a 128 pixel gap and 4 columns, the grid is 640 * 4 - 128 = 2432
                        // wide, so it starts (3040 - 2432) / 2 = 304 pixels in.
                        int startOffsetX = (availableWidthInPixel - (currSpacingX * iconsPerRow - iconHorizontalSpacingInPixel)) / 2;
                        int currRealIconX = 0;
                        int currRealIconY = 0; 
                        
                        int currPageIndex = 0;
                        int currPageRowIndex = 0;
                        for (int iconIndex = 0; iconIndex < iconPaths.Count; iconIndex++) {
                            
                            // currPageIndex holds the column (iconIndex mod iconsPerRow) and
                            // currPageRowIndex the row counted across all pages; with 4 per row,
                            // icon 9 sits in column 1 of row 2.
                            currPageIndex = iconIndex % iconsPerRow;
                            currPageRowIndex = iconIndex / iconsPerRow;

                            using (System.Drawing.Bitmap currImage = new System.Drawing.Bitmap(iconPaths[iconIndex])) {

                                startX = startOffsetX + currSpacingX * currPageIndex;

                                // startY advances one row step at the first icon of every new row.
                                if ((iconIndex != 0) && ((iconIndex % iconsPerRow) == 0)) {
                                    startY = startY + currSpacingY;
                                }

                                // On the first row of a new page, startY is moved to that page's
                                // top. With 4 per row and 3 rows per page, icon 12 starts row 3
                                // and page 1, so startY becomes availableHeightInPixel. The
                                // remaining icons of that row pass the test again, but the
                                // difference is then zero, so they stay on the same line.
                                if ((currPageRowIndex != 0) && ((currPageRowIndex % iconsRowsPerPage) == 0)) {
                                    int currPageIndex2 = iconIndex / (iconsPerRow * iconsRowsPerPage);
                                    int prevPageRemainSizeY = availableHeightInPixel * currPageIndex2 - startY;
                                    startY = startY + prevPageRemainSizeY;
                                }

                                // Each icon is centred in an iconSizeInPixel square; a 512 x 256
                                // icon in a 512 square gets offsets (0, 128).
                                currRealIconX = (iconSizeInPixel - currImage.Width) / 2;
                                currRealIconY = (iconSizeInPixel - currImage.Height) / 2;

                                graph.DrawImage(currImage, new Rectangle(startX + currRealIconX, startY + currRealIconY, currImage.Width, currImage.Height));

                                graph.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAlias;
                                // The caption is drawn in black just below the icon square,
                                // aligned with the cell's left edge, and is found by the same
                                // index as the icon.
                                graph.DrawString(iconCaptions[iconIndex], new Font(fontName, fontSize), Brushes.Black, new PointF(startX, startY + iconSizeInPixel));
                            }
                        }

                        // The old page bitmap is removed just before the new one is saved.
                        if (System.IO.File.Exists(cataloguePagesImagePath)) {
                            System.IO.File.Delete(cataloguePagesImagePath);
                        }
                        combinedBitmap.Save(cataloguePagesImagePath);
                    }
                }
            } catch (Exception ex) {
                result = false;
            }

            return result;
        }

        /// <summary>
        /// Methods used to determine if the right extension is Shapes based
        /// </summary>
        private bool IsShapesFile(string realFilePath) {
            // The extension is compared in lower case, so .DXF matches. A path without an
            // extension gives an empty string and false.
            string ext = System.IO.Path.GetExtension(realFilePath).ToLower();
            if ((ext == ".fcs") ||
                (ext == ".plt") || (ext == ".tgl") || (ext == ".cu7") || (ext == ".ai") || (ext == ".eps") ||
                (ext == ".dxf") || (ext == ".dwg")) {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Methods used to determine if the right extension is Image based
        /// </summary>
        private bool IsImageFile(string realFilePath) {
            // CreateCatalogueIcons tests this list before the shapes list. The two lists share no
            // extension, so the order does not change which branch an entry takes.
            string ext = System.IO.Path.GetExtension(realFilePath).ToLower();
            if ((ext == ".bmp") ||
                 (ext == ".jpg") || (ext == ".jpeg") || (ext == ".png") || (ext == ".gif") || (ext == ".tif") ||
                 (ext == ".tiff") || (ext == ".pcx")) {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Method used to get the converted value from incoming one, useful for display in various measure units
        /// </summary>
        private string GetConvertedValueWithMeasureUnit(float currValue, bool isInches) {
            // Values are divided by 25.40005 only for inches, e.g. 100 gives "3.94in." and, in
            // millimetres, "100.00mm". The two-decimal format uses the current culture, so the
            // decimal separator may be a comma.
            float conversionFactor = 25.40005f;
            string convertedValueStr = string.Empty;
            string unitString = "mm";
            if (isInches) {
                unitString = "in.";
            }

            float convValue = currValue;
            if (isInches) {
                convValue = currValue / conversionFactor;
            }
            convertedValueStr = convValue.ToString("0.00") + unitString;

            return convertedValueStr;
        }

        # endregion
    }
}
